/*
 * Reads and writes PersistentObject elements as XML for the dratenix DSL store, and builds the
 * names by which other elements refer to them. Reading goes through Read, then ReadElements, then
 * ReadChildElements, which passes each AssociationTargets or Subclasses wrapper to a loop that
 * creates Association or Generalization links with this object as source or superclass. Writing
 * mirrors that path through Write, WriteElements and WriteChildElements, so the two must stay
 * symmetric. Two lookup tables, from tag names to descendant classes, are built lazily on the
 * first unrecognised tag and cleared by Reset. Reference strings come from CalculateQualifiedName
 * and GetMonikerQualifier, which walk up to the owning PersistentObjectModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
using System.Xml;

namespace dratenix.Dsl
{
	
	#region PersistentObjectSerializer
	/// <summary>
	/// Serializer PersistentObject for domain class PersistentObject.
	/// </summary>
	public class PersistentObjectSerializer : PersistentObjectBaseSerializer
	{
		/// <summary>
		/// Maps the XmlTagName of each non-abstract descendant of PersistentObject to its class
		/// info. It stays null until TryCreateInstance first meets a tag other than this
		/// serializer's own, and it is null again after Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the MonikerTagName of each descendant with a serializer to its class info. Unlike
		/// derivedClasses it also holds abstract descendants. It is built lazily by
		/// TryCreateMonikerInstance.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
    public PersistentObjectSerializer()
      : base()
    {
    }
    
    /// <summary>
    /// Dropping both tables makes the next lookup rebuild them against whatever directory and
    /// domain data the next context supplies.
    /// </summary>
    public override void Reset()
    {
			base.Reset();
			
			derivedClasses = null;
			derivedClassMonikers = null;
    }
    
    #region Overrides of DomainClassXmlSerializer methods
    public override string XmlTagName
    {
      [DebuggerStepThrough]
      get { return "PersistentObject"; }
    }
    
    public override string MonikerTagName
    {
      [DebuggerStepThrough]
      get { return "PersistentObjectMoniker"; }
    }
    
    /// <summary>
    /// The attribute that WriteMoniker writes the reference string into and that
    /// CreateMonikerInstance reads back.
    /// </summary>
    public override string MonikerAttributeName
    {
      [DebuggerStepThrough]
      get { return "Name"; }
    }
    
    /// <summary>
    /// Expects the reader on this element's start tag and leaves it past the element's end, so a
    /// caller can go straight on to the next sibling.
    /// </summary>
    public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
	  #region Options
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

      base.ReadPropertiesFromAttributes(serializationContext, element, reader);

      // A self-closing element, or a failure while reading attributes, skips all child handling.
      // The final Skip still runs and moves past the tag.
      if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
      {
        SerializationUtilities.SkipToFirstChild(reader);

				// Extensions are read first, so they must come before any other child element in
				// the file.
				dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);


        // ReadElements stops at the first tag it does not recognise. That tag is reported,
        // skipped, and the loop resumes. For children AssociationTargets, X, Subclasses: the
        // associations are read, X is reported and skipped, and then Subclasses is read.
        while (!serializationContext.Result.Failed &&
          !reader.EOF &&
          reader.NodeType == XmlNodeType.Element)
        {
          ReadElements(serializationContext, element, reader);
          if (!serializationContext.Result.Failed &&
            !reader.EOF &&
            reader.NodeType == XmlNodeType.Element)
          {
            dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
            SerializationUtilities.Skip(reader);
          }
        }
      }

      // Consumes this element's end tag, or the self-closing tag when there were no children.
      SerializationUtilities.Skip(reader);
    }
    
    /// <summary>
    /// Base-class children are read before this class's own wrappers, so they must come first among
    /// the children.
    /// </summary>
    protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
    {
      base.ReadElements(serializationContext, element, reader);
      PersistentObject persistentObject = element as PersistentObject;

      if (!serializationContext.Result.Failed &&
        !reader.EOF && reader.NodeType == XmlNodeType.Element)
      {
        ReadChildElements(serializationContext, persistentObject, reader);
      }
    }

    /// <summary>
    /// Accepts AssociationTargets and Subclasses wrappers in any order and any number of times. On
    /// any other tag it returns without moving, leaving the reader there for the caller.
    /// </summary>
    private static void ReadChildElements(SerializationContext serializationContext, PersistentObject element, XmlReader reader)
    {
      while (!serializationContext.Result.Failed &&
        !reader.EOF &&
        reader.NodeType == XmlNodeType.Element)
      {
        switch (reader.LocalName)
        {
          case "AssociationTargets":
          case "Subclasses":
            // Both cases share one body, and this culture-sensitive comparison picks the branch.
            if (string.Compare(reader.LocalName, "AssociationTargets", StringComparison.CurrentCulture) == 0)
            {
              if (reader.IsEmptyElement)
              {
                SerializationUtilities.Skip(reader);
              }
              else
              {
                // Enters the wrapper, reads its items until the reader reaches a non-element node
                // such as the wrapper's end tag, then Skip moves past that end tag.
                SerializationUtilities.SkipToFirstChild(reader);
                ReadAssociationInstances(serializationContext, element, reader);
                SerializationUtilities.Skip(reader);
              }
            }
            else // Subclasses
            {
              if (reader.IsEmptyElement)
              {
                SerializationUtilities.Skip(reader);
              }
              else
              {
                SerializationUtilities.SkipToFirstChild(reader);
                ReadGeneralizationInstances(serializationContext, element, reader);
                SerializationUtilities.Skip(reader);
              }
            }
            break;

            default:
            return;
        }
      }
    }


    /// <summary>
    /// Expects each child to be a full-form Association. An element that the Association serializer
    /// does not recognise is retried as a PersistentObject moniker. A moniker still yields a link,
    /// but with a message that the full form was expected. Anything else is skipped without a
    /// message.
    /// </summary>
    private static void ReadAssociationInstances(SerializationContext serializationContext, PersistentObject element, XmlReader reader)
    {
      while (!serializationContext.Result.Failed &&
        !reader.EOF &&
        reader.NodeType == XmlNodeType.Element)
      {
        // The source role is assigned before Read runs. The serializer is then looked up by the
        // instance's actual class, so a descendant relationship type is read by its own
        // serializer.
        DomainClassXmlSerializer directSerializer = serializationContext.Directory.GetSerializer(Association.DomainClassId);
        Association instance = directSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Association;
        if (instance != null)
        {
          //Set up the role
          DomainRoleInfo.SetRolePlayer(instance, Association.SourceDomainRoleId, element);
          //Add the instance to the partition, and generate any ids
          DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
          serializer.Read(serializationContext, instance, reader);
        }
        else
        {
          DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(PersistentObject.DomainClassId);
          Moniker moniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Association.DomainClassId, element.Partition);
          if (moniker != null)
          {
            dratenixSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(Association));
            // The link's target role is given the moniker itself rather than an element.
            new Association(
              element.Partition,
              new RoleAssignment(Association.SourceDomainRoleId, element),
              new RoleAssignment(Association.TargetDomainRoleId, moniker));
            // CreateMonikerInstance reads only attributes, so the moniker element still has to be
            // consumed here.
            SerializationUtilities.Skip(reader);
          }
          else
          {
            SerializationUtilities.Skip(reader);
          }
        }
      }
    }
    
    /// <summary>
    /// Expects the short form first: a PersistentObject moniker naming the subclass, with this
    /// object as superclass. If no moniker can be built from the tag, the element is tried as a
    /// full-form Generalization. Anything else is skipped.
    /// </summary>
    private static void ReadGeneralizationInstances(SerializationContext serializationContext, PersistentObject element, XmlReader reader)
    {
      while (!serializationContext.Result.Failed &&
        !reader.EOF &&
        reader.NodeType == XmlNodeType.Element)
      {
        DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(PersistentObject.DomainClassId);
        Moniker moniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, Generalization.DomainClassId, element.Partition);
        if (moniker != null)
        {
          new Generalization(
            element.Partition,
            new RoleAssignment(Generalization.SuperclassDomainRoleId, element),
            new RoleAssignment(Generalization.SubclassDomainRoleId, moniker));
          SerializationUtilities.Skip(reader);
        }
        else
        {
          // WriteChildElements writes links of exactly this type as monikers. A full-form link of
          // exactly this type is still accepted, but it raises a message. Full-form links of a
          // derived type raise none.
          Type targetType = typeof(Generalization);
          DomainRelationshipXmlSerializer directSerializer = serializationContext.Directory.GetSerializer(Generalization.DomainClassId) as DomainRelationshipXmlSerializer;
          Generalization instance = directSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Generalization;
          if (instance != null)
          {
            if (instance.GetType() == targetType)
            {
              dratenixSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(Generalization));
            }
            
            DomainRoleInfo.SetRolePlayer(instance, Generalization.SuperclassDomainRoleId, element);
            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
            serializer.Read(serializationContext, instance, reader);
          }
          else
          {
            SerializationUtilities.Skip(reader);
          }
        }
      }
    }
    
    /// <summary>
    /// Tries to create an instance from a XmlReader.
    /// </summary>
    /// <param name="serializationContext">Serialization context object passed in from Load.</param>
    /// <param name="reader">An XmlReader positioned at the element name for this instance.</param>
    /// <param name="partition">The Partition within which to create the element.</param>
    /// <returns>An instance, or null if not successful.</returns>
    public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
      #region options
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

      // Stays null if the context has already failed, the reader is not on an element, or the tag
      // matches neither this serializer nor any descendant in the table.
      ModelElement createdInstance = null;
      if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
      {
        string elementName = reader.LocalName;

        // Culture-sensitive comparison, the same as the comparer the lookup table uses, so a tag
        // matches the same way on both paths.
        if (string.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
        {
          // Simple instance creation for this class tag name
          createdInstance = CreateInstance(serializationContext, reader, partition);
        }
        else
        {
          // Check for derived classes, create an instance of the first derived class type that we find with a suitable XmlTagName
          if (derivedClasses == null)
          {
            ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
          }
          
          DomainClassInfo derivedDomainClass = null;
          // A tag such as "Foo" that belongs to a non-abstract descendant's serializer is created
          // by that serializer's CreateInstance. That serializer must derive from
          // PersistentObjectSerializer for the cast to succeed.
          if (derivedClasses.TryGetValue(elementName, out derivedDomainClass) && derivedDomainClass != null)
          {
            PersistentObjectSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as PersistentObjectSerializer;
            createdInstance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
          }
        }
      }

      return createdInstance;
    }
    
    /// <summary>
    /// Create an instance for this serializer.
    /// </summary>
    /// <param name="serializationContext">Serialization Context.</param>
    /// <param name="reader">An XmlReader positioned at the element name for this instance.</param>
    /// <param name="partition">The Partition within which to create the element.</param>
    /// <returns>An instance, or null if not successful.</returns>
    protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
    {
      // A missing or empty Id gets a fresh Guid and a MissingId message. An Id that cannot be
      // parsed is reported as an invalid property value, and null is returned.
      string id = reader.GetAttribute("Id");
      
      try
      {
        Guid guid;
        if (string.IsNullOrEmpty(id))
        {
          guid = Guid.NewGuid();
          dratenixSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
        }
        else
        {
          // The Guid string constructor throws FormatException on malformed text. The catches
          // below turn this and the other listed exceptions into a message instead of aborting the
          // load.
          guid = new Guid(id);
        }

        // Only the Id is assigned here. Other properties are set later when Read processes the
        // attributes.
        return new PersistentObject(
            partition,
            new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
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
    /// Walks every descendant of PersistentObject. It leaves out abstract implementation classes,
    /// classes with no serializer and classes whose serializer has an empty XmlTagName. Two
    /// descendants with the same tag make Dictionary.Add throw ArgumentException.
    /// </summary>
    private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
      DomainClassInfo parentDomainClass = domainDataDirectory.GetDomainClass(PersistentObject.DomainClassId);
      ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = parentDomainClass.AllDescendants;
      
      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo domainClass in derivedDomainClasses)
        {
          Type implType = domainClass.ImplementationClass;
          if (!implType.IsAbstract)
          {
            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
            if (serializer != null)
            {
              string derivedTagName = serializer.XmlTagName;
              if (!string.IsNullOrEmpty(derivedTagName))
              {
                derivedClasses.Add(derivedTagName, domainClass);
              }
            }
          }
        }
      }
    }

    
    public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader,
        ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
      #region Options Code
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
      
      // Works like TryCreateInstance: it matches its own moniker tag first, then looks in the
      // lazily built descendant moniker table. It returns null when nothing matches or the context
      // has already failed.
      Moniker serializedMoniker = null;
      if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
      {
        string elementName = reader.LocalName;
        if (string.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
        {
          // Simple case in which the element is the tag name we're expecting
          serializedMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
        }
        else
        {
          // Check for registered derived classes with the tag name.
          if (derivedClassMonikers == null)
          {
            ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
          }
          
          DomainClassInfo derivedDomainClass = null;
          if (derivedClassMonikers.TryGetValue(elementName, out derivedDomainClass) && derivedDomainClass != null)
          {
            PersistentObjectSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as PersistentObjectSerializer;
            serializedMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
          }
        }
      }
      
      return serializedMoniker;
    }
    
    protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader,
        ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    {
      // The helper is given the source role player as well as the attribute name. An empty or
      // missing value raises MissingMoniker and yields null, which sends the callers to their
      // fallback branches.
      string monikerString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
      if (string.IsNullOrEmpty(monikerString))
      {
        dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
        return null;
      }

      // The relationship whose id was passed in does the conversion, so the same string can be
      // read differently for an Association and for a Generalization.
      DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
      Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, PersistentObject.DomainClassId, monikerString, partition.Store);
      
      // Mark the location.
      moniker.Location = serializationContext.Location;

      // Set line and column.
      IXmlLineInfo lineInfo = reader as IXmlLineInfo;
      // Line and column are recorded only when the reader exposes IXmlLineInfo. Otherwise the
      // moniker keeps only the context location.
      if (lineInfo != null)
      {
        moniker.Line = lineInfo.LineNumber;
        moniker.Column = lineInfo.LinePosition;
      }
      
      return moniker;
    }

    /// <summary>
    /// Has no abstract check, unlike ConstructDerivedClassesLookupTable, so abstract descendants
    /// with a moniker tag are included. Duplicate tags make Add throw.
    /// </summary>
    private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
    {
      derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
      DomainClassInfo parentDomainClass = domainDataDirectory.GetDomainClass(PersistentObject.DomainClassId);
      ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = parentDomainClass.AllDescendants;
      if (derivedDomainClasses != null)
      {
        foreach (DomainClassInfo domainClass in derivedDomainClasses)
        {
          DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id);
          if (serializer != null)
          {
            string derivedTagName = serializer.MonikerTagName;
            if (!string.IsNullOrEmpty(derivedTagName))
            {
              derivedClassMonikers.Add(derivedTagName, domainClass);
            }
          }
        }
      }
    }

    /// <summary>
    /// Write element as a moniker in XML.
    /// </summary>
    /// <param name="serializationContext">Serialization context object, contains store, directory and results.</param>
    /// <param name="element">The element to be serialized.</param>
    /// <param name="writer">The writer for serialized output.</param>
    /// <param name="sourceRolePlayer">The element that points to the moniker.</param>
    /// <param name="relSerializer">The relationship serializer.</param>
    public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
    {
      #region Options Code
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
      
      // The relationship serializer builds the reference string. The result is an empty element
      // such as <PersistentObjectMoniker Name="..."/>, the shape CreateMonikerInstance reads back.
      string qualifier = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);

      writer.WriteStartElement(MonikerTagName);
      
      dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifier);
      
      writer.WriteEndElement();
    }

    public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
    {
      #region Options Code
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

      // A non-empty target namespace from the root settings puts the element in that namespace and
      // also writes the domain model namespace declarations.
      if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
      {
        writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
        SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
      }
      else
      {
        writer.WriteStartElement(XmlTagName);
      }

      if (rootElementSettings != null && rootElementSettings.Version != null)
      {
        // Version.ToString(4) needs all four version parts to be defined and throws
        // ArgumentException otherwise.
        writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
      }

      // The "D" format writes 32 hex digits with hyphens, a form the Guid string constructor in
      // CreateInstance parses back.
      writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
      WritePropertiesAsAttributes(serializationContext, element, writer);

      // Extensions are written only when root settings are supplied and the context has not
      // failed. This puts them first among the children, which is where Read expects them.
      if (rootElementSettings != null && !serializationContext.Result.Failed)
      {
        dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
      }

      if (!serializationContext.Result.Failed)
      {
        WriteElements(serializationContext, element, writer);
      }

      // The end tag is written even after a failure, so the XML stays balanced.
      writer.WriteEndElement();
    }
    
    /// <summary>
    /// Writes base-class children before this class's wrappers, the same order ReadElements
    /// expects.
    /// </summary>
    protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
    {
      base.WriteElements(serializationContext, element, writer);
      PersistentObject persistentObject = element as PersistentObject;

      if (!serializationContext.Result.Failed)
      {
        WriteChildElements(serializationContext, persistentObject, writer);
      }
    }
    
    private static void WriteChildElements(SerializationContext serializationContext, PersistentObject element, XmlWriter writer)
    {
      // Association links are always written in full form under AssociationTargets. The wrapper is
      // left out when there are no links.
      ReadOnlyCollection<Association> AssociationLinks = Association.GetLinksToAssociatedTargets(element);

      if (!serializationContext.Result.Failed &&
        AssociationLinks.Count > 0)
      {
        writer.WriteStartElement("AssociationTargets");
        foreach (Association link in AssociationLinks)
        {
          if (serializationContext.Result.Failed)
          {
            // A failure stops writing further links, but the wrapper's end tag is still written.
            break;
          }
          //Serialize it normally
          DomainClassXmlSerializer directSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
          directSerializer.Write(serializationContext, link, writer);
        }
        writer.WriteEndElement();
      }

      // Generalization links in which this object is the superclass go under Subclasses.
      ReadOnlyCollection<Generalization> SubclassesLinks = Generalization.GetLinksToSubclasses(element);

      if (!serializationContext.Result.Failed &&
        SubclassesLinks.Count > 0)
      {
        DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(Generalization.DomainClassId) as DomainRelationshipXmlSerializer;
        writer.WriteStartElement("Subclasses");
        Type targetType = typeof(Generalization);
        foreach (Generalization link in SubclassesLinks)
        {
          if (serializationContext.Result.Failed)
          {
            break;
          }
          
          // Links of a derived relationship type are written in full form. Links of exactly
          // Generalization are written as a moniker naming the subclass, the short form
          // ReadGeneralizationInstances tries first.
          if (link.GetType() != targetType)
          {
            //Serialize via the normal local serializer
            DomainClassXmlSerializer directSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
            directSerializer.Write(serializationContext, link, writer);
          }
          else
          {
            // Serialize the role player (which here is actually the target of the link)
            ModelElement rolePlayer = link.Subclass;
            // The subclass's own serializer writes the moniker, so a descendant class's moniker
            // tag is used. This object is passed as the source role player for the reference
            // string.
            DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
            rolePlayerSerializer.WriteMoniker(serializationContext, rolePlayer, writer, element, relSerializer);
          }

        }
        writer.WriteEndElement();
      }
    }

		/// <summary>
		/// With no owner, or an owner qualifier that is empty, the result is "/" plus the name.
		/// Otherwise the name is appended to the owner's qualifier, adding a leading "/" when
		/// IsFullyQualified reports false. For example, an owner qualifier of "Model" reported as
		/// not fully qualified, with name "Customer", gives "/Model/Customer".
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Options Code
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			// The cast yields null for a non-PersistentObject element, so element must be a
			// PersistentObject.
			PersistentObject instance = element as PersistentObject;
			string name = instance.Name;
			string parentQualifier = null;

			ModelElement persistentObjectModel = instance.PersistentObjectModel;
			if (persistentObjectModel != null)
			{
				DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(persistentObjectModel.GetDomainClass().Id);
				parentQualifier = ownerSerializer.CalculateQualifiedName(directory, persistentObjectModel);
			}

			if (string.IsNullOrEmpty(parentQualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}", name);
			}
			else
			{
				if (SimpleMonikerResolver.IsFullyQualified(parentQualifier))
				{

					return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentQualifier, name);
				}
				else
				{
					return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentQualifier, name);
				}
			}
		}

		/// <summary>
		/// Returns the owning PersistentObjectModel's own qualifier, as computed by that model's
		/// serializer. An object with no owner gets an empty string.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Options Code
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			PersistentObject instance = element as PersistentObject;

			ModelElement ownerElement = instance.PersistentObjectModel;
			if (ownerElement != null)
			{
				DomainClassXmlSerializer ownerSerializer = directory.GetSerializer(ownerElement.GetDomainClass().Id);
				return ownerSerializer.GetMonikerQualifier(directory, ownerElement);
			}

			return string.Empty;
		}
    #endregion
	}
	#endregion
}
