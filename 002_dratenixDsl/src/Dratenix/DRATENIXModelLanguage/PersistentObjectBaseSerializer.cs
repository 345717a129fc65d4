using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using dratenix.Dsl;

namespace dratenix.Dsl
{ 
    /// <summary>
    /// Serializer for the polymorphic base PersistentObjectBase. It claims no XML tag of its own.
    /// It maps an element's tag or moniker tag to a descendant domain class and hands creation to
    /// that class's serializer. It reads and writes the shared Properties, Methods and
    /// ContainedTargets sections.
    /// </summary>
    public class PersistentObjectBaseSerializer : NamedElementSerializer
    {
        /// <summary>
        /// A dictionary that maps XML tag names (the local names of the XML elements that store instances of domain classes through custom serialization) to Type objects that represent the domain classes.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;

        /// <summary>
        /// A dictionary that maps XML tag names (the local names of the XML elements that store monikers of instances of domain classes through custom serialization) to Type objects that represent the domain classes.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Reset the xml serializer cache of the generated 
        /// serializers.
        /// </summary>
        public override void Reset()
        {
            // Both lookup tables are dropped so they are rebuilt lazily from the current directory
            // on the next TryCreateInstance or TryCreateMonikerInstance call.
            base.Reset();
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
	
        /// <summary>
        /// Return the XML tag name for a polymorphic type.
        /// </summary>
        public override string XmlTagName
        {
        // An empty tag is filtered out by the IsNullOrEmpty checks when the lookup tables are
        // built, so no element maps to this class itself.
        [System.Diagnostics.DebuggerStepThrough]
        get { return String.Empty; }
        }
        /// <summary>
        /// Return the XML tag name for monikers of polymorphic type instances.
        /// </summary>
        public override string MonikerTagName
        {
        [System.Diagnostics.DebuggerStepThrough]
        get { return String.Empty; }
        }
        /// <summary>
        /// Return the XML attribute name for attribute holding monikers of polymorphic type instances.
        /// </summary>
        public override string MonikerAttributeName
        {
        // CreateMonikerInstance reads the attribute named here. The value is taken through the
        // virtual property, so a derived serializer's override supplies the actual name.
        [System.Diagnostics.DebuggerStepThrough]
        get { return String.Empty; }
        }

        /// <summary>
        /// Read the contents of an element from the element node. Gives
        /// the runtime serializer an opportunity to avoid the creation
        /// of schema classes during a deserialize.
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="element">New element from factory</param>
        /// <param name="reader">Reader positioned at the beginning of the element tag</param>
        /// <remarks>Shortcut some of the wrapper and reader overhead
        /// by taking advantage of the the linear
        /// serialization pattern. Use the custom serializer object ReadXXX
        /// interfaces to read the appropriate data. Disabled.</remarks>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Instances are always read by the serializer of their concrete derived class, which
            // TryCreateInstance selects.
            throw new System.NotSupportedException();
        }

	     

