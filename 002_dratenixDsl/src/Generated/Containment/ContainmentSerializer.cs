using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace dratenix.Dsl
{
	public class ContainmentSerializer : PersistentRelationSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, Reset
		/// <summary>
		/// ContainmentSerializer Constructor
		/// </summary>
		public ContainmentSerializer()
			: base()
		{
		}

		/// <summary>
		/// Reset any file specific information.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		/// <summary>
		/// The Xml tag or element name that this class will serialize/deserialize.
		/// </summary>
		public override string XmlTagName { [DebuggerStepThrough] get { return @"Containment"; } }

		/// <summary>
		/// The Xml tag or element name that this class will serialize/deserialize a referenced element as.
		/// </summary>
		public override string MonikerTagName { [DebuggerStepThrough] get { return @"ContainmentMoniker"; } }

		/// <summary>
		/// The Xml attribute name that will be generated on the MonikerTagName element, the value of which will be the moniker for the serialized target ModelElement.
		/// </summary>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return @"Id"; } }

		/// <summary>
		/// Called to read Xml which represents a ModelElement.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="reader">XmlReader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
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
			#endregion

			// Read the element attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (serializationContext.Result.Failed == false)
			{
				if (reader.IsEmptyElement == false)
				{
					// Skip past current element, eg. the tag which identifies this element
					SerializationUtilities.SkipToFirstChild(reader);

					// Try to read element extension.
					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read the target role element.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
					{
						// Read child property
						ReadElements(serializationContext, element, reader);

						// If didn't read, skip to the end of this unknown element.
						if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
						{
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					} // End while...
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"Containment");
				}
			} // End if 
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target roleplayer from the Target element
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="reader">XmlReader.</param>
		protected override void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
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

			#endregion Check Parameters
			Moniker moniker = null;

			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(PersistentObject.DomainClassId);
			while (serializationContext.Result.Failed == false && (reader.EOF == false && reader.NodeType == XmlNodeType.Element))
			{
				moniker = serializer.TryCreateMonikerInstance(serializationContext, reader, ((Containment)element).Source, Containment.DomainClassId, element.Partition);
				if (moniker != null)
				{
					// Assign role player to relationship.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Containment.TargetDomainRoleId, moniker); // Force the fixup.			
					SerializationUtilities.Skip(reader);
					break;
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			if (moniker == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, @"Containment");
			}
		}

		/// <summary>
		/// Call common code to create an instance of this element using the specified tag.
		/// Derived types overriding this method will need to derive exactly one new instance if derivedTypesOnly is true.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>ModelElement instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check Parameters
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
			#endregion

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Attempts to create an instance of a derived Containment link. If this derived xml serializer cannot create an
		/// instance based on the XML that was passed in then null is returned.
		/// </summary>
		/// <param name="serializationContext">Contains information regarding the serialization context.</param>
		/// <param name="reader">An XmlReader that is positioned at the start of the element that is being serialized in.</param>
		/// <param name="partition">The partition that the new element should be placed within.</param>
		/// <returns>A new instance of an element. Null if nothing was created.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check Parameters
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
			#endregion

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement instance = null;

			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				// If this is a base type and tag matches exactly then create base type instance.
				if (derivedTypesOnly == false && string.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Get derived class lookup table.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Lookup the correct derived type class info to use.
					DomainClassInfo derivedDomainClass = null;
					if (this.derivedClasses.TryGetValue(tagName, out derivedDomainClass) && (derivedDomainClass != null))
					{
						// Try to get serializer associated with the derived class info.
						ContainmentSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ContainmentSerializer;

						// Let the serializer create the right type of element.
						instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				} // End if...
			} // End if...
			return instance;
		}

		/// <summary>
		/// Create an instance of this element using the specified tag.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>ModelElement instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute(@"Id");
			
			try
			{
				// If the element ID was not specified, then auto-generate one.
				Guid elementId;
				if (string.IsNullOrEmpty(id)) // Not Found
				{
					elementId = Guid.NewGuid();
					dratenixSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else // Found
				{
					elementId = new Guid(id);
				}

				// Create new element identical to serialization element.
				return new Containment(
					partition,
					new RoleAssignment[]{
						 RoleAssignment.CreatePlaceholderRoleAssignment(Containment.SourceDomainRoleId), 
						RoleAssignment.CreatePlaceholderRoleAssignment(Containment.TargetDomainRoleId)
					
					},
					new PropertyAssignment[]{
						new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId)
					}					);
			}
			catch (ArgumentNullException)
			{
				dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			return null;
		}

		/// <summary>
		/// Class that constructs a look up table for all of the derived classes that
		/// can exist within Containment.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="domainDataDirectory"></param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Traverse all descendants of the base class.
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(Containment.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = baseDomainClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo info in descendants)
				{
					Type type = info.ImplementationClass;
					if (type.IsAbstract == false)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(info.Id);
						if (derivedSerializer != null)
						{
							string xmlTag = derivedSerializer.XmlTagName;
							if (string.IsNullOrEmpty(xmlTag) == false)
							{
								this.derivedClasses.Add(xmlTag, info);
							}
						}
					}
				}
			} // End if...
		}

		/// <summary>
		/// Tries to create an instance of a moniker that was referenced in the serialising context. Returns null if
		/// nothing was handled by the deserializer.
		/// </summary>
		/// <param name="serializationContext">Contains information about the current context that that transaction is occurring.</param>
		/// <param name="reader">The XmlReader that is coming from the physical file.</param>
		/// <param name="sourceRolePlayer">The element that is the other end of the relationship that the element is contained within.</param>
		/// <param name="relDomainClassId">The Id value of the relationship that is being serialized.</param>
		/// <param name="partition">The partition that the new object should be stored within:</param>
		/// <returns>A moniker that can be resolved by the serialized at a later date.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Check Parameters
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
			#endregion
			Moniker moniker = null;

			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				// If this is a base type and tag matches exactly then create base type instance.
				if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Get derived class lookup table.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Lookup the correct derived type class info to use.
					DomainClassInfo derivedDomainClass = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out derivedDomainClass) && (derivedDomainClass != null))
					{
						// Try to get serializer associated with the derived class info.
						ContainmentSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as ContainmentSerializer;

						// Let the serializer create the right type of element.
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				} // End if...
			} // End if...
			return moniker;
		}

		/// <summary>
		/// Create an instance of this element using the specified tag as a moniker.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="sourceRolePlayer">The source element that is referencing the target.
		/// This may be null if the "reference" is for a containment relationship which the target created.
		/// </param>
		/// <param name="relDomainClassId">The classid for the relationship in which the Moniker is found</param>
		/// <param name="partition">Partition.</param>
		/// <returns>
		/// Moniker instance representing the element referenced by the file.
		/// This will be passed into ResolveDeferedReferences or used by the deserializer as the target element.
		/// </returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Read the element attribute
			string id = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(id))
			{
				// Error reporting
				dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			// CreateInstance() is used to create a moniker that represents a reference to
			// element that appears in the file being deserialized, but is defined
			// somewhere else (it's from the part that was not loaded or is outside of the
			// section of the file being loaded).
			try
			{
				Guid elementId = new Guid(id);
				id = elementId.ToString("D", CultureInfo.CurrentCulture);
				
				// Create a moniker to represent the element.  See the IsFullyQualified()
				// and CalculateQualifiedName() methods for more details.
				Moniker moniker = new Moniker(new MonikerKey(id, relDomainClassId, Containment.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;

				// If possible, update the moniker's Line and Column properties with info
				// about where this reference was found in the file being deserialized.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
			catch (OverflowException)
			{
				dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
				return null;
			}
		}

		/// <summary>
		/// Class that constructs a look up table for all of the derived classes that
		/// can exist within Containment.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="domainDataDirectory"></param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Traverse all descendants of the base class.
			DomainClassInfo baseDomainClass = domainDataDirectory.GetDomainClass(Containment.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> descendants = baseDomainClass.AllDescendants;
			if (descendants != null)
			{
				DomainClassXmlSerializer derivedSerializer;
				string monikerTag;
				foreach (DomainClassInfo info in descendants)
				{
					derivedSerializer = serializationContext.Directory.GetSerializer(info.Id);
					if (derivedSerializer != null)
					{
						monikerTag = derivedSerializer.MonikerTagName;
						if (string.IsNullOrEmpty(monikerTag) == false)
						{
							this.derivedClassMonikers.Add(monikerTag, info);
						}
					}
				}
			} // End if...
		}

		/// <summary>
		/// Called to write a moniker.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="element">ModelElement.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">The source element that is referencing the target.</param>
		/// <param name="relSerializer">The serializer for the relationship over which this is called.</param>
		/// <remarks>
		/// WriteMoniker is called when an element is serialized in a way that
		/// its moniker is needed, but there is no ContainmentSource serializer running.
		/// This can happen when no instance of the containment relationship appears in 
		/// the xml, but the element does appear. In this case the role player of
		/// ContainmentSource has to be serialized, and so WriteMoniker is
		/// used instead of WriteCollectionElement.
		/// </remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check Parameters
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
			#endregion

			string id = this.CalculateQualifiedName(serializationContext.Directory, element);

			// Write reference to target as moniker.
			writer.WriteStartElement(this.MonikerTagName);
			dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, id);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Serializes a Containment as an element to XML.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Containment element.</param>
		/// <param name="writer">Writer to which the XML is written.</param>
		/// <param name="rootElementSettings">Settings applied to root elements, e.g.: version, schema target namespace, write comments;
		/// null for non-root elements.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check Parameters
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
			#endregion

			// Write to XML as an instance.
			if (rootElementSettings != null && String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace) == false)
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			writer.WriteAttributeString(@"Id", element.Id.ToString(@"D", CultureInfo.CurrentCulture));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && serializationContext.Result.Failed == false)
			{
				dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			Containment link = element as Containment;

			// Write link end role target
			ModelElement targetEnd = link.Target;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetEnd.GetDomainClass().Id);
			targetSerializer.WriteMoniker(serializationContext, targetEnd, writer, link.Source, this);

			if (serializationContext.Result.Failed == false)
			{
				WriteElements(serializationContext, element, writer);
			} // End if...
			writer.WriteEndElement();
		}

		/// <summary>
		/// Generates the qualified name for a given element.
		/// This can be combined with the result of GetMonikerQualifier, such that:
		/// "GetMonikerQualifier() + @"/" + CalculateQualifiedName()" = Fully Qualified.
		/// </summary>
		/// <param name="directory">XML Serializer Directory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>Fully qualified name for element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			Containment link = element as Containment;
			return link.Id.ToString(@"D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Obtains the fully qualified name defining the scope within which element's qualified name is unique.
		/// This part of the name can then be embedded as part of a resolvable string 
		/// (moniker provided by GetMonikerForElement combined with ID of element for which this is being calculated by CalculateQualifiedName)
		/// which is a fully qualified name.
		/// </summary>
		/// <param name="directory">XML Serializer Directory.</param>
		/// <param name="element">ModelElement.</param>
		/// <returns>Fully qualified name for root element.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check Parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			return @"";
		}

		/// <summary>
		/// Creates a moniker for a moniker string to an element that does not exist in this file.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="sourceElement">Source element.</param>
		/// <param name="domainClassId">Domain class that monikerstring references.</param>
		/// <param name="monikerString">string descriptor of element referenced by moniker.</param>
		/// <param name="store">Store in which to store the moniker element.</param>
		/// <returns>Moniker with a monikerstring equal to that passed in and possibly the line and column set.</returns>
		/// <remarks>
		/// In the case of an undefined reference, that reference will be forwarded to the create method
		/// in which an undefined element will be created and have a specific user data type in order for
		/// the code in that function to realize it failed deserialization and no instance was created.
		/// This will also allow the code to store the moniker of the unlocatable element in order to provide
		/// better error diagnostics and maintain it's state.
		/// </remarks>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			#region Check Parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			#endregion

			// Create a moniker key, based on the moniker that was just read.
			MonikerKey monikerKey = null;
			if (SimpleMonikerResolver.IsFullyQualified(monikerString) == true)
			{
				monikerKey = new MonikerKey(monikerString, Containment.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer clsSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string parentQualifier = clsSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, @"{0}/{1}", parentQualifier, monikerString), Containment.DomainClassId, domainClassId, store);
			}

			// Create a moniker for the new key.
			return new Moniker(monikerKey, store);
		}

		/// <summary>
		/// Create a moniker string to represent a reference to a given element object.
		/// </summary>
		/// <param name="serializationContext">SerializationContext.</param>
		/// <param name="sourceElement">Source element.</param>
		/// <param name="targetElement">Element to serialize.</param>
		/// <returns>Moniker string that uniquely identifies the target (element which appears in file hence probably should not use file extension in moniker)
		/// and provides data so that resolved references can at a later data be fixed - if the contents of the element provided by this function
		/// are not the same after serialization as they were before serialization then fixup may not function correctly.</returns>
		/// <remarks>
		/// The return value (a string) needs to be a fully qualified moniker, such that:
		/// MonikerString = GetMonikerQualifier() + @"/" + CalculateQualifiedName()
		/// which is a fully qualified name. (@see SimpleMonikerResolver.IsFullyQualified).
		/// </remarks>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			#region Check Parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (targetElement == null)
			{
				throw new ArgumentNullException("targetElement");
			}
			#endregion

			// Calculate moniker for target
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string id = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);

			// Attempt to output relative moniker syntax
			if (string.IsNullOrEmpty(targetQualifier) == false)
			{
				DomainClassXmlSerializer sourceClsSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceClsSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// Both source and target are contained within file
				if (string.Compare(targetQualifier, sourceQualifier, StringComparison.CurrentCulture) == 0)
				{
					// So remove the file qualifier from the target sub part and return the relative reference instead.
					string subPartId = id.Substring(targetQualifier.Length + 1);
					if (SimpleMonikerResolver.IsFullyQualified(subPartId) == false)
					{
						id = subPartId;
					}
				}
			} // End if

			// Output fully qualified reference
			return id;
		}
		/// <summary>
		/// Gets a value indicating whether or not this relationship serializes its ID.
		/// </summary>
		/// <value>Whether ID is serialized.</value>
		public override bool SerializesId { get { return true; } }

		/// <summary>
		/// Gets a value indicating whether or not this relationship serializes its monikers using the full syntax each time.
		/// </summary>
		/// <value>Whether moniker uses full syntax.</value>
		public override bool UsesFullForm { get { return true; } }

	} // End Class Containment
}
