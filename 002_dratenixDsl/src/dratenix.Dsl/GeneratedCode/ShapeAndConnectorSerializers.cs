#pragma warning disable 1591
	
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	namespace dratenix.Dsl
	{
		#region PersistentRootObjectShapeSerializer
		/// <summary>
		/// PersistentRootObjectShapeMonikerResolver and PersistentRootObjectShapeSerializer are used to serialize and deserialize monikers and instances of
		/// PersistentRootObjectShape within the PortableTemplate
		/// </summary>
		public partial class PersistentRootObjectShapeSerializer : CompartmentShapeSerializer
		{
			#region Derived Class support fields
			private Dictionary<string, DomainClassInfo> derivedClasses;
			private Dictionary<string, DomainClassInfo> derivedClassMonikers;
			#endregion
			#region Constructor
				/// <summary>
				/// Standard serializer constructor
				/// </summary>
				public PersistentRootObjectShapeSerializer() 
				{
				}
			#endregion

			#region base overrides
				/// <summary>
				/// Called on each call to Load() before any objects have been read.
				/// Resets fields to their initial state when serializer is reused. Needed by VMIO.
				/// </summary>
				public override void Reset()
				{
					// Both lookup tables are dropped so they are rebuilt on demand against the
					// directory of the next load rather than reusing serializers mapped in an
					// earlier one.
					base.Reset();
					// serializer-specific reset for concepts used as factories for generated derived classes
					this.derivedClasses = null;
					this.derivedClassMonikers = null;
				}
			#endregion

			#region ContainmentXmlSerializer
			/// <summary>
			/// XML tag name for this serializer
			/// </summary>
			public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "persistentRootObjectShape"; } }
			/// <summary>
			/// XML tag name for this serializer's moniker
			/// </summary>
			public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return "persistentRootObjectShapeMoniker"; } }
			/// <summary>
			/// XML attribute name for Id moniker
			/// </summary>
			public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return "Id"; } }

			/// <summary>
			/// Read element and properties from the serialized xml. This implementation is called first by the DomainXmlReader.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="element">model element to populate with data read from XML</param>
			/// <param name="reader">XmlReader containing serialized data at the current parse point</param>
			/// <remarks>Derived classes should override this method to provide additional serialization processing.</remarks>
			public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
			{
				if (serializationContext == null)
				{
					throw new ArgumentNullException("serializationContext");
				}

				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				if (reader == null)
				{
					throw new ArgumentNullException("reader");
				}

				// Attributes are read while the reader is still on the start tag; moving to the
				// children first would lose them.
				ReadPropertiesFromAttributes(serializationContext, element, reader);

				// An empty element has no children and no end tag, so only the final Skip runs.
				if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
				{
					// move reader to the first child of this element
					SerializationUtilities.SkipToFirstChild(reader);

					// Extensions
					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// ReadElements consumes the children it knows. If the reader is still on an
					// element afterwards, that element is unexpected: it is reported and skipped
					// so the loop advances instead of spinning on the same node.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Unexpected element
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}

				// Runs for empty elements too and leaves the reader past this element.
				SerializationUtilities.Skip(reader); // Skip past the end of this element.
			}
			
			/// <summary>
			/// Called from the framework to create an instance of this element.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="reader">XmlReader containing serialized data at the current parse point</param>
			/// <param name="partition">Partition to create the instance in.</param>
			/// <returns>An instance of PersistentRootObjectShape or derived classes.</returns>
			public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
			{
				if (serializationContext == null)
				{
					throw new ArgumentNullException("serializationContext");
				}

				if (reader == null)
				{
					throw new ArgumentNullException("reader");
				}

				if (partition == null)
				{
					throw new ArgumentNullException("partition");
				}

				ModelElement newElement = null;
				if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					// The exact tag builds this class; any other tag is looked up among derived
					// classes. Matching is culture-sensitive, like the comparer of the
					// derived-class table.
					if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						newElement = this.CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// Built lazily, at most once per load, since Reset clears it.
						if (this.derivedClasses == null)
						{
							this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}

						DomainClassInfo derivedClassInfo = null;
						// An unknown tag leaves newElement null, so this serializer creates
						// nothing for the element.
						if (this.derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
						{
							PersistentRootObjectShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as PersistentRootObjectShapeSerializer;
							newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}

				return newElement;
			}
			
			/// <summary>
			/// Called from the framework to create an instance of this element.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="reader">XmlReader containing serialized data at the current parse point.</param>
			/// <param name="partition">Partition to create the instance in.</param>
			/// <returns>An instance of PersistentRootObjectShape or derived classes.</returns>
			/// <remarks>Derived classes should override this method to provide additional serialization processing.</remarks>
			protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
			{
				string guidStr = reader.GetAttribute(this.MonikerAttributeName);
				try
				{
					Guid id;
					// A missing Id does not fail the load: a new Guid is used and a message
					// recorded.
					if (String.IsNullOrEmpty(guidStr))
					{
						id = Guid.NewGuid();
						dratenixSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
					
					}
					else
					{
						// A malformed Id throws FormatException or OverflowException; the handlers
						// record a message and the method returns null, so no element is created.
						id = new Guid(guidStr);
					}
				
					return new PersistentRootObjectShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
				}
				catch (ArgumentNullException)
				{
					dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), guidStr);
				}
				catch (FormatException)
				{
					dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), guidStr);
				}
				catch (OverflowException)
				{
					dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), guidStr);
				}

				return null;
			}
			
			/// <summary>
			/// Populate the derivedClasses dictionary which maps XmlTag to DomainClassInfos of derived classes that implement CreateInstance.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="domainDataDirectory">DomainDataDirectory from which to get DomainClassInfo.</param>
			private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
			{
				this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
				DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(PersistentRootObjectShape.DomainClassId);
				ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
				if (allDerivedClasses != null)
				{
					foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
					{
						// Ignore abstract classes.
						Type t = derivedClassInfo.ImplementationClass;
						// Abstract classes are skipped because CreateInstance could not construct
						// them.
						if (!t.IsAbstract)
						{
							DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
							if (derivedSerializer != null)
							{
								string tagName = derivedSerializer.XmlTagName;
								if (!String.IsNullOrEmpty(tagName))
								{
									// Add throws if two derived serializers report the same tag;
									// empty tags are skipped since no element can carry one.
									this.derivedClasses.Add(tagName, derivedClassInfo);
								}
							}
						}
					}
				}
			}
			#endregion
			#region IMonikerResolver

			#region IMonikerResolver.TryCreateMonikerInstance
				/// <summary>
				/// This method is called repeatedly until model monikers and monikers are created for each monikerized reference or null is returned
				/// to end the serialization process.
				/// </summary>
				/// <param name="serializationContext">Serialization context</param>
				/// <param name="reader">XmlReader in a state ready for ReadElementString</param>
				/// <param name="sourceRolePlayer">the element containing the reference</param>
				/// <param name="relDomainClassId">source role</param>
				/// <param name="partition">Partition to operate on.</param>
				/// <returns>new Moniker if one has been created, or null.</returns>
				public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
				{
					if (serializationContext == null)
					{
						throw new ArgumentNullException("serializationContext");
					}

					if (reader == null)
					{
						throw new ArgumentNullException("reader");
					}

					if (sourceRolePlayer == null)
					{
						throw new ArgumentNullException("sourceRolePlayer");
					}

					if (partition == null)
					{
						throw new ArgumentNullException("partition");
					}

					Moniker newMoniker = null;
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						string localName = reader.LocalName;
						// Same dispatch as TryCreateInstance, using moniker tags and their own
						// lazily built table.
						if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
						{
							newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
						else
						{
							// it might be a derived class
							if (this.derivedClassMonikers == null)
							{
								this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
							}
							DomainClassInfo derivedClassInfo = null;
							if (this.derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
							{
								PersistentRootObjectShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as PersistentRootObjectShapeSerializer;
								newMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
							}
						}
					}

					return newMoniker;
				}
#pragma warning disable 1591
				protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
				{
					string guidStr = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
					// A missing moniker Id is reported and yields null instead of a moniker.
					if (String.IsNullOrEmpty(guidStr))
					{
						dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
						return null;
					}
					try
					{
						Guid id = new Guid(guidStr);
						// Reformatting with "D" normalises the text: a value written with braces
						// or in upper case becomes 32 lowercase hex digits grouped 8-4-4-4-12, the
						// same form CalculateQualifiedName writes, so the key matches the
						// referenced element's own id.
						guidStr = id.ToString("D", CultureInfo.CurrentCulture);
						Moniker rolePlayerMoniker = new Moniker(new MonikerKey(guidStr, relDomainClassId, PersistentRootObjectShape.DomainClassId, partition.Store), partition.Store);
						rolePlayerMoniker.Location = serializationContext.Location;
						// Line and column are kept only when the reader supplies IXmlLineInfo, so
						// the moniker carries its position in the file.
						IXmlLineInfo lineInfo = reader as IXmlLineInfo;
						if (lineInfo != null)
						{
							rolePlayerMoniker.Line = lineInfo.LineNumber;
							rolePlayerMoniker.Column = lineInfo.LinePosition;
						}
	
						return rolePlayerMoniker;
					}
					catch (FormatException)
					{
						dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), guidStr);
						return null;
					}
					catch (OverflowException)
					{
						dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), guidStr);
						return null;
					}
				}
				/// <summary>
				/// Populate the derivedClassMonikers dictionary which maps XmlTag to DomainClassInfos of derived classes that support monikers.
				/// </summary>
				/// <param name="serializationContext">Serialization context.</param>
				/// <param name="domainDataDirectory">DomainDataDirectory from which to get DomainClassInfo.</param>
				private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
				{
					// Unlike the instance table, abstract classes are kept: a moniker only refers
					// to an existing element, nothing is constructed from it.
					this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

					DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(PersistentRootObjectShape.DomainClassId);
					ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
					if (allDerivedClasses != null)
					{
						foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
						{
							DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
							if (derivedSerializer != null)
							{
								string monikerTagName = derivedSerializer.MonikerTagName;
								if (!String.IsNullOrEmpty(monikerTagName))
								{
									// Add throws if two derived serializers report the same
									// moniker tag.
									this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
								}
							}
						}
					}
				}
