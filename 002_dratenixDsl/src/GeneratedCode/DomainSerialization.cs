using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using Microsoft.VisualStudio.Modeling.Design;
namespace dratenix.Dsl
{
	#region Relationship serializers

	/// <summary>
	/// Serializes and deserializes instances of the GeneralizationConnector domain relationship.
	/// </summary>
	public class GeneralizationConnectorSerializer : BinaryLinkShapeSerializer
	{
		#region Private serialization infrastructure

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Resets the serialization state. Override to add any additional serialization state needing reset.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region XML schema information

		/// <summary>
		/// The XML element name used when serializing GeneralizationConnector instances.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "generalizationConnector"; }
		}

		/// <summary>
		/// The XML element name used when serializing GeneralizationConnector instance monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// The name of the XML attribute that holds the moniker reference when serializing an instance as a moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}
		#endregion

		#region Read-side methods for various object types in the domain model

		/// <summary>
		/// Read relationship attributes, and any child elements, of a GeneralizationConnector instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">GeneralizationConnector instance to serialize into.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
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
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				// Read any serialization extensions
				dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}
		#endregion

		#region Write-side methods for various object types in the domain model

		#endregion


		#region Write-side definitions of the routines which write relationships into XML

		#endregion

		#region Deserialization fixup
		/// <summary>
		/// Attempt to create a new model element corresponding to the XML element being read.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
		/// <returns>The new element; may be null if the XML element could not be understood.</returns>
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
			ModelElement element = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (String.Compare(tag, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo concreteClass = null;
					if (derivedClasses.TryGetValue(tag, out concreteClass) && concreteClass != null)
					{
						GeneralizationConnectorSerializer serializer = serializationContext.Directory.GetSerializer(concreteClass.Id) as GeneralizationConnectorSerializer;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates a model element, at the specified partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
		/// <returns>The new element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new GeneralizationConnector(partition);
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(GeneralizationConnector.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerivedClasses)
				{
					Type derivedClass = derivedDomainClass.ImplementationClass;
					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(tagName))
							{
								derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempt to create a new moniker element corresponding to the XML element being read.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="sourceRolePlayer">Source role instance.</param>
		/// <param name="relDomainClassId">Domain class Id of the relationship.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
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
			Moniker moniker = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (String.Compare(tag, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo concreteClass = null;
					if (derivedClassMonikers.TryGetValue(tag, out concreteClass) && concreteClass != null)
					{
						GeneralizationConnectorSerializer serializer = serializationContext.Directory.GetSerializer(concreteClass.Id) as GeneralizationConnectorSerializer;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker instance for the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="sourceRolePlayer">Source role instance.</param>
		/// <param name="relDomainClassId">Domain class Id of the relationship.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(GeneralizationConnector.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							derivedClassMonikers.Add(tagName, derivedDomainClass);
						}
					}
				}
			}
		}

		#endregion


		#region Deserialization fixup

		#endregion

#region Extended serializer class

		/// <summary>
		/// Writes a seriaized moniker to xml document.
		/// </summary>
		/// <param name="serializationContext">The context to be used during the serialization.</param>
		/// <param name="element">Model element instance to be serialized as moniker.</param>
		/// <param name="writer">The stream to persist the model element instance.</param>
		/// <param name="sourceRolePlayer">The source role instance of the relationship to be serialized as moniker.</param>
		/// <param name="relSerializer">The XML relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "GeneralizationConnector");
		}

/// <summary>
		/// Serializes a GeneralizationConnector model element.
		/// </summary>
		/// <param name="serializationContext">The context to be used during the serialization.</param>
		/// <param name="element">Model element instance to be serialized.</param>
		/// <param name="writer">The stream to persist the model element instance.</param>
		/// <param name="rootElementSettings">Settings for root element; object may be null. If provided and SchemaTargetNamespace is non-null, then an xmlns declaration will be
		/// placed on the root element during serialization.</param>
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
			// Write dslVersion if it is specified
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write any serialization extensions
				dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Calculates the qualified name.
		/// </summary>
		/// <param name="directory">XmlSerializer directory.</param>
		/// <param name="element">Model element instance.</param>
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
			GeneralizationConnector instance = element as GeneralizationConnector;
			ModelElement root = DomainClassInfo.FindEmbeddingElement(instance);
			if (root != null)
			{
				DomainClassXmlSerializer rootSerializer = directory.GetSerializer(root.GetDomainClass().Id);
				return rootSerializer.CalculateQualifiedName(directory, root);
			}
			return String.Empty;
		}

		/// <summary>
		/// Gets the qualifier for the serialization moniker.
		/// </summary>
		/// <param name="directory">XmlSerializer directory.</param>
		/// <param name="element">Model element instance.</param>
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
			GeneralizationConnector instance = element as GeneralizationConnector;
			ModelElement root = DomainClassInfo.FindEmbeddingElement(instance);
			if (root != null)
			{
				DomainClassXmlSerializer rootSerializer = directory.GetSerializer(root.GetDomainClass().Id);
				return rootSerializer.GetMonikerQualifier(directory, root);
			}
			return String.Empty;
		}
