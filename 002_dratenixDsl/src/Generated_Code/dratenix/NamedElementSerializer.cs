namespace dratenix.Dsl
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization.Formatters;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.Xml;
	using System.Xml.Schema;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using dratenix.Dsl;
	#endregion

	/// <summary>
	/// NamedElementSerializer provides a mechanism for serializing classes derived from dratenix.Dsl.NamedElement.
	/// </summary>
	public class NamedElementSerializer : DomainClassXmlSerializer
	{
		#region private Fields
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
		#region public Constuctor
		/// <summary>
		/// NamedElementSerializer Constructor
		/// </summary>
		public NamedElementSerializer()
			: base()
		{
		}
		#endregion
		#region public Methods

		/// <summary>
		/// Reset the serializer for the next serialization session.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion
		#region public Properties

		/// <summary>
		/// Gets the Xml tag name for the element.
		/// </summary>
		public override String XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Gets the Xml tag name for the element moniker.
		/// </summary>
		public override String MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Gets the Xml attribute name for the element moniker.
		/// </summary>
		public override String MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion
		#region public Read Methods

		/// <summary>
		/// Read the specified reader's current element and all of its subelements.  Implementations should
		///  read the element start tag and its attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="element">ModelElement element to update based on the state of the reader.</param>
		/// <param name="reader">XmlReader to read element from.</param>
		/// <exception cref="ArgumentNullException">serializationContext, element, or reader parameters are null</exception>
		/// <exception cref="System.NotSupportedException">Always thrown.  Call ReadNextElement instead.</exception>
		public override void  Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads the specified reader's current element and all of its subelements.
		/// Implementations should read the element start tag and its attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="element">ModelElement element to update based on the state of the reader.</param>
		/// <param name="reader">XmlReader to read element from.</param>
		/// <exception cref="ArgumentNullException">serializationContext, element, or reader parameters are null</exception>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			dratenix.Dsl.NamedElement instance = element as dratenix.Dsl.NamedElement;
			if (!serializationContext.Result.Failed)
			{
			String value = dratenixSerializationHelper.Instance.ReadAttribute(
				serializationContext, 
				element, 
				reader, 
				"Name");
			if(value != null) {
				String actualValue;
				if(SerializationUtilities.TryGetValue<String>(serializationContext, value, out actualValue)) {
					instance.Name = actualValue;
				} else {
					dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "Name", typeof(String), value);
				}
			}
			}
			if (!serializationContext.Result.Failed)
			{
			String value = dratenixSerializationHelper.Instance.ReadAttribute(
				serializationContext, 
				element, 
				reader, 
				"description");
			if(value != null) {
				String actualValue;
				if(SerializationUtilities.TryGetValue<String>(serializationContext, value, out actualValue)) {
					instance.Description = actualValue;
				} else {
					dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(String), value);
				}
			}
			}
		}

		/// <summary>
		/// Check to see if the element the reader is currently positioned at may be
		/// handled by this serializer (i.e. check the element's tag name).
		/// If so, create an instance of and read the element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="reader">XmlReader to read element from.</param>
		/// <param name="partition">Partition to put created instance in if created.</param>
		/// <returns>ModelElement instance of the type read or null</returns>
		/// <exception cref="ArgumentNullException">serializationContext, reader, or partition parameters are null</exception>
		public override ModelElement TryCreateInstance(
			SerializationContext serializationContext, 
			XmlReader reader, 
			Partition partition)
		{   
			if (serializationContext == null)
			 {
			   throw new System.ArgumentNullException("serializationContext");
			 }

			if (reader == null)
			 {
			   throw new System.ArgumentNullException("reader");
			 }

			if (partition == null)
			 {
			  throw new System.ArgumentNullException("partition");
			 }
		
			ModelElement instance = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
			string localName = reader.LocalName;
					
			// Construct hash table relating derived class tag names to serializers 
			// where necessary.
			if(derivedClasses == null)
			{
				ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
			}
			DomainClassInfo info = null;
			if(derivedClasses.TryGetValue(localName, out info) && info != null)
			{
				NamedElementSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as NamedElementSerializer; 
				instance = serializer.CreateInstance(serializationContext, reader, partition);
			}
			}
			return instance;
		}

		/// <summary>
		/// Create an instance of and read the element the reader is currently positioned at.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="reader">XmlReader to read element from.</param>
		/// <param name="partition">Partition to put created instance in if created.</param>
		/// <returns>ModelElement instance of the type read or null</returns>
		/// <exception cref="System.NotSupportedException">Always thrown. Call TryCreateInstance instead.</exception>
		protected override ModelElement CreateInstance(
			SerializationContext serializationContext, 
			XmlReader reader, 
			Partition partition)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct the derived classes hash table (i.e. map from xml tag name to
		/// the correct serializer.  Because only requests at the level of the direct derived
		/// classes are handled here, the information is cached.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(
			SerializationContext serializationContext, 
			DomainDataDirectory domainDataDirectory)
		{
			// Create mapping table of tag names to serializers allowed for derived classes
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(NamedElement.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if(derivedClasses != null)
			{
				foreach(DomainClassInfo derivedClassInfo in derivedClasses)
				{
					Type derivedClass = derivedClassInfo.ImplementationClass;
					if(derivedClass.IsAbstract == false) 
					{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if(derivedSerializer != null)
					{ 
						string tagName = derivedSerializer.XmlTagName;
						if(!string.IsNullOrEmpty(tagName))
						{
						this.derivedClasses.Add(tagName, derivedClassInfo);
						}
					}
					}
				}
			}
		}
		#endregion
		#region public Moniker Read Methods

		/// <summary>
		/// Check to see if the element the reader is currently positioned at may be
		/// handled by this serializer (i.e. check the element's tag name).
		/// If so, create an instance of and read the element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="reader">XmlReader to read element from.</param>
		/// <param name="sourceRolePlayer">ModelElement source role player.</param>
		/// <param name="relDomainClassId">Relationship domain class id.</param>
		/// <param name="partition">Partition to put created instance in if created.</param>
		/// <returns>ModelElement instance of the type read or null</returns>
		/// <exception cref="ArgumentNullException">serializationContext, reader, sourceRolePlayer, or partition parameters are null</exception>
		public override Moniker TryCreateMonikerInstance(
			SerializationContext serializationContext, 
			XmlReader reader, 
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{   
			if (serializationContext == null)
			 {
			   throw new System.ArgumentNullException("serializationContext");
			 }

			if (reader == null)
			 {
			   throw new System.ArgumentNullException("reader");
			 }

			if (sourceRolePlayer == null)
			 {
			   throw new System.ArgumentNullException("sourceRolePlayer");
			 }

			if (partition == null)
			 {
			  throw new System.ArgumentNullException("partition");
			 }
		
			Moniker instance = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
			string localName = reader.LocalName;
					
			// Construct hash table relating derived class tag name with corresponding serializer
			// where necessary.
			if(this.derivedClassMonikers == null)
			{
				ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
			}
			DomainClassInfo info = null;
			if(derivedClassMonikers.TryGetValue(localName, out info) && info != null)
			{
				NamedElementSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as NamedElementSerializer; 
				instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
			}
			}
			return instance;
		}

		/// <summary>
		/// Create an instance of and read the element the reader is currently positioned at.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="reader">XmlReader to read element from.</param>
		/// <param name="sourceRolePlayer">ModelElement source role player.</param>
		/// <param name="relDomainClassId">Relationship domain class id.</param>
		/// <param name="partition">Partition to put created instance in if created.</param>
		/// <returns>ModelElement instance of the type read or null</returns>
		protected override Moniker CreateMonikerInstance(
			SerializationContext serializationContext, 
			XmlReader reader, 
			ModelElement sourceRolePlayer,
			Guid relDomainClassId,
			Partition partition)
		{
			// Read the attribute used to construct local moniker
			String monikerAttribute = dratenixSerializationHelper.Instance.ReadAttribute(
				serializationContext, 
				sourceRolePlayer, 
				reader, 
				this.MonikerAttributeName);
			if(string.IsNullOrEmpty(monikerAttribute))
			{
				dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			// Monikerize the reference
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, NamedElement.DomainClassId, monikerAttribute, partition.Store);
			
			// Set location of moniker element
			moniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfoProvider = reader as IXmlLineInfo;
			if (lineInfoProvider != null)
			{
				moniker.Line = lineInfoProvider.LineNumber;
				moniker.Column = lineInfoProvider.LinePosition;
			}

			return moniker;
		}

		/// <summary>
		/// Construct the derived class monikers hash table (i.e. map from 
		/// xml tag name to the correct moniker serializer.
		///  Because only requests at the level of the direct derived
		///  classes are handled here, the information is cached.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(
			SerializationContext serializationContext, 
			DomainDataDirectory domainDataDirectory)
		{
			// Create mapping table of tag names to serializers allowed for derived classes
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(NamedElement.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if(derivedClasses != null)
			{
				foreach(DomainClassInfo derivedClassInfo in derivedClasses)
				{
				DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
				if(derivedSerializer != null)
				{ 
					string tagName = derivedSerializer.MonikerTagName;
					if(!string.IsNullOrEmpty(tagName))
					{
					this.derivedClassMonikers.Add(tagName, derivedClassInfo);
					}
				}
				}
			}
		}
		#endregion
		#region public Write Methods 

		/// <summary>
		/// Write the specified element and all of its subelements using the specified writer.
		///  Implementations should 
		///  write the element start tag and its attributes followed by any sub-elements.  Callers
		///  are expected to insure a correct xml document and that this element is a valid child of
		///  any previously written elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="element">ModelElement element to write.</param>
		/// <param name="writer">XmlWriter to write element to.</param>
		/// <param name="rootElementSettings">Determine the actual root element write settings if
		///  this call will be writing out a root element.  Null if this will not be a root element.</param>
		/// <exception cref="ArgumentNullException">serializationContext, element, or writer parameters are null</exception>
		/// <exception cref="System.NotSupportedException">Always thrown.  Call WriteNextElement instead.</exception>
		public override void Write(SerializationContext serializationContext, 
			ModelElement element, 
			XmlWriter writer,
			RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Write the specified element's properties as attributes using the specified writer.
		///  Implementations should only write attributes.  Callers
		///  are expected to insure a correct xml document and that this attribute will
		///  be inserted properly relative to any previous calls.
		/// </summary>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="element">ModelElement element to write.</param>
		/// <param name="writer">XmlWriter to write element to.</param>
		/// <exception cref="ArgumentNullException">serializationContext, element, or writer parameters are null</exception>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			dratenix.Dsl.NamedElement instance = element as dratenix.Dsl.NamedElement;
			if (!serializationContext.Result.Failed)
			{
							String propertyValue = instance.Name;
		
			if(!serializationContext.Result.Failed)
			{
			dratenixSerializationHelper.Instance.WriteAttributeString(
				serializationContext, 
				element, 
				writer, 
				"Name", 
				propertyValue);
			}
			}
			if (!serializationContext.Result.Failed)
			{
							String propertyValue = instance.Description;
		
			if(!serializationContext.Result.Failed && !string.IsNullOrEmpty(propertyValue))
			{
			dratenixSerializationHelper.Instance.WriteAttributeString(
				serializationContext, 
				element, 
				writer, 
				"description", 
				propertyValue);
			}
			}
		}
		/// <summary>
		/// Calculates the qualified name by which the specified <paramref name="element"/> can be addressed
		/// on the serialized record that contains it.
		/// </summary>
		/// <param name="directory">The directory that contains serializers for all relevant domain
		/// classes.</param>
		/// <param name="element">The element to calculate a moniker qualifier for.</param>
		/// <returns>A string containing the qualified name of the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
			   throw new System.ArgumentNullException("directory");
			}

			if (element == null)
			{
			   throw new System.ArgumentNullException("element");
			}
			NamedElement instance = element as NamedElement;

			string selfMoniker = instance.Name;
			// Evaluate the parent moniker value.
			string parentMonikerValue = null;
			ModelElement parentInstance = DomainClassInfo.FindEmbeddingElement(instance);

			if (parentInstance != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentInstance.GetDomainClass().Id);
				parentMonikerValue = parentSerializer.CalculateQualifiedName(directory, parentInstance);
			}

			// Make sure that if we resulted in an empty paret moniker evaluation we
			// don't fully qualify the element arbitrarily.
			if (string.IsNullOrEmpty(parentMonikerValue))
			{
				// Non qualified instance, and no parent moniker so we don't qualify it
				return String.Format(CultureInfo.CurrentCulture, "/{0}", selfMoniker);
			}

			if (SimpleMonikerResolver.IsFullyQualified(parentMonikerValue))
			{
				// Fully qualified parent, just append on this instance's self moniker
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentMonikerValue, selfMoniker);
			}
			return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentMonikerValue, selfMoniker);
		}
		/// <summary>
		/// Returns the name of the attribute that provides the moniker value for the specified
		/// element, if the element is serialized with a monikerized value.
		/// </summary>
		/// <param name="directory">The directory that contains serializers for all relevant domain
		/// classes.</param>
		/// <param name="element">The element to retrieve a moniker name for.</param>
		/// <returns>A string containing the valid moniker qualifier for the element,
		/// or <see cref="String.Empty"/> if the element should be resolved by name,
		///  or <see langword="null"/> if the element's qualified name should be serialized as content.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (directory == null)
			{
			   throw new System.ArgumentNullException("directory");
			}

			if (element == null)
			{
			   throw new System.ArgumentNullException("element");
			}
			NamedElement instance = element as NamedElement;

			ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			return String.Empty;
		}
		/// <summary>
		/// Write the specified element and all of its subelements as a moniker using the specified writer.
		///  Implementations should 
		///  write the element start tag and its attributes followed by any sub-elements.  Callers
		///  are expected to insure a correct xml document and that this element is a valid child of
		///  any previously written elements.
		/// </summary>
		/// <param name="element">ModelElement element to write.</param>
		/// <param name="writer">XmlWriter to write element to.</param>
		/// <param name="serializationContext">SerializationContext serialization context</param>
		/// <param name="sourceRolePlayer">ModelElement source role player.</param>
		/// <param name="relSerializer">DomainRelationshipXmlSerializer to use to serialize monikers, if necessary.</param>
		public override void WriteMoniker(SerializationContext serializationContext, 
			ModelElement element, 
			XmlWriter writer,
			ModelElement sourceRolePlayer,
			DomainRelationshipXmlSerializer relSerializer)
		{
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "NamedElement");
		}
		#endregion

	}
}