#pragma warning restore 1591
			#endregion
			#region IMonikerResolver.WriteMoniker
				/// <summary>
				/// Called from within WriteReferences to serialize references monikerized by this monikerresolver.
				/// </summary>
				/// <param name="serializationContext">Serialization context.</param>
				/// <param name="element">the element containing the reference</param>
				/// <param name="writer">XmlWriter in a state ready for WriteElementString</param>
				/// <param name="sourceRolePlayer">Source element of the refence relationship</param>
				/// <param name="relSerializer">Serializer for the reference relationship instance</param>
				/// <remarks>
				/// Generated code calls this method if this class is sorted alphabetically or is the first
				/// alphabetical descendant of a class that supports monikers. Derived classes can override
				/// if they use a different moniker serialization scheme.</remarks>
				public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
				{
					if (serializationContext == null)
					{
						throw new ArgumentNullException("serializationContext");
					}

					if (element == null)
					{
						throw new ArgumentNullException("element");
					}

					if (writer == null)
					{
						throw new ArgumentNullException("writer");
					}

					if (sourceRolePlayer == null)
					{
						throw new ArgumentNullException("sourceRolePlayer");
					}

					if (relSerializer == null)
					{
						throw new ArgumentNullException("relSerializer");
					}

					// The moniker carries the same id string that Write stores in the Id
					// attribute.
					string id = this.CalculateQualifiedName(serializationContext.Directory, element);
					writer.WriteStartElement(MonikerTagName);
					dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, id);
					writer.WriteEndElement();
				}
			#endregion
			#endregion
			#region ISerializerWriteExtensions
				/// <summary>
				/// This method serializes a root element and its root element start and end tags.
				/// Call this method to begin serialization for a root element and stream,
				/// or call Write for model elements within a write stream
				/// </summary>
				/// <param name="serializationContext">Serialization context.</param>
				/// <param name="element">model element to serialize</param>
				/// <param name="writer">current XmlWriter</param>
				/// <param name="rootElementSettings">RootElementSettings that accompany the root element if this is to be a root element, null otherwise. Settings contain a target schema namespace for the root element; guaranteed non-null and non-empty on a root element.
				/// </param>
				public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
				{
					if (serializationContext == null)
					{
						throw new ArgumentNullException("serializationContext");
					}

					if (element == null)
					{
						throw new ArgumentNullException("element");
					}

					if (writer == null)
					{
						throw new ArgumentNullException("writer");
					}

					// Namespace declarations are written only on a root element with a target
					// namespace; nested elements are written without one.
					if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
					{
						writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
						SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
					}
					else
					{
						writer.WriteStartElement(this.XmlTagName);
					}

					if (rootElementSettings != null && rootElementSettings.Version != null)
				    {
						writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
					}

					//Write the element's id, it's property values and whether it has any child references
					writer.WriteAttributeString(this.MonikerAttributeName, element.Id.ToString("D", CultureInfo.CurrentCulture)); // not  localized
					// All attributes, the Id above included, must be written before WriteElements,
					// because XmlWriter cannot add attributes once child content has started.
					this.WritePropertiesAsAttributes(serializationContext, element, writer);

					//Write out any extensions to this model element by firing the implementation hooks
					if (rootElementSettings != null && !serializationContext.Result.Failed)
					{
						// Extensions are written only for a root element.
						dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
					}

					//Write the child elements for this element and then the outgoing references for this element
					if (!serializationContext.Result.Failed)
					{
						// Children are skipped once the context has failed, but WriteEndElement
						// still closes the element.
						WriteElements(serializationContext, element, writer);
					}
					writer.WriteEndElement();
				}
			#endregion
			#region Informational Overrides
				/// <summary>
				/// Retrieves the qualifying string used to identify elements in monikers. This method is generated.
				/// </summary>
				/// <param name="directory">Xml serializer directory to find a serializer for parent/container element.</param>
				/// <param name="element">ModelElement whose moniker is calculated and returned.</param>
				/// <returns>The element's id.</returns>
				public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
				{
					if (directory == null)
					{
						throw new ArgumentNullException("directory");
					}

					if (element == null)
					{
						throw new ArgumentNullException("element");
					}

					PersistentRootObjectShape instance = element as PersistentRootObjectShape;
					// The element must be a PersistentRootObjectShape; the "D" form matches the
					// one CreateMonikerInstance normalises to.
					return instance.Id.ToString("D", CultureInfo.CurrentCulture);
				}
				/// <summary>
				/// Gets the string used to prefix a moniker for this element in serialized XML. Return string.Empty to serialize 
				/// moniker without qualifier, which is normal.
				/// </summary>
				/// <param name="directory">Xml serializer directory to find a serializer for parent/container element.</param>
				/// <param name="element">Element being monikerized.</param>
				/// <returns>Qualifier string. Default returns string.Empty.</returns>
				public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
				{
					if (directory == null)
					{
						throw new ArgumentNullException("directory");
					}
					if (element == null)
					{
						throw new ArgumentNullException("element");
					}

					// No qualifier: the moniker is the bare id.
					return String.Empty;
				}
			#endregion
		}
		#endregion
		#region AssociationConnectorSerializer
		/// <summary>
		/// AssociationConnectorMonikerResolver and AssociationConnectorSerializer are used to serialize and deserialize monikers and instances of
		/// AssociationConnector within the PortableTemplate
		/// </summary>
		public partial class AssociationConnectorSerializer : BinaryLinkShapeSerializer
		{
			#region Derived Class support fields
			private Dictionary<string, DomainClassInfo> derivedClasses;
			private Dictionary<string, DomainClassInfo> derivedClassMonikers;
			#endregion
			#region Constructor
				/// <summary>
				/// Standard serializer constructor
				/// </summary>
				public AssociationConnectorSerializer() 
				{
				}
			#endregion

			#region base overrides
				/// <summary>
				/// Called on each call to Load() before any objects have been read.
				/// Resets fields to their initial state when serializer is reused. Needed by VMIO.
				/// </summary>
				public override void Reset()
				{
					base.Reset();
					// serializer-specific reset for concepts used as factories for generated derived classes
					this.derivedClasses = null;
					this.derivedClassMonikers = null;
				}
			#endregion

			#region ContainmentXmlSerializer
			/// <summary>
			/// XML tag name for this serializer
			/// </summary>
			public override string XmlTagName { [System.Diagnostics.DebuggerStepThrough] get { return "associationConnector"; } }
			/// <summary>
			/// XML tag name for this serializer's moniker
			/// </summary>
			public override string MonikerTagName { [System.Diagnostics.DebuggerStepThrough] get { return String.Empty; } }
			/// <summary>
			/// XML attribute name for Id moniker
			/// </summary>
			public override string MonikerAttributeName { [System.Diagnostics.DebuggerStepThrough] get { return String.Empty; } }

			/// <summary>
			/// Read element and properties from the serialized xml. This implementation is called first by the DomainXmlReader.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="element">model element to populate with data read from XML</param>
			/// <param name="reader">XmlReader containing serialized data at the current parse point</param>
			/// <remarks>Derived classes should override this method to provide additional serialization processing.</remarks>
			public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
			{
				if (serializationContext == null)
				{
					throw new ArgumentNullException("serializationContext");
				}

				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				if (reader == null)
				{
					throw new ArgumentNullException("reader");
				}

				ReadPropertiesFromAttributes(serializationContext, element, reader);

				if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
				{
					// move reader to the first child of this element
					SerializationUtilities.SkipToFirstChild(reader);

					// Extensions
					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Unexpected element
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}

				SerializationUtilities.Skip(reader); // Skip past the end of this element.
			}
			
			/// <summary>
			/// Called from the framework to create an instance of this element.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="reader">XmlReader containing serialized data at the current parse point</param>
			/// <param name="partition">Partition to create the instance in.</param>
			/// <returns>An instance of AssociationConnector or derived classes.</returns>
			public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
			{
				if (serializationContext == null)
				{
					throw new ArgumentNullException("serializationContext");
				}

				if (reader == null)
				{
					throw new ArgumentNullException("reader");
				}

				if (partition == null)
				{
					throw new ArgumentNullException("partition");
				}

				ModelElement newElement = null;
				if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string localName = reader.LocalName;
					if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
					{
						newElement = this.CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						if (this.derivedClasses == null)
						{
							// Built lazily, at most once per load, since Reset clears it.
							this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}

						DomainClassInfo derivedClassInfo = null;
						if (this.derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
						{
							AssociationConnectorSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssociationConnectorSerializer;
							newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}

				return newElement;
			}
			
			/// <summary>
			/// Called from the framework to create an instance of this element.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="reader">XmlReader containing serialized data at the current parse point.</param>
			/// <param name="partition">Partition to create the instance in.</param>
			/// <returns>An instance of AssociationConnector or derived classes.</returns>
			/// <remarks>Derived classes should override this method to provide additional serialization processing.</remarks>
			protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
			{
				// Created with no property assignments, so no Id is read from the file and the
				// element gets a new one; Write emits no Id attribute either.
				return new AssociationConnector(partition, new PropertyAssignment[0]);
			}
			
			/// <summary>
			/// Populate the derivedClasses dictionary which maps XmlTag to DomainClassInfos of derived classes that implement CreateInstance.
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="domainDataDirectory">DomainDataDirectory from which to get DomainClassInfo.</param>
			private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
			{
				this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
				DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(AssociationConnector.DomainClassId);
				ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
				if (allDerivedClasses != null)
				{
					foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
					{
						// Ignore abstract classes.
						Type t = derivedClassInfo.ImplementationClass;
						// Abstract classes are skipped because CreateInstance could not construct
						// them.
						if (!t.IsAbstract)
						{
							DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
							if (derivedSerializer != null)
							{
								string tagName = derivedSerializer.XmlTagName;
								if (!String.IsNullOrEmpty(tagName))
								{
									// Add throws if two derived serializers report the same tag;
									// empty tags are skipped.
									this.derivedClasses.Add(tagName, derivedClassInfo);
								}
							}
						}
					}
				}
			}
			#endregion
			#region IMonikerResolver

			#region IMonikerResolver.TryCreateMonikerInstance
				/// <summary>
				/// This method is called repeatedly until model monikers and monikers are created for each monikerized reference or null is returned
				/// to end the serialization process.
				/// </summary>
				/// <param name="serializationContext">Serialization context</param>
				/// <param name="reader">XmlReader in a state ready for ReadElementString</param>
				/// <param name="sourceRolePlayer">the element containing the reference</param>
				/// <param name="relDomainClassId">source role</param>
				/// <param name="partition">Partition to operate on.</param>
				/// <returns>new Moniker if one has been created, or null.</returns>
				public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
				{
					if (serializationContext == null)
					{
						throw new ArgumentNullException("serializationContext");
					}

					if (reader == null)
					{
						throw new ArgumentNullException("reader");
					}

					if (sourceRolePlayer == null)
					{
						throw new ArgumentNullException("sourceRolePlayer");
					}

					if (partition == null)
					{
						throw new ArgumentNullException("partition");
					}

					Moniker newMoniker = null;
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						string localName = reader.LocalName;
						// MonikerTagName is empty and an element's local name never is, so this
						// branch never matches; every tag goes to the derived-class table.
						if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
						{
							newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
						else
						{
							// it might be a derived class
							if (this.derivedClassMonikers == null)
							{
								this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
							}
							DomainClassInfo derivedClassInfo = null;
							if (this.derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
							{
								AssociationConnectorSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssociationConnectorSerializer;
								newMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
							}
						}
					}

					return newMoniker;
				}
#pragma warning disable 1591
				protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
				{
					// The connector itself cannot be referenced by moniker; only a derived
					// serializer found through the table can produce one.
					throw new NotSupportedException();
				}
				/// <summary>
				/// Populate the derivedClassMonikers dictionary which maps XmlTag to DomainClassInfos of derived classes that support monikers.
				/// </summary>
				/// <param name="serializationContext">Serialization context.</param>
				/// <param name="domainDataDirectory">DomainDataDirectory from which to get DomainClassInfo.</param>
				private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
				{
					this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

					DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(AssociationConnector.DomainClassId);
					ReadOnlyCollection<DomainClassInfo> allDerivedClasses = classInfo.AllDescendants;
					if (allDerivedClasses != null)
					{
						// Abstract classes are kept here, since a moniker only refers to an
						// existing element.
						foreach (DomainClassInfo derivedClassInfo in allDerivedClasses)
						{
							DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
							if (derivedSerializer != null)
							{
								string monikerTagName = derivedSerializer.MonikerTagName;
								if (!String.IsNullOrEmpty(monikerTagName))
								{
									this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
								}
							}
						}
					}
				}
#pragma warning restore 1591
			#endregion
			#region IMonikerResolver.WriteMoniker
				/// <summary>
				/// Called from within WriteReferences to serialize references monikerized by this monikerresolver.
				/// </summary>
				/// <param name="serializationContext">Serialization context.</param>
				/// <param name="element">the element containing the reference</param>
				/// <param name="writer">XmlWriter in a state ready for WriteElementString</param>
				/// <param name="sourceRolePlayer">Source element of the refence relationship</param>
				/// <param name="relSerializer">Serializer for the reference relationship instance</param>
				/// <remarks>
				/// Generated code calls this method if this class is sorted alphabetically or is the first
				/// alphabetical descendant of a class that supports monikers. Derived classes can override
				/// if they use a different moniker serialization scheme.</remarks>
				public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
				{
					// Nothing is written; the serialization context records that the connector
					// cannot be monikerized.
					dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "AssociationConnector");
				}
			#endregion
			#endregion
			#region ISerializerWriteExtensions
			/// <summary>
			/// This method serializes a root element and its root element start and end tags.
			/// Call this method to begin serialization for a root element and stream,
			/// or call Write for model elements within a write stream
			/// </summary>
			/// <param name="serializationContext">Serialization context.</param>
			/// <param name="element">model element to serialize</param>
			/// <param name="writer">current XmlWriter</param>
			/// <param name="rootElementSettings">RootElementSettings that accompany the root element if this is to be a root element, null otherwise. Settings contain a target schema namespace for the root element; guaranteed non-null and non-empty on a root element.
			/// </param>
			public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
			{
				if (serializationContext == null)
				{
					throw new ArgumentNullException("serializationContext");
				}

				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				if (writer == null)
				{
					throw new ArgumentNullException("writer");
				}

				if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
				{
					writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
					SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
				}
				else
				{
					writer.WriteStartElement(this.XmlTagName);
				}

				// After the optional version only property attributes follow; unlike the root
				// shape no Id is written, since reading gives a connector a fresh Id.
				if (rootElementSettings != null && rootElementSettings.Version != null)
			    {
					writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
				}

				//Write the element's it's property values and whether it has any child references
				this.WritePropertiesAsAttributes(serializationContext, element, writer);

				//Write out any extensions to this model element by firing the implementation hooks
				if (rootElementSettings != null && !serializationContext.Result.Failed)
				{
					// Extensions are written only for a root element.
					dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
				}

				//Write the child elements for this element and then the outgoing references for this element
				if (!serializationContext.Result.Failed)
				{
					// Children are skipped once the context has failed, but WriteEndElement still
					// closes the element.
					WriteElements(serializationContext, element, writer);
				}
				writer.WriteEndElement();
			}
			#endregion
			#region Informational Overrides
			/// <summary>
			/// Retrieves the qualifying string used to identify elements in monikers. This method is generated.
			/// </summary>
			/// <param name="directory">Xml serializer directory to find a serializer for parent/container element.</param>
			/// <param name="element">ModelElement whose moniker is calculated and returned.</param>
			/// <returns>Calculated qualifying moniker.</returns>
			public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
			{
				if (directory == null)
				{
					throw new ArgumentNullException("directory");
				}

				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				AssociationConnector instance = element as AssociationConnector;
				// Qualified name and qualifier come from the serializer of the embedding element;
				// a connector with no embedding element gets an empty string.
				ModelElement container = DomainClassInfo.FindEmbeddingElement(instance);
				if (container != null)
				{
					DomainClassXmlSerializer serializer = directory.GetSerializer(container.GetDomainClass().Id);
					return serializer.CalculateQualifiedName(directory, container);
				}
				return string.Empty;
			}
			/// <summary>
			/// Gets the string used to prefix a moniker for this element in serialized XML. Return string.Empty to serialize 
			/// moniker without qualifier, which is normal.
			/// </summary>
			/// <param name="directory">Xml serializer directory to find a serializer for parent/container element.</param>
			/// <param name="element">Element being monikerized.</param>
			/// <returns>String used as prefix for monikerized elements.</returns>
			public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
			{
				if (directory == null)
				{
					throw new ArgumentNullException("directory");
				}

				if (element == null)
				{
					throw new ArgumentNullException("element");
				}

				AssociationConnector instance = element as AssociationConnector;
				ModelElement container = DomainClassInfo.FindEmbeddingElement(instance);
				if (container != null)
				{
					DomainClassXmlSerializer serializer = directory.GetSerializer(container.GetDomainClass().Id);
					return serializer.GetMonikerQualifier(directory, container);
				}
				return string.Empty;
			}
			#endregion
		}
		#endregion
	}
#pragma warning restore 1591