#endregion
	}
	#endregion

	#region Diagram and Shape serializers

	#endregion
	#region Diagram and Shape serializers

	#endregion
	#region Diagram and Shape serializers

	#endregion
	#region Diagram and Shape serializers

	#endregion

	#region Relationship serializers

	/// <summary>
	/// Serializes and deserializes instances of the CommentConnector domain relationship.
	/// </summary>
	public class CommentConnectorSerializer : BinaryLinkShapeSerializer
	{
		#region Private serialization infrastructure

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Resets the serialization state. Override to add any additional serialization state needing reset.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region XML schema information

		/// <summary>
		/// The XML element name used when serializing CommentConnector instances.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "commentConnector"; }
		}

		/// <summary>
		/// The XML element name used when serializing CommentConnector instance monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// The name of the XML attribute that holds the moniker reference when serializing an instance as a moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}
		#endregion

		#region Read-side methods for various object types in the domain model

		/// <summary>
		/// Read relationship attributes, and any child elements, of a CommentConnector instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">CommentConnector instance to serialize into.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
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
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				// Read any serialization extensions
				dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}
		#endregion

		#region Write-side methods for various object types in the domain model

		#endregion


		#region Write-side definitions of the routines which write relationships into XML

		#endregion

		#region Deserialization fixup
		/// <summary>
		/// Attempt to create a new model element corresponding to the XML element being read.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
		/// <returns>The new element; may be null if the XML element could not be understood.</returns>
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
			ModelElement element = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (String.Compare(tag, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo concreteClass = null;
					if (derivedClasses.TryGetValue(tag, out concreteClass) && concreteClass != null)
					{
						CommentConnectorSerializer serializer = serializationContext.Directory.GetSerializer(concreteClass.Id) as CommentConnectorSerializer;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates a model element, at the specified partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
		/// <returns>The new element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new CommentConnector(partition);
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CommentConnector.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerivedClasses)
				{
					Type derivedClass = derivedDomainClass.ImplementationClass;
					if (!derivedClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(tagName))
							{
								derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempt to create a new moniker element corresponding to the XML element being read.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="sourceRolePlayer">Source role instance.</param>
		/// <param name="relDomainClassId">Domain class Id of the relationship.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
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
			Moniker moniker = null;
			if (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (String.Compare(tag, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo concreteClass = null;
					if (derivedClassMonikers.TryGetValue(tag, out concreteClass) && concreteClass != null)
					{
						CommentConnectorSerializer serializer = serializationContext.Directory.GetSerializer(concreteClass.Id) as CommentConnectorSerializer;
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a moniker instance for the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader"><see cref="XmlReader" /> positioned on the XML element to be processed.</param>
		/// <param name="sourceRolePlayer">Source role instance.</param>
		/// <param name="relDomainClassId">Domain class Id of the relationship.</param>
		/// <param name="partition">The partition which will own the new instance.as created.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CommentConnector.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedDomainClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(tagName))
						{
							derivedClassMonikers.Add(tagName, derivedDomainClass);
						}
					}
				}
			}
		}

		#endregion


		#region Deserialization fixup

		#endregion

#region Extended serializer class

		/// <summary>
		/// Writes a seriaized moniker to xml document.
		/// </summary>
		/// <param name="serializationContext">The context to be used during the serialization.</param>
		/// <param name="element">Model element instance to be serialized as moniker.</param>
		/// <param name="writer">The stream to persist the model element instance.</param>
		/// <param name="sourceRolePlayer">The source role instance of the relationship to be serialized as moniker.</param>
		/// <param name="relSerializer">The XML relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "CommentConnector");
		}

/// <summary>
		/// Serializes a CommentConnector model element.
		/// </summary>
		/// <param name="serializationContext">The context to be used during the serialization.</param>
		/// <param name="element">Model element instance to be serialized.</param>
		/// <param name="writer">The stream to persist the model element instance.</param>
		/// <param name="rootElementSettings">Settings for root element; object may be null. If provided and SchemaTargetNamespace is non-null, then an xmlns declaration will be
		/// placed on the root element during serialization.</param>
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
			// Write dslVersion if it is specified
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write any serialization extensions
				dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Calculates the qualified name.
		/// </summary>
		/// <param name="directory">XmlSerializer directory.</param>
		/// <param name="element">Model element instance.</param>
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
			CommentConnector instance = element as CommentConnector;
			ModelElement root = DomainClassInfo.FindEmbeddingElement(instance);
			if (root != null)
			{
				DomainClassXmlSerializer rootSerializer = directory.GetSerializer(root.GetDomainClass().Id);
				return rootSerializer.CalculateQualifiedName(directory, root);
			}
			return String.Empty;
		}

		/// <summary>
		/// Gets the qualifier for the serialization moniker.
		/// </summary>
		/// <param name="directory">XmlSerializer directory.</param>
		/// <param name="element">Model element instance.</param>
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
			CommentConnector instance = element as CommentConnector;
			ModelElement root = DomainClassInfo.FindEmbeddingElement(instance);
			if (root != null)
			{
				DomainClassXmlSerializer rootSerializer = directory.GetSerializer(root.GetDomainClass().Id);
				return rootSerializer.GetMonikerQualifier(directory, root);
			}
			return String.Empty;
		}
#endregion
	}
	#endregion

	#region Diagram and Shape serializers

	#endregion
	#region Diagram and Shape serializers

	#endregion
	#region Diagram and Shape serializers

	#endregion
}
