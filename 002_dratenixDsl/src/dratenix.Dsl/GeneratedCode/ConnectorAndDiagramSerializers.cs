/*
 * Reads and writes two model types, a connector and a diagram, as XML through two serializer
 * classes built the same way. On load, TryCreateInstance checks the current element's tag name:
 * its own tag creates its own type, and any other tag is looked up in a lazily built table that
 * maps descendants' tag names to their domain classes. Read then fills the new element from its
 * attributes, any extension data and its child elements. Write emits the start tag, root-only
 * namespaces and version, attributes, extensions, children and the end tag. Each serializer keeps
 * two lookup tables that are built on first use and cleared by Reset, and neither type can be
 * written or read as a moniker reference.
 */
#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region ContainmentConnectorSerializer

	/// <summary>
	/// The XML serialization and deserialization behavior for dratenix.Dsl.ContainmentConnector
	/// </summary>
	public partial class ContainmentConnectorSerializer : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShapeSerializer
	{
		/// <summary>
		/// Initializes a new instance of the ContainmentConnectorSerializer class.
		/// </summary>
		public ContainmentConnectorSerializer()
		{
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer.Reset()"/>.
		/// </summary>
		public override void Reset()
		{
			// After the base reset, both lookup tables are dropped, so the next TryCreateInstance
			// or TryCreateMonikerInstance rebuilds them from the domain data directory of the
			// partition passed to that call.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// The <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.XmlTagName"/> for class ContainmentConnector.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This name is the element name that Write emits, and it is what TryCreateInstance
				// compares with the reader's local name to decide whether the element is a
				// connector itself rather than a derived class.
				return "containmentConnector";
			}
		}

		/// <summary>
		/// The <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.MonikerTagName"/> for class ContainmentConnector.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Empty because connectors are never referenced by moniker.
				// ConstructDerivedClassMonikersLookupTable skips serializers with an empty moniker
				// tag name, so a class reporting this value never gets a moniker table entry.
				return string.Empty;
			}
		}

		/// <summary>
		/// The <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.MonikerAttributeName"/> for class ContainmentConnector.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Also empty, for the same reason: no moniker of this class is ever written, so no
				// attribute name is needed to hold one.
				return string.Empty;
			}
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer.Read(SerializationContext, ModelElement, XmlReader)"/>.
		/// </summary>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// All three arguments are checked before the reader is touched, so a null argument
			// fails with no change to the reader's position.
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			// Attributes are read while the reader is still on the start tag; SkipToFirstChild
			// below moves off it, after which the attributes can no longer be reached.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// An empty element such as <containmentConnector/> has no children to visit, so it
			// goes straight to the final Skip, as does any read after the attributes failed.
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				// Extension data is read right after moving to the first child, before the regular
				// child loop runs.
				global::dratenix.Dsl.dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				// The loop ends on a failed result, at end of input, or when the reader reaches a
				// node that is not an element, such as the parent's end tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					// ReadElements consumes the child elements it recognizes and leaves the reader
					// on the first one it does not.
					this.ReadElements(serializationContext, element, reader);
					// If the reader is still on an element after ReadElements, that child was not
					// recognized. It is reported and skipped; without the Skip, the loop would
					// stop moving forward and would never end.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}

			// Moves the reader past this element's end tag, or past the empty element, so the
			// caller continues at the next sibling.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			// Stays null when the context has already failed, the reader is not on an element, or
			// the tag matches neither this class nor a known derived class.
			global::Microsoft.VisualStudio.Modeling.ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// A case-sensitive comparison under the current culture, so a tag of
				// "ContainmentConnector" with a capital C does not match "containmentConnector"
				// and falls through to the derived-class table.
				if (string.Compare(localName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built only once per reset, on the first tag that is not this
					// class's own.
					if (this.derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag that no non-abstract descendant claims is not found, and the method
					// returns null without creating anything.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The derived class's own serializer is fetched from the directory so that
						// its CreateInstance builds the derived type rather than a plain
						// connector.
						global::dratenix.Dsl.ContainmentConnectorSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::dratenix.Dsl.ContainmentConnectorSerializer;
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newElement;
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Created with no property assignments; property values are filled in afterwards when
			// Read processes the element's attributes and children.
			return new global::dratenix.Dsl.ContainmentConnector(
				partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment[]{});
		}

		/// <summary>
		/// Maps each XML tag name of a non-abstract descendant of the connector class to that
		/// descendant's DomainClassInfo, for polymorphic creation in TryCreateInstance.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Uses the same culture-sensitive comparison as the string.Compare on the class's own
			// tag, so both lookups treat tag names the same way.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.ContainmentConnector.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo item in allDescendants)
				{
					global::System.Type t = item.ImplementationClass;
					// Abstract implementation classes are left out because no element of them
					// could be created from a tag.
					if (!t.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.Id);
						if (serializer != null)
						{
							string xmlTagName  = serializer.XmlTagName;
							// Descendants without a serializer or with an empty tag name are left
							// out. Dictionary.Add throws ArgumentException if two descendants
							// report the same tag name.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								this.derivedClasses.Add(xmlTagName, item);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}

			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			global::Microsoft.VisualStudio.Modeling.Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty, and an XML element always has a non-empty local name,
				// so this branch does not match for this class; monikers are resolved only through
				// the derived-class moniker table.
				if (string.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily, like the element table, and cleared again by Reset.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						global::dratenix.Dsl.ContainmentConnectorSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::dratenix.Dsl.ContainmentConnectorSerializer;
						// The moniker is built by the derived class's serializer, found by the
						// domain class id stored in the table.
						result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Throws on every call; the connector class itself has no moniker form.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Maps descendants' moniker tag names to their domain classes. Unlike the element table,
		/// it does not filter out abstract implementation classes, because creating a moniker does
		/// not instantiate the class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.ContainmentConnector.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo item in allDescendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Only non-empty moniker tag names are added; a repeated name makes
							// Add throw ArgumentException.
							this.derivedClassMonikers.Add(monikerTagName, item);
						}
					}
				}
			}
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
            // Nothing is written to the XmlWriter; the attempt is recorded as a serialization
            // message on the context, naming the class.
            global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "ContainmentConnector");
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer.Write(SerializationContext, ModelElement, XmlWriter, RootElementSettings)"/>.
		/// </summary>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}

			// Only a root element carries a target namespace. In that case the element is written
			// in that namespace and the domain model namespace declarations are added to it.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Attributes must be written before any child content, because XmlWriter accepts
			// attributes only while the start tag is still open.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extension data is written only when root settings were supplied, that is, only for
			// the root element.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				global::dratenix.Dsl.dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Child elements are skipped once an earlier step has failed, but the end tag below is
			// still written so the output stays well-formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer); 
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainXmlSerializer.CalculateQualifiedName(DomainXmlSerializerDirectory, ModelElement)"/>.
		/// </summary>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			global::dratenix.Dsl.ContainmentConnector elementInstance = element as global::dratenix.Dsl.ContainmentConnector;
			// The qualified name is taken from the element that embeds this one; the connector
			// does not contribute a name of its own.
			global::Microsoft.VisualStudio.Modeling.ModelElement embeddingOwner = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(elementInstance as global::Microsoft.VisualStudio.Modeling.ModelElement);
			if (embeddingOwner != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingOwnerSerializer = directory.GetSerializer(embeddingOwner.GetDomainClass().Id);
				// Recurses up the embedding chain through each owner's own serializer until it
				// reaches an element that computes a name or has no owner.
				return embeddingOwnerSerializer.CalculateQualifiedName(directory, embeddingOwner);
			}

			// An element with no embedding owner gets an empty qualified name.
			return string.Empty;
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainXmlSerializer.GetMonikerQualifier(DomainXmlSerializerDirectory, ModelElement)"/>.
		/// </summary>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			global::dratenix.Dsl.ContainmentConnector elementInstance = element as global::dratenix.Dsl.ContainmentConnector;
			// Resolves the moniker qualifier the same way, by walking up to the embedding owner
			// and asking that owner's serializer.
			global::Microsoft.VisualStudio.Modeling.ModelElement embeddingOwner = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(elementInstance as global::Microsoft.VisualStudio.Modeling.ModelElement);
			if (embeddingOwner != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingOwnerSerializer = directory.GetSerializer(embeddingOwner.GetDomainClass().Id);
				return embeddingOwnerSerializer.GetMonikerQualifier(directory, embeddingOwner);
			}

			// With no embedding owner, the qualifier is an empty string.
			return string.Empty;
		}

		#region Tables of derived classes for polymorphic XML parsing
		/// <summary>
		/// Tag name to derived domain class, used by TryCreateInstance. It is null until the first
		/// lookup and after Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Moniker tag name to derived domain class, used by TryCreateMonikerInstance. It is null
		/// until the first lookup and after Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
	}
	#endregion

	#region dratenixDiagramSerializer

	/// <summary>
	/// The XML serialization and deserialization behavior for dratenix.Dsl.dratenixDiagram
	/// </summary>
	public partial class dratenixDiagramSerializer : global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramSerializer
	{
		/// <summary>
		/// Initializes a new instance of the dratenixDiagramSerializer class.
		/// </summary>
		public dratenixDiagramSerializer()
		{
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.Reset()"/>.
		/// </summary>
		public override void Reset()
		{
			// Clears both lookup tables so that they are rebuilt on the next polymorphic lookup.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// The <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.XmlTagName"/> for class dratenixDiagram.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The element name written for a diagram and matched when reading; any other tag
				// is resolved through the derived-class table.
				return "dratenixDiagram";
			}
		}

		/// <summary>
		/// The <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.MonikerTagName"/> for class dratenixDiagram.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Empty: diagrams are not referenced by moniker, and an empty name keeps a
				// serializer out of any moniker table.
				return string.Empty;
			}
		}

		/// <summary>
		/// The <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.MonikerAttributeName"/> for class dratenixDiagram.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Empty for the same reason as MonikerTagName; no moniker attribute is ever
				// written.
				return string.Empty;
			}
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.Read(SerializationContext, ModelElement, XmlReader)"/>.
		/// </summary>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			// Diagram attributes are read while the reader is still positioned on the start tag,
			// before it moves to the children.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
				global::dratenix.Dsl.dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				// Each pass reads the recognized children. The loop stops on failure, end of input
				// or a non-element node, such as the diagram's end tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				{
					this.ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						// An element left over after ReadElements is unknown to the diagram. It is
						// reported and skipped so the loop keeps moving forward.
						global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}

			// Leaves the reader just past the diagram element, whether it was empty or had
			// children.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			global::Microsoft.VisualStudio.Modeling.ModelElement newElement = null;
			// With a failed context, or a reader not on an element, no diagram is created and null
			// is returned.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact, case-sensitive match creates a plain diagram; any other tag is treated
				// as a possible derived diagram class.
				if (string.Compare(localName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
					{
						// The table is filled at most once between resets, using the domain data
						// directory of the partition passed in.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The derived class's serializer creates the instance, so the element gets
						// the derived type and not the base diagram type.
						global::dratenix.Dsl.dratenixDiagramSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::dratenix.Dsl.dratenixDiagramSerializer;
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newElement;
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The new diagram starts with no property values; Read sets them from the XML
			// afterwards.
			return new global::dratenix.Dsl.dratenixDiagram(
				partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment[]{});
		}


		/// <summary>
		/// Builds the tag-to-class map from the descendants of the diagram domain class, keeping
		/// only non-abstract classes that have a serializer with a non-empty tag name.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.dratenixDiagram.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo item in allDescendants)
				{
					global::System.Type t = item.ImplementationClass;
					if (!t.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.Id);
						if (serializer != null)
						{
							string xmlTagName  = serializer.XmlTagName;
							// A descendant whose serializer reports an empty tag cannot be matched
							// by name and is left out; a duplicate tag makes Add throw.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								this.derivedClasses.Add(xmlTagName, item);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}

			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}

			global::Microsoft.VisualStudio.Modeling.Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Because MonikerTagName is empty and element names never are, diagram monikers
				// are only ever created by derived serializers found in the moniker table.
				if (string.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on first need, like the element table.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						global::dratenix.Dsl.dratenixDiagramSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as global::dratenix.Dsl.dratenixDiagramSerializer;
						result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The diagram class has no moniker form, so any direct call throws.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Builds the moniker-tag map for the diagram's descendants; abstract classes are included
		/// here because only a moniker, not an element, is created.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.dratenixDiagram.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo item in allDescendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(item.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Empty moniker tag names are skipped, and a repeated name makes Add
							// throw ArgumentException.
							this.derivedClassMonikers.Add(monikerTagName, item);
						}
					}
				}
			}
		}

		/// <summary>
		/// {inheritdoc}
		/// </summary>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
            // Writes nothing to the XmlWriter and records a message on the context that a diagram
            // cannot be turned into a moniker.
            global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "dratenixDiagram");
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainElementXmlSerializer.Write(SerializationContext, ModelElement, XmlWriter, RootElementSettings)"/>.
		/// </summary>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}

			// With root settings that name a target namespace, the diagram element is written in
			// that namespace together with the domain model namespace declarations.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions belong to the root element only, which is the case where
			// rootElementSettings is not null.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				global::dratenix.Dsl.dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer); 
			}

			// Always closes the element, even after a failure, so the writer's element nesting
			// stays balanced.
			writer.WriteEndElement();
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainXmlSerializer.CalculateQualifiedName(DomainXmlSerializerDirectory, ModelElement)"/>.
		/// </summary>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			global::dratenix.Dsl.dratenixDiagram elementInstance = element as global::dratenix.Dsl.dratenixDiagram;
			// The diagram's qualified name comes from its embedding owner's serializer, one level
			// up at a time.
			global::Microsoft.VisualStudio.Modeling.ModelElement embeddingOwner = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(elementInstance as global::Microsoft.VisualStudio.Modeling.ModelElement);
			if (embeddingOwner != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingOwnerSerializer = directory.GetSerializer(embeddingOwner.GetDomainClass().Id);
				return embeddingOwnerSerializer.CalculateQualifiedName(directory, embeddingOwner);
			}

			// A diagram that nothing embeds has an empty qualified name.
			return string.Empty;
		}

		/// <summary>
		/// See <see cref="Microsoft.VisualStudio.Modeling.DomainXmlSerializer.GetMonikerQualifier(DomainXmlSerializerDirectory, ModelElement)"/>.
		/// </summary>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}

			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			global::dratenix.Dsl.dratenixDiagram elementInstance = element as global::dratenix.Dsl.dratenixDiagram;
			global::Microsoft.VisualStudio.Modeling.ModelElement embeddingOwner = global::Microsoft.VisualStudio.Modeling.DomainClassInfo.FindEmbeddingElement(elementInstance as global::Microsoft.VisualStudio.Modeling.ModelElement);
			// Delegates the moniker qualifier to the embedding owner's serializer, the same way as
			// the qualified name.
			if (embeddingOwner != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer embeddingOwnerSerializer = directory.GetSerializer(embeddingOwner.GetDomainClass().Id);
				return embeddingOwnerSerializer.GetMonikerQualifier(directory, embeddingOwner);
			}

			// With no embedding owner, the qualifier is an empty string.
			return string.Empty;
		}

		#region Tables of derived classes for polymorphic XML parsing
		/// <summary>
		/// Diagram tag name to derived domain class, built lazily for TryCreateInstance and cleared
		/// by Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Diagram moniker tag name to derived domain class, built lazily for
		/// TryCreateMonikerInstance and cleared by Reset.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
