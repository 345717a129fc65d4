using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace dratenix.Dsl
{
	#region Serializer class

	/// <summary>
	/// Serializer class for element Generalization of domain class Dsl.Generalization.
	/// </summary>
	public class GeneralizationSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public GeneralizationSerializer ():
			base()
		{
		}

		/// <summary>
		/// Resets the derived class name lookup data.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion

		#region XmlTagName property

		/// <summary>
		/// Gets the tag name of the root element.
		/// </summary>
		/// <value>The tag name of the root element.</value>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Generalization";
			}
		}

		#endregion

		#region MonikerTagName property

		/// <summary>
		/// Gets the tag name prefix of the moniker.
		/// </summary>
		/// <value>The tag name prefix of the moniker.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
                return string.Empty;
			}
		}

		#endregion

		#region MonikerAttributeName property

		/// <summary>
		/// Gets the attribute name that stores the moniker of the element.
		/// </summary>
		/// <value>The name of the attribute storing the moniker.</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
            	return string.Empty;
			}
		}

		#endregion

		#region Read method

		/// <summary>
		/// Read method for XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="element">Element to set the element properties on.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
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

			// Note: We allow to exit from ReadPropertiesFromAttributes on the first failure in attributes: 
			if (!serializationContext.Result.Failed)
			{
				// Note: Empty relationships are allowed, it means that both ends are primary attributes:
				//
				if (!reader.IsEmptyElement)
				{
					// Skip past element tag to the next enclosed element:
					SerializationUtilities.SkipToFirstChild(reader);

					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Read child elements
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Generalization");
				}
			}

			// Skip past element end tag if still present:
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Private helper method for deserialize the target(s) of the role(s).
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="element">Element to set the element properties on.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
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

			// There should be an element for the Subclass role.
			Moniker domainModelTargetRolePlayerMoniker = null;

			// Get (but don't update position of) the relationship serializer.
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(PersistentObject.DomainClassId);

			// Find the first child element after the source role player (e.g., SuperNodeHasNodes), and re-run TryCreateMonikerInstance until successful.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// TryCreateMonikerInstance will create the Moniker instance for element (xmlReader.LocalName.Name), 
				// supplied with the Moniker Type, Container, DomainRole, Parent, and the DomainClassId where it lives
				domainModelTargetRolePlayerMoniker = rolePlayerSerializer.TryCreateMonikerInstance(
					serializationContext, 
					reader, 
					((Generalization)element)    .Superclass, 
                    Generalization.DomainClassId, 
					element.Partition);

				if (domainModelTargetRolePlayerMoniker != null)
				{
					// And finally set the RolePlayer...
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Generalization.SubclassDomainRoleId,domainModelTargetRolePlayerMoniker);
					SerializationUtilities.Skip(reader);
					break;
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

            if (domainModelTargetRolePlayerMoniker == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Generalization");
			}
		}

		#region ReadPropertiesFromAttributes method

		/// <summary>
		/// ReadPropertiesFromAttributes method for XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="element">Element to set the element properties on.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		#endregion

		#region ReadElements method

		/// <summary>
		/// ReadElements method for XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="element">Element to set the element properties on.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		/// <remarks>The implementation is defined in the .tt file of the serializer generator(by the user).</remarks>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		#endregion

		#endregion

		#region TryCreateInstance method

		/// <summary>
		/// TryCreateInstance method for XmlSerializer. It takes the initial XML tag
		/// and creates an instance of an appropriate type of element.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <returns>ModelElement instance or null if could not create instance.</returns>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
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

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// TryCreateDerivedInstance method for XmlSerializer. It takes the initial XML tag
		/// and creates an instance of an appropriate type of element.
		/// Note: This method will get called if the TryCreateInstance method 
		/// was unable to create an instance. This can happen if some derived class needs
		/// to be created that is in a different assembly or namespace. This API only allows 
		/// to create instances of derived classes.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <returns>ElementLink instance or null if could not create instance.</returns>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// InternalTryCreateInstance method for XmlSerializer. It takes the 
		/// initial XML tag and creates an instance of the own type or a derived type if needed.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <param name="derivedTypesOnly">Unless true, derived types are not created.</param>
		/// <returns>ModelElement instance or null if could not create instance.</returns>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;

			// Note: We create the element only if there were no errors so far, the start tag of the right element is the current tag and it's not an end tag:
			//
			if (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;

				if (!derivedTypesOnly && string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null) // Init the lookup table for faster performance; otherwise we do a linear search of the derived classes for the tag name passed in. 
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					bool result = this.derivedClasses.TryGetValue(localName, out derivedClass);
					if (result && derivedClass != null)
					{
						GeneralizationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as GeneralizationSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates an instance of relationship type Generalization.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="reader">XML reader. 
		/// The reader should be positioned on the start tag of the element being deserialized.</param>
		/// <param name="partition">Partition to create an instance in.</param>
		/// <returns>ModelElement instance representing the current element.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
            return new Generalization(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(Generalization.SuperclassDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(Generalization.SubclassDomainRoleId) });
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) 
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Generalization.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					Type type = derivedClass.ImplementationClass;
					if (!type.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string xmlTagName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		#endregion

		#region TryCreateMonikerInstance method

		/// <summary>
		/// TryCreateMonikerInstance method for XmlSerializer. It takes the initial XML tag
		/// and creates a Moniker instance of an appropriate type.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="reader">XML reader (positioned on the start tag of the element being deserialized).</param>
		/// <param name="sourceRolePlayer">Source element of the relationship (that the moniker being created refers to).</param>
		/// <param name="relDomainClassId">The domain class id of the relationship.</param>
		/// <param name="partition">Partition to create an instance in (indicating the partition of the relationship).</param>
		/// <returns>Moniker instance (that the caller needs set the role for on sourceRolePlayer) or null if could not create instance.</returns>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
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

			Moniker monikerInstance = null;

			// Note: We create the element only if there were no errors so far, the start tag of the right element is the current tag and it's not an end tag:
			//
			if (!serializationContext.Result.Failed && (!reader.EOF && reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null) // Init the lookup table for faster performance; otherwise we do a linear search of the derived classes for the tag name passed in. 
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClass = null;
					bool result = this.derivedClassMonikers.TryGetValue(localName, out derivedClass);
					if (result && derivedClass != null)
					{
						GeneralizationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as GeneralizationSerializer;
						monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return monikerInstance;
		}

		/// <summary>
		/// Creates an instance of the Moniker implemented by the current class.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="reader">XML reader (positioned on the start tag of the element being deserialized).</param>
		/// <param name="sourceRolePlayer">Source element of the relationship (that the moniker being created refers to).</param>
		/// <param name="relDomainClassId">The domain class id of the relationship.</param>
		/// <param name="partition">Partition to create an instance in (indicating the partition of the relationship).</param>
		/// <returns>Moniker instance representing the current element.</returns>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Builds a lookup table of derived class names. 
		/// Note: This lookup table then allows for fast retrieval of derived classes based on the tag names in the serialized document,
		/// otherwise when encountering an element whose class might have derived classes we iterate a linear array searching for the derived class.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML deserialization.</param>
		/// <param name="domainDataDirectory">The directory that the current instance's DomainClassInfo is associated with.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) 
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Generalization.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClass.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						string monikerTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}

		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region WriteMoniker method

		/// <summary>
		/// WriteMoniker method for XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML serialization.</param>
		/// <param name="element">Element to write the as moniker.</param>
		/// <param name="writer">XML writer.</param>
		/// <param name="sourceRolePlayer">Source element of the relationship (that the moniker being created refers to).</param>
		/// <param name="relSerializer">Serializer of the relationship being written.</param>
		/// <remarks>The implementation is expressed using xml serialization templates.</remarks>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Generalization");
		}

		#endregion

		#region Write method

		/// <summary>
		/// Write method for XmlSerializer. Writes the entire document.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML serialization.</param>
		/// <param name="element">The root element to serialize.</param>
		/// <param name="writer">The XML writer; may be positioned on the outermost tag of the document generated so far.</param>
		/// <param name="rootElementSettings">Root element settings that may include information about namespaces that are nested above this element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// WritePropertiesAsAttributes method for XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML serialization.</param>
		/// <param name="element">Element to write the properties of as attributes.</param>
		/// <param name="writer">XML writer.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// WriteElements method for XmlSerializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML serialization.</param>
		/// <param name="element">Element to write the elements of.</param>
		/// <param name="writer">XML writer.</param>
		/// <remarks>The physical implementation is defined in the .tt file.</remarks>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		#endregion		

		#region Qualified name methods

		/// <summary>
		/// Gets the qualified name of an element.
		/// </summary>
		/// <param name="directory">XML serializer directory.</param>
		/// <param name="element">The element for which to get the name.</param>
		/// <returns>The qualified name.</returns>
		/// <remarks>This is the name by which it is stored in the persistence XML file,
		/// ad is the name that gets written into a qualified name attribute.</remarks>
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

			Generalization link = element as Generalization;
			ModelElement primary = link.Superclass;
			if (primary != null)
			{
				DomainClassXmlSerializer primarySerializer = directory.GetSerializer(primary.GetDomainClass().Id);
				return primarySerializer.CalculateQualifiedName(directory, primary);
			}

			return string.Empty;
		}

		/// <summary>
		/// GetMonikerQualifier method for XmlSerializer.
		/// </summary>
		/// <param name="directory">The directory that created the serializer.</param>
		/// <param name="element">Element to write the as moniker.</param>
		/// <returns>The qualified name of the moniker.</returns>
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

			Generalization link = element as Generalization;
			ModelElement primary = link.Superclass;
			if (primary != null)
			{
				DomainClassXmlSerializer primarySerializer = directory.GetSerializer(primary.GetDomainClass().Id);
				return primarySerializer.GetMonikerQualifier(directory, primary);
			}

			return string.Empty;
		}

		/// <summary>
		/// Monikerizes a reference that is used inside a serialized element.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML serialization.</param>
		/// <param name="sourceElement">The element being serialized, that contains the reference to another element.</param>
		/// <param name="domainClassId">The id of the domain class of the reference.</param>
		/// <param name="monikerString">The reference to make a moniker of.</param>
		/// <param name="store">The store for which to create the Moniker.</param>
		/// <returns>The moniker.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			if (String.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}

			MonikerKey key;
			
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new MonikerKey(monikerString, Generalization.DomainClassId, domainClassId, store);
			}
			else // Make the name it a fully qualified name
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new MonikerKey(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), Generalization.DomainClassId, domainClassId, store);

			}

			return new Moniker(key, store);
		}

		/// <summary>
		/// Serializes a reference that is used inside a serialized element, but points to an element in a different part of the document.
		/// </summary>
		/// <param name="serializationContext">Serialization context to be used during XML serialization.</param>
		/// <param name="sourceElement">The element being serialized, that contains the reference to another element.</param>
		/// <param name="targetElement">The element to which the reference points.</param>
		/// <returns>The serialized form of the reference.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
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

			DomainClassXmlSerializer targetModelElementSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string qualifiedName = targetModelElementSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string qualifier = targetModelElementSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			if (!string.IsNullOrEmpty(qualifier))
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceElementQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				if (string.Compare(qualifier, sourceElementQualifier, StringComparison.CurrentCulture) == 0 )
				{
					string shortFormName = qualifiedName.Substring(qualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(shortFormName))
					{
						qualifiedName = shortFormName;
					}
				}
			}

			return qualifiedName;
		}

		/// <summary>
		/// True if serializes Id. This is typically true for top level elements like Root elements and the Xxx elements.
		/// </summary>
		/// <value>Returns true if it is serializes Id attribute.</value>
		public override bool SerializesId
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// True if uses full form.
		/// </summary>
		/// <value>Returns true if it is serializes full form.</value>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}

		#endregion
	}
	#endregion
}