        /// <summary>
        /// Read the children of an element. The reader should be
        /// positioned on the parent element start when this method
        /// is called, and at the parent element close when it is
        /// complete. Hands off element reading to the managed classes.
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="element">New element from factory</param>
        /// <param name="reader">Reader positioned at the parent element tag</param>
        /// <remarks>When reading linear relationships (relationships without custom serialization, the
        /// relationship serializers ReadXXX methods depend on the read pointer to be advanced.
        /// All inteleased serializers leave the reader positioned at the last element in their hierarchy,
        /// so the current implementation meets this restriction. Managed implementations can be
        /// changed as long as the primary model element is read completely before any linear
        /// serializations are invoked.</remarks>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // The base class reads its children first, so the reader arrives at the first child
            // section that belongs to PersistentObjectBase.
            base.ReadElements(serializationContext, element, reader);PersistentObjectBase myElement = element as PersistentObjectBase;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                ReadChildElements(serializationContext, myElement, reader);
            }
        }

        /// <summary>
        /// Process all child nodes for this element, using custom serialization when necessary
        /// </summary>
        private static void ReadChildElements(SerializationContext serializationContext, PersistentObjectBase element, XmlReader reader)
        {
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                switch (reader.LocalName) {
                case "Properties":
                    // An empty role tag such as <Properties/> has no close tag. Moving to a first
                    // child would step outside the section, so the tag is skipped whole.
                    if (reader.IsEmptyElement) {
                        SerializationUtilities.Skip (reader); // Move past empty role tag
                        break;
                    }
                    SerializationUtilities.SkipToFirstChild (reader); // Move into the role tag
                    ReadPersistentObjectBaseHasPropertiesInstances (serializationContext, element, reader);
                    SerializationUtilities.Skip (reader); // Past role close
                    break;
                case "Methods":
                    if (reader.IsEmptyElement) {
                        SerializationUtilities.Skip (reader); // Move past empty role tag
                        break;
                    }
                    SerializationUtilities.SkipToFirstChild (reader); // Move into the role tag
                    ReadPersistentObjectBaseHasMethodsInstances (serializationContext, element, reader);
                    SerializationUtilities.Skip (reader); // Past role close
                    break;
                case "ContainedTargets":
                    if (reader.IsEmptyElement) {
                        SerializationUtilities.Skip (reader); // Move past empty role tag
                        break;
                    }
                    SerializationUtilities.SkipToFirstChild (reader); // Move into the role tag
                    ReadContainmentInstances (serializationContext, element, reader);
                    SerializationUtilities.Skip (reader); // Past role close
                    break;
                // The first tag not handled here ends the loop with the reader still on it, so a
                // derived serializer or the caller can consume it. Sections may come in any order,
                // and a repeated section is read again.
                default:
                    return;
                }
            }
        }	/// <summary>
 /// Attempt to create a persistentObjectBaseHasProperties using the TryCreateInstance method of the 
 /// ClassSerializer if it exists, otherwise use the default
 /// domain role serialization approach to pre-process the
 /// relationship.
 /// </summary>
 private static void ReadPersistentObjectBaseHasPropertiesInstances(SerializationContext serializationContext, PersistentObjectBase element, XmlReader reader)
 {
     // Each child is tried first as a bare Property element (short form), then as a
     // PersistentObjectBaseHasProperties link element (long form).
     while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
     {
         // Check for a class of the expected type in the section
         DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(Property.DomainClassId);
         Property elementToDeserialize = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Property;
         
         if (elementToDeserialize != null)
         {   // Deserialize long-form element
             // The Property is added to the collection before its own Read runs, so it is already
             // embedded in this element while its children are read.
             element.Properties.Add(elementToDeserialize);
             DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(elementToDeserialize.GetDomainClass().Id);
             nestedSerializer.Read(serializationContext, elementToDeserialize, reader);
         }
         else
         {   // uses a custom serializer return a PersistentObjectBaseHasProperties instance
             // Attempt to create an instance no matter what the tag name is (may or may not be the correct element name)
             Type linkTypeForMessage = typeof(PersistentObjectBaseHasProperties);
             DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(PersistentObjectBaseHasProperties.DomainClassId) as DomainRelationshipXmlSerializer;
             PersistentObjectBaseHasProperties elementLink = 				relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as PersistentObjectBaseHasProperties;
             
             if (elementLink != null)
             {
                 // If we couldn't create a specific relationship, emit a warning about
                 //   it and then load the generic relationship.	
                 if (elementLink.GetType() == linkTypeForMessage)
                 {
                     dratenixSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PersistentObjectBaseHasProperties));
                 }
                 // Hook up the target relationship in the element
                 DomainRoleInfo.SetRolePlayer(elementLink, PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId, element);
                 // Deserialize the embedded element using the appropriate class serializer
                 DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(elementLink.GetDomainClass().Id);
                 nestedSerializer.Read(serializationContext, elementLink, reader);
             }
             else
             {   // Path externally extended by another extension, step over the section
                 // Skipping the unrecognized child is what moves the reader forward. Without it
                 // the loop would test the same element again and never end.
                 SerializationUtilities.Skip(reader); // Step over unrecognized belated relationship
             }
         }
     }
 }	/// <summary>
 /// Attempt to create a persistentObjectBaseHasMethods using the TryCreateInstance method of the 
 /// ClassSerializer if it exists, otherwise use the default
 /// domain role serialization approach to pre-process the
 /// relationship.
 /// </summary>
 private static void ReadPersistentObjectBaseHasMethodsInstances(SerializationContext serializationContext, PersistentObjectBase element, XmlReader reader)
 {
     // Each child is tried first as a bare Method element (short form), then as a
     // PersistentObjectBaseHasMethods link element (long form).
     while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
     {
         // Check for a class of the expected type in the section
         DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(Method.DomainClassId);
         Method elementToDeserialize = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Method;
         
         if (elementToDeserialize != null)
         {   // Deserialize long-form element
             // The Method is added before its own Read runs, so it is already embedded in this
             // element while its children are read.
             element.Methods.Add(elementToDeserialize);
             DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(elementToDeserialize.GetDomainClass().Id);
             nestedSerializer.Read(serializationContext, elementToDeserialize, reader);
         }
         else
         {   // uses a custom serializer return a PersistentObjectBaseHasMethods instance
             // Attempt to create an instance no matter what the tag name is (may or may not be the correct element name)
             Type linkTypeForMessage = typeof(PersistentObjectBaseHasMethods);
             DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(PersistentObjectBaseHasMethods.DomainClassId) as DomainRelationshipXmlSerializer;
             PersistentObjectBaseHasMethods elementLink = 				relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as PersistentObjectBaseHasMethods;
             
             if (elementLink != null)
             {
                 // If we couldn't create a specific relationship, emit a warning about
                 //   it and then load the generic relationship.	
                 if (elementLink.GetType() == linkTypeForMessage)
                 {
                     dratenixSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PersistentObjectBaseHasMethods));
                 }
                 // Hook up the target relationship in the element
                 DomainRoleInfo.SetRolePlayer(elementLink, PersistentObjectBaseHasMethods.PersistentObjectBaseDomainRoleId, element);
                 // Deserialize the embedded element using the appropriate class serializer
                 DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(elementLink.GetDomainClass().Id);
                 nestedSerializer.Read(serializationContext, elementLink, reader);
             }
             else
             {   // Path externally extended by another extension, step over the section
                 // Skipping the unrecognized child is what moves the reader forward. Without it
                 // the loop would test the same element again and never end.
                 SerializationUtilities.Skip(reader); // Step over unrecognized belated relationship
             }
         }
     }
 }	/// <summary>
 /// Attempt to create a containment using the TryCreateInstance method of the 
 /// ClassSerializer if it exists, otherwise use the default
 /// domain role serialization approach to pre-process the
 /// relationship.
 /// </summary>
 private static void ReadContainmentInstances(SerializationContext serializationContext, PersistentObjectBase element, XmlReader reader)
 {
     // Each child is tried first as a Containment link element (long form), then as a moniker to
     // the target; the moniker form raises a warning.
     while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
     {
         // Check for a class of the expected type in the section
         DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(Containment.DomainClassId);
         Containment elementLink = classSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Containment;
         
         if (elementLink != null)
         {   // Deserialize long-form relationship
             // The source role is set before the nested Read so the link already has this element
             // as its source while the rest of it is read.
             DomainRoleInfo.SetRolePlayer(elementLink, Containment.SourceDomainRoleId, element);
             DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(elementLink.GetDomainClass().Id);
             nestedSerializer.Read(serializationContext, elementLink, reader);
         }
                         else {// Attempt to get moniker w/in custom serializer
             // Check for a class of the expected type in the section
			 DomainClassXmlSerializer classMonikerSerializer = serializationContext.Directory.GetSerializer(PersistentObject.DomainClassId);
             Moniker linkMoniker = classMonikerSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Containment.DomainClassId, element.Partition); 
             	
             if (linkMoniker != null)
             {   // Create an instance with the appropriate domain roles
                 // Output a warning saying the long form relationship was expected
                 dratenixSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Containment));
                 // The link is created with a moniker rather than an element as its target. The
                 // link itself is not kept here, because creating it in the partition is enough.
                 new Containment(element.Partition, 
                 	new RoleAssignment(Containment.SourceDomainRoleId, element), 
                	new RoleAssignment(Containment.TargetDomainRoleId, linkMoniker)
                 );
                 // The moniker path only reads an attribute and leaves the reader on the element,
                 // so the element is skipped here to reach the next sibling.
                 SerializationUtilities.Skip(reader); // Step over unrecognized moniker form relationship
             }
             else
             {   // Path externally extended by another extension, step over the section
                 // Skipping the unrecognized child is what moves the reader forward. Without it
                 // the loop would test the same element again and never end.
                 SerializationUtilities.Skip(reader); // Step over unrecognized belated relationship
             }
         }
     }
 }/// <summary>
        /// Attempt to create an instance of the domain class serialized as the child of the node represented by the reader
        /// </summary>
        /// <param name="serializationContext">Serialization context. Used for error reporting.</param>
        /// <param name="reader">XmlReader representing the container that holds instances of the domain class as children. </param>
        /// <param name="partition">Partition to use to generate model elements of appropriate types</param>
        /// <returns>Model element if the reader contains an instance of the domain class. Null otherwise.</returns>
        /// <remarks>If the child element represents a <see cref="PersistentObjectBase"/> type, <see cref="PersistentObjectBaseSerializer.TryCreateInstance"/> will return an instance of that type.
        ///<para/>If the child element represents a subtype of <see cref="PersistentObjectBase"/>, <see cref="PersistentObjectBaseSerializer.TryCreateInstance"/> will recursively execute the 
        /// TryCreateInstance for that subtype.
        ///<para/> If the child does not represent a <see cref="PersistentObjectBase"/> or a subtype, <see cref="PersistentObjectBaseSerializer.TryCreateInstance"/> returns null.
        /// </remarks>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
            if (serializationContext == null) {throw new ArgumentNullException("serializationContext"); }
            if (reader == null) {throw new ArgumentNullException("reader"); }
            if (partition == null) {throw new ArgumentNullException("partition");}

            ModelElement newElement = null;
               // When the context has failed or the reader is not on an element start, null is
               // returned and the reader is not moved. Callers use null to fall through to the
               // next form.
               if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                 string newClassTag = reader.LocalName;
 
                 ///If our dictionaries are null, it is their first time being used, so initialize them. For most cases,
                 ///this will not be the case
                 if (this.derivedClasses == null) { this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory); }
 
                 DomainClassInfo newClass = null;
                 //If we found a generator type from the XML tag name, use the generator method to return an element of that type
                 if (this.derivedClasses.TryGetValue(newClassTag, out newClass) && newClass != null)
                 {
                     // The table holds only non-abstract descendants, and their serializers are
                     // expected to derive from this class. This call then reaches their
                     // CreateInstance instead of the throwing one below.
                     PersistentObjectBaseSerializer generator = serializationContext.Directory.GetSerializer(newClass.Id) as PersistentObjectBaseSerializer;
                     newElement = generator.CreateInstance(serializationContext, reader, partition);    
                 }
             }
            return newElement;
        }

		/// <summary>
		/// Reading this class instance directly is prohibited.
		/// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
			// Creation always goes through TryCreateInstance, which calls CreateInstance on the
			// derived class's serializer instead.
			throw new NotSupportedException();
        }


        /// <summary>
        /// Fill the dictionary for this serializer, using the given serialization context and domain data directory. Each possible child type is checked to see what XML tag name it uses, and for each that have an XML tag name, it is added to the dictionary.
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // The CurrentCulture comparer matches tags case-sensitively, so "Table" and "table"
            // are separate keys.
            this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
            DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(PersistentObjectBase.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedClasses = parentClass.AllDescendants;
            if (derivedClasses != null)
            {
               //For each possible child type, check to see what the XML tag name is (the local name of the XML element that makes ups that type through custom serialization), and add that tag name and the type to the dictionary if the XML tag name is non-empty.
                Type currentClass;
                DomainClassXmlSerializer currentClassSerializer;
                string newTag;
                foreach (DomainClassInfo currentDomainClass in derivedClasses)
                {
                    currentClass = currentDomainClass.ImplementationClass;
                    // Abstract descendants cannot be instantiated, so their tags are never entered
                    // for instance creation.
                    if (!currentClass.IsAbstract)
                    {
                        currentClassSerializer = serializationContext.Directory.GetSerializer(currentDomainClass.Id);
                        if (currentClassSerializer != null)
                        {
                            newTag = currentClassSerializer.XmlTagName;
                            if (!string.IsNullOrEmpty(newTag))
                            {
                                // Dictionary.Add throws ArgumentException on a duplicate key. Two
                                // concrete descendants sharing one XmlTagName make building the
                                // table fail.
                                this.derivedClasses.Add(newTag, currentDomainClass);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Attempt to create a class instance from the child of the given XmlReader that represents a object model relationship. 
        /// </summary>
        /// <param name="serializationContext">The serialization context. Used only for error reporting.</param>
        /// <param name="reader">The XmlReader, whose child should be a reference to a class, remembered using a moniker, whose attribute should contain a relationship with another class in the object model.</param>
        /// <param name="sourceRolePlayer">The source role player of the relationship. This is the element that owns the XML section that starts with 'reader.LocalName' attribute. </param>
        /// <param name="relDomainClassId">The Id of the domain class of the relationship. This must have been translated and not the GUID value stored in the schema file.</param>
        /// <param name="partition">The partition to use to generate the relationship element.</param>
        /// <returns>Returns null if the Xml section starting with 'reader.LocalName' cannot be deserialized. (e.g. the serializer cannot handle serializing the type).</returns>
        /// <returns>If the child of reader is a moniker to an object or a subtype of <see cref="PersistentObjectBase"/>, the method resolves the moniker and returns
        /// a model instance of the appropriate type.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            if (serializationContext == null) { throw new ArgumentNullException("serializationContext"); }
            if (reader == null) { throw new ArgumentNullException("reader"); }
            if (sourceRolePlayer == null) { throw new ArgumentNullException("sourceRolePlayer"); }
            if (partition == null) { throw new ArgumentNullException("partition"); }

            Moniker linkMoniker = null;
            //if the operation has not failed, reader has not finished reading and the node type is an element
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                 string linkMonikerTag = reader.LocalName;
 
                 if(this.derivedClassMonikers == null)
                 {
                     /// Fills this.derivedClassMonikers with the names of XmlTagNames and their associated generating types
                     this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                 }
 
                 DomainClassInfo linkMonikerClass = null;
                 if (this.derivedClassMonikers.TryGetValue(linkMonikerTag, out linkMonikerClass) && linkMonikerClass != null)
                 {
                     PersistentObjectBaseSerializer generator = serializationContext.Directory.GetSerializer(linkMonikerClass.Id) as PersistentObjectBaseSerializer;
                    // This method calls the generating type's CreateMonikerInstance method. If the generating type is not a 
                    // subtype of PersistentObjectBase, this function does not work.
                    linkMoniker = generator.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);                    

                 }
             }
            return linkMoniker;
        }

        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            String monikerString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // A missing or empty attribute is reported, and null is returned. The caller then
            // skips the element.
            if (String.IsNullOrEmpty(monikerString))
            {
                dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            // relDomainClassId must identify a relationship whose serializer is a
            // DomainRelationshipXmlSerializer, because that serializer turns the attribute text
            // into a moniker.
            DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
            Moniker newMoniker = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, PersistentObjectBase.DomainClassId, monikerString, partition.Store);
            // Location, line and column are stored on the moniker so a later failure to resolve it
            // can point into the file.
            newMoniker.Location = serializationContext.Location;
            IXmlLineInfo lineInfo = reader as IXmlLineInfo;
            if (lineInfo != null)
            {
                newMoniker.Line = lineInfo.LineNumber;
                newMoniker.Column = lineInfo.LinePosition;
            }
            return newMoniker;		
        }

        /// <summary>
        /// Fill the dictionary for this serializer, using the given serialization context and domain data directory. Each possible child type is checked to see what XML tag name its moniker uses, and for each that have an XML tag name that is not empty, it is added to the dictionary.
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(System.StringComparer.CurrentCulture);
            DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(PersistentObjectBase.DomainClassId);
            ReadOnlyCollection<DomainClassInfo> derivedClasses = parentClass.AllDescendants;
            if (derivedClasses != null)
            {
                // For each possible child moniker type, check the moniker XML tag name. (the local name of the XML element that makes up the monikers to that class through custom serialization) and add that tag name and the domain class to the table
                DomainClassXmlSerializer currentClassSerializer; 
                string newTag;
                foreach (DomainClassInfo currentDomainClass in derivedClasses)
                {
  					// Unlike the instance table, abstract descendants are not excluded here,
  					// because a moniker names an existing element rather than creating one.
  					currentClassSerializer = serializationContext.Directory.GetSerializer(currentDomainClass.Id);
                        if (currentClassSerializer != null)
                        {
                            newTag = currentClassSerializer.MonikerTagName;
                            if (!string.IsNullOrEmpty(newTag))
                            {
                                // Dictionary.Add throws on a duplicate key, so two descendants
                                // sharing one MonikerTagName make building the table fail.
                                this.derivedClassMonikers.Add(newTag, currentDomainClass);
                            }
                        }
                }
            }
        }


		/// <summary>
		/// Writing monikers of the base class of a polymorphic element (that uses
		/// custom serialization) is not supported by default. The actual class being
		/// referenced must exist when its parent is serialized.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.
		/// (Required. Cannot be null.)
		/// </param>
		/// <param name="element">Element for which to write moniker.
		/// (Required. Cannot be null.)
		/// </param>
		/// <param name="writer">Writer to use for serialization.
		/// (Required. Cannot be null.)
		/// </param>
		/// <param name="sourceRolePlayer">Source role player for relationship containing this element.
		/// (Required. Cannot be null.)
		/// </param>
		/// <param name="relSerializer">Serializer for relationship containing this element .
		/// (Required. Cannot be null.)
		/// </param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written. A message is only recorded on the context, so the output
			// contains no moniker for this element.
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement( serializationContext, "PersistentObjectBase");
		}

		/// <summary>
		/// Writing an instance of this class directly is not supported;
		/// the serializer of the actual derived class writes it.
		/// </summary>
		/// <param name="serializationContext">The serialization context.
		/// See <see cref="SerializationContext"/> for queryable properties.</param>
		/// <param name="element">The element to write.</param>
		/// <param name="writer">The XML writer to use during writing.</param>
		/// <param name="rootElementSettings">Optional serialized root element settings. May be null</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Instances are always written by the serializer of their concrete derived class.
			throw new NotSupportedException();
		}
		

		/// <summary>
		/// Override to write the children of this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to consider.</param>
		/// <param name="writer">Writer.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			PersistentObjectBase myElement = element as PersistentObjectBase;
			// Child sections are written only if the base write did not fail.
			if (!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, myElement, writer);
			}
		}

		/// <summary>
		/// Write the role children of the current element if any of the relationships uses
		/// custom serialization, otherwise use custom serialization.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, PersistentObjectBase element, XmlWriter writer)
		{
			ReadOnlyCollection<PersistentObjectBaseHasProperties> linksToProperties = PersistentObjectBaseHasProperties.GetLinksToProperties(element);
			// A section is written only when it has at least one link, so an empty relationship
			// leaves no tag at all.
			if (!serializationContext.Result.Failed && linksToProperties.Count > 0)
			{
				writer.WriteStartElement("Properties");
				Type linkTypeForMessage = typeof(PersistentObjectBaseHasProperties);
				foreach (PersistentObjectBaseHasProperties linkToProperties in linksToProperties)
				{
					// A failure inside one nested write stops the remaining links, but the
					// section's end tag is still written.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Links of a derived relationship type are written in long form by their own
					// relationship serializer. Links of exactly PersistentObjectBaseHasProperties
					// are written in short form as the bare Property element. The reader expects
					// this split: it tries the Property element first and the link second.
					if (linkToProperties.GetType() != linkTypeForMessage)
					{
						#region belated extension
						DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(linkToProperties.GetDomainClass().Id);
						relSerializer.Write(serializationContext, linkToProperties, writer);
						#endregion
					}
					else 
					#region recognized relationship extension
					{
						Property relatedProperty = linkToProperties.Property;
						DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(relatedProperty.GetDomainClass().Id);
						nestedSerializer.Write(serializationContext, relatedProperty as ModelElement, writer);
					}
					#endregion
				}
				writer.WriteEndElement();
			}
		     
 
 	ReadOnlyCollection<PersistentObjectBaseHasMethods> linksToMethods = PersistentObjectBaseHasMethods.GetLinksToMethods(element);
 	if (!serializationContext.Result.Failed && linksToMethods.Count > 0)
 	{
 		writer.WriteStartElement("Methods");
 		Type linkTypeForMessage = typeof(PersistentObjectBaseHasMethods);
 		foreach (PersistentObjectBaseHasMethods linkToMethods in linksToMethods)
 		{
 			if (serializationContext.Result.Failed)
 			{
 				break;
 			}
 			// Links of a derived relationship type are written in long form by their own
 			// serializer. Links of exactly PersistentObjectBaseHasMethods are written as the bare
 			// Method element, which is the form the reader tries first.
 			if (linkToMethods.GetType() != linkTypeForMessage)
 			{
 				#region belated extension
 				DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(linkToMethods.GetDomainClass().Id);
 				relSerializer.Write(serializationContext, linkToMethods, writer);
 				#endregion
 			}
 			else 
 			#region recognized relationship extension
 			{
 				Method relatedMethod = linkToMethods.Method;
 				DomainClassXmlSerializer nestedSerializer = serializationContext.Directory.GetSerializer(relatedMethod.GetDomainClass().Id);
 				nestedSerializer.Write(serializationContext, relatedMethod as ModelElement, writer);
 			}
 			#endregion
 		}
 		writer.WriteEndElement();
 	}	

 	ReadOnlyCollection<Containment> linksToContainedTargets = Containment.GetLinksToContainedTargets(element);
 	if (!serializationContext.Result.Failed && linksToContainedTargets.Count > 0)
 	{
 		// Containment links are always written through the relationship serializer. This matches
 		// the reader, which treats the link element as the normal form and the moniker form as the
 		// exception.
 		writer.WriteStartElement("ContainedTargets");
 		foreach (Containment linkToContainedTargets in linksToContainedTargets)
 		{
 			if (serializationContext.Result.Failed)
 			{
 				break;
 			}
 			#region belated extension
 			{
 				DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(linkToContainedTargets.GetDomainClass().Id);
 				relSerializer.Write(serializationContext, linkToContainedTargets, writer);
 			}
 			#endregion
 		}
 		writer.WriteEndElement();
 	}
		}


		/// <summary>
		/// Calculate a building a qualified name for an element made up of the qualified name of
		/// the containing element and adding a uniqueifier using the
		/// the name of the passed in element (actually the same as the local name in this case).
		/// </summary>
		/// <param name="directory">Xml directory for getting serializers</param>
		/// <param name="element">Element to consider.</param>
		/// <returns>A reference chain from the root element of this file</returns>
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

			PersistentObjectBase curElement = element as PersistentObjectBase;
			// A null Name is formatted as empty text, so a root element without a name yields "/".
			string baseValue = curElement.Name;
			string containerValue = null;
			
			
			// The name chain climbs through embedding parents, each parent's serializer computing
			// its own qualified name. An element with no embedding parent gets just "/" plus its
			// name.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(curElement);
			if (parent != null)
			{
				DomainClassXmlSerializer relSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				containerValue = relSerializer.CalculateQualifiedName(directory, parent);
			}
			
			// With Name "Orders": no container value gives "/Orders". A container "Model" that is
			// not fully qualified gives "/Model/Orders". A fully qualified container C gives
			// "C/Orders".
			if (string.IsNullOrEmpty(containerValue))
			{
				return string.Format(
						CultureInfo.CurrentCulture,
						"/{0}",
						baseValue);
			}
			if (SimpleMonikerResolver.IsFullyQualified(containerValue))
			{
				return string.Format(
						CultureInfo.CurrentCulture,
						"{0}/{1}",
						containerValue,
						baseValue);
			}
			else
			{
				return string.Format(
						CultureInfo.CurrentCulture,
						"/{0}/{1}",
						containerValue,
						baseValue);
			}
		}

		/// <summary>
		/// Find the moniker qualifier for this element by looking back until
		/// we find someone who knows how to generate a moniker qualifier.
		/// </summary>
		/// <param name="directory">Xml directory for getting serializers</param>
		/// <param name="element">Element to consider</param>
		/// <returns>Q reference chain from the root element of this file</returns>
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
			
			PersistentObjectBase curElement = element as PersistentObjectBase;
			
			// The qualifier is taken from the nearest embedding parent's serializer. An element
			// with no embedding parent has an empty qualifier.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(curElement);
			if (parent != null)
			{
				DomainClassXmlSerializer relSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return relSerializer.GetMonikerQualifier(directory, parent);
			}
			return string.Empty;
		}


    }
}
