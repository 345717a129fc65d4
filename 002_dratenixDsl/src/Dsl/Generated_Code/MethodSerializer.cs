namespace dratenix.Dsl
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Serializes and deserializes instances of DomainClasses with the MethodDomainClass attribute set to true.
	/// </summary>
	public class MethodSerializer : NamedElementSerializer
	{
		/// <summary>
		/// Dictionary linking XML tag name of derived class and the deserialized instantiating class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses = null;

		/// <summary>
		/// Dictionary linking XML tag name of derived class and the deserialized instantiating class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers = null;

		/// <summary>
		/// Performs actions to initialize the serializer.
		/// </summary>
		public override void Reset()
		{
			// Drops both lookup tables so the next lookup rebuilds them from the
			// DomainDataDirectory of the partition in use at that time. Until this runs, the
			// tables are built lazily and cached.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the element tag name for Method.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "method"; }
		}

		/// <summary>
		/// Gets the moniker attribute tag name for Method.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "methodMoniker"; }
		}

		/// <summary>
		/// Gets the moniker attribute name for Method.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Name"; }
		}

		/// <summary>
		/// Reads the specified element from the XML reader.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="element">The element to read into.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <exception cref="ArgumentNullException">serializationContext is null</exception>
		/// <exception cref="ArgumentNullException">element is null</exception>
		/// <exception cref="ArgumentNullException">reader is null</exception>
		/// <exception cref="ArgumentException">Known tags: property, elements, incoming links, outgoing links.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			if (element == null)
				throw new ArgumentNullException("element");
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Attributes are read while the reader is still on the start tag, because after
			// SkipToFirstChild they can no longer be reached.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If there are nested elements, read them
			if ((serializationContext.Result.Failed == false) && (reader.IsEmptyElement == false))
			{
				// Reached only for a non-empty element whose attributes were read without failing.
				// An empty element goes straight to the final Skip.
				SerializationUtilities.SkipToFirstChild(reader);

				// Read any extensions
				dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				// Read any custom elements
				while ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
				{
					// Each pass lets ReadElements consume the children it recognizes. It stops on
					// the first child it does not recognize, and the check below handles that
					// child.
					ReadElements(serializationContext, element, reader);

					// Check for unrecognized XML elements
					if ((serializationContext.Result.Failed == false) && (reader.EOF == false) && (reader.NodeType == XmlNodeType.Element))
					{
						// An unrecognized child is reported and skipped rather than failing the
						// read, so known children after it are still read. The loop ends once the
						// context fails or the reader leaves element nodes.
						dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}

			// Runs on every path and moves the reader past this element, so the caller resumes at
			// the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Returns the correct serializer to handle the the specified element for deserialization.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <exception cref="ArgumentNullException">serializationContext is null</exception>
		/// <exception cref="ArgumentNullException">reader is null</exception>
		/// <exception cref="ArgumentNullException">partition is null</exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if (reader == null) { throw new ArgumentNullException("reader"); }
			if (partition == null) { throw new ArgumentNullException("partition"); }

			ModelElement element = null;

			// Returns null without reading when the context has already failed, the reader is at
			// the end, or it is not on an element. The caller can then try other serializers.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;

				// The exact tag "method" creates a Method here. The current-culture comparison
				// matches the comparer used by the lookup table.
				if (String.Compare(name, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built the first time a tag other than "method" arrives and is
					// kept until Reset.
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;

					// A tag that no concrete descendant claims leaves the result null.
					if (derivedClasses.TryGetValue(name, out derivedClass))
					{
						if (derivedClass != null)
						{
							// Creation is handed to the descendant's own serializer, so its
							// CreateInstance override picks the concrete type.
							MethodSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as MethodSerializer;
							element = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates an instance of the element with default ElementFactory ID and no property bag.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="partition">The partition to create the element in.</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// No Id attribute is read, and Write emits none, so each load gives the Method a new
			// identity. References to it go through the Name moniker instead.
			return new Method(partition);
		}

		/// <summary>
		/// Construct all derived class XML tag names to ensure case-sensitive matching when deserializing.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="domainDataDirectory">Directory that holds meta-data about a domain model.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// This comparer must agree with the String.Compare in TryCreateInstance, so tags are
			// matched the same way in both places.
			derivedClasses = new Dictionary<string, DomainClassInfo>((IEqualityComparer<string>)StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Method.DomainClassId);

			IList<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;

			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					Type implementationClass = derivedDomainClass.ImplementationClass;

					// Abstract descendants are left out because no instance of them can be
					// created.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);

						if (derivedSerializer != null)
						{
							string tagName = derivedSerializer.XmlTagName;

							if (!String.IsNullOrEmpty(tagName))
							{
								// Dictionary.Add throws ArgumentException if two concrete
								// descendants share a tag name.
								derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the correct serializer to handle the the specified moniker element for deserialization.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="sourceRolePlayer">The element on the source domain role of the relationship to monikerize.</param>
		/// <param name="relDomainClassId">The id of the relationship allowing Method to be referenced by the source.</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <exception cref="ArgumentNullException">serializationContext is null</exception>
		/// <exception cref="ArgumentNullException">reader is null</exception>
		/// <exception cref="ArgumentNullException">source is null</exception>
		/// <exception cref="ArgumentNullException">partition is null</exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if (reader == null) { throw new ArgumentNullException("reader"); }
			if (sourceRolePlayer == null) { throw new ArgumentNullException("sourceRolePlayer"); }
			if (partition == null) { throw new ArgumentNullException("partition"); }

			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string name = reader.LocalName;

				if (String.Compare(name, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on the first moniker tag other than "methodMoniker" and kept until
					// Reset.
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;

					if (derivedClassMonikers.TryGetValue(name, out derivedClass))
					{
						if (derivedClass != null)
						{
							MethodSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as MethodSerializer;
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates an instance of the element with default ElementFactory ID and no property bag.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="reader">The reader to read from.</param>
		/// <param name="sourceRolePlayer">The element on the source domain role of the relationship to monikerize.</param>
		/// <param name="relDomainClassId">The id of the relationship allowing Method to be referenced by the source.</param>
		/// <param name="partition">The partition to create the Moniker in.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The reference text comes from the attribute named by MonikerAttributeName, which is
			// "Name".
			string monikerValue = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			
			// A missing or empty value is reported and yields no moniker, so this reference is
			// dropped.
			if (String.IsNullOrEmpty(monikerValue))
			{
				dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;

			// The relationship serializer builds the moniker from the text, typed to the Method
			// domain class.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Method.DomainClassId, monikerValue, partition.Store);
			// Location, line and column let a reference that fails to resolve be reported at its
			// place in the file. Line and column are set only when the reader implements
			// IXmlLineInfo.
			moniker.Location = serializationContext.Location;

			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}

			return moniker;
		}

		/// <summary>
		/// Construct all derived class moniker XML tag names to ensure case-sensitive matching when deserializing the element.
		/// If there are duplicate moniker tag names then a <see cref="T:System.ArgumentException">System.ArgumentException</see> 
		/// is raised when a model is opened.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="domainDataDirectory">Directory that holds meta-data about a domain model.</param>
		/// <exception cref="ArgumentException">If there are duplicate moniker tag names.</exception>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the instance table, abstract descendants are included here, because a moniker
			// names an element and creates none.
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>((IEqualityComparer<string>)StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Method.DomainClassId);

			IList<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;

			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);

					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;

						if (String.IsNullOrEmpty(monikerTagName) == false)
						{
							// Add throws ArgumentException on a duplicate moniker tag name, and
							// this surfaces when a model is opened.
							derivedClassMonikers.Add(monikerTagName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the moniker representing a to an element
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="element">The element to monikerize.</param>
		/// <param name="writer">The writer to write to.</param>
		/// <param name="sourceRolePlayer">The element on the source domain role of the relationship to monikerize.</param>
		/// <param name="relSerializer">The deserializer to deserialize the relationship.  This could be either a parent serializer
		/// or an embeddingAsChild deserializer.</param>
		/// <exception cref="ArgumentNullException">serializationContext is null</exception>
		/// <exception cref="ArgumentNullException">element is null</exception>
		/// <exception cref="ArgumentNullException">writer is null</exception>
		/// <exception cref="ArgumentNullException">sourceRolePlayer is null</exception>
		/// <exception cref="ArgumentNullException">relSerializer is null</exception>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if (element == null) { throw new ArgumentNullException("element"); }
			if (writer == null) { throw new ArgumentNullException("writer"); }
			if (sourceRolePlayer == null) { throw new ArgumentNullException("sourceRolePlayer"); }
			if (relSerializer == null) { throw new ArgumentNullException("relSerializer"); }

			// The relationship serializer decides the reference text. It is written as the Name
			// attribute that CreateMonikerInstance reads back.
			string monikerValue = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);

			writer.WriteStartElement(MonikerTagName);
			dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes the provided element to XML.
		/// </summary>
		/// <param name="serializationContext">An object which captures the result of the serialization and the input error templates.</param>
		/// <param name="element">The element to write.</param>
		/// <param name="writer">The writer to write to.</param>
		/// <param name="rootElementSettings">Optional settings for the root element. If this parameter is a non-null value, the element is considered a root element.
		/// Otherwise, it is assumed to be an embedded element.</param>
		/// <exception cref="ArgumentNullException">serializationContext is null</exception>
		/// <exception cref="ArgumentNullException">element is null</exception>
		/// <exception cref="ArgumentNullException">writer is null</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
			if (element == null) { throw new ArgumentNullException("element"); }
			if (writer == null) { throw new ArgumentNullException("writer"); }

			// The target namespace and the namespace declarations are written only for a root
			// element with a non-empty namespace.
			if ((rootElementSettings != null) && (!String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Write header xml namespaces
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// Write out the dratenix version if needed.
			if ((rootElementSettings != null && rootElementSettings.Version != null))
			{
				// ToString(4) emits all four version fields, for example 1.0.0.0. It throws
				// ArgumentException if the Version has fewer than four defined fields.
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4 /* Revision */));
			}

			// Write attributes for this element.
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// If this element purports to be a root element, write the extensions for the domain model.
			if ((rootElementSettings != null) && (serializationContext.Result.Failed == false))
			{
				// Extensions are written for root elements only, and not after a failure.
				dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write the sub elements for this element.
			if (!serializationContext.Result.Failed)
			{
				// Children are skipped once the context has failed, but the end tag is still
				// written so the output stays well-formed.
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Creates a fully qualified name for the element, including the element's name and the moniker for its parent.
		/// </summary>
		/// <param name="directory">The directory that knows about this serializer.</param>
		/// <param name="element">The element to serialize.</param>
		/// <exception cref="ArgumentNullException">directory is null</exception>
		/// <exception cref="ArgumentNullException">element is null</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null) { throw new ArgumentNullException("directory"); }
			if (element == null) { throw new ArgumentNullException("element"); }

			Method e = element as Method;
			string name = e.Name;
			string result = null;

			// Qualified names are built recursively up the embedding chain, one parent serializer
			// at a time.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(e);
			if (null != parent)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				result = parentSerializer.CalculateQualifiedName(directory, parent);
			}

			// With Name "Foo": no parent, or an empty parent result, gives "/Foo". A parent result
			// "P" that is not fully qualified gives "/P/Foo". A fully qualified result R gives
			// R/Foo.
			if (String.IsNullOrEmpty(result))
			{
				return String.Format(CultureInfo.CurrentCulture, "/{0}", new Object[] { name });
			}
			else
			{
				if (SimpleMonikerResolver.IsFullyQualified(result))
				{
					return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", new Object[] { result, name });
				}
				else
				{
					return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", new Object[] { result, name });
				}
			}
		}

		/// <summary>
		/// Determines the serializer qualifier for the specified element.
		/// </summary>
		/// <param name="directory">The directory that knows about this serializer.</param>
		/// <param name="element">The element for which fully qualified name is required.</param>
		/// <exception cref="ArgumentNullException">directory is null</exception>
		/// <exception cref="ArgumentNullException">element is null</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null) { throw new ArgumentNullException("directory"); }
			if (element == null) { throw new ArgumentNullException("element"); }

			Method e = element as Method;
			
			// The qualifier is delegated to the embedding parent's serializer. An element with no
			// embedding parent yields an empty qualifier.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(e);
			if (null != parent)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}

			return String.Empty;
		}
	}
}
