namespace dratenix.Dsl
{
  #region Designer generated code
  /// <summary>
  /// Serializer class for Comment.
  /// </summary>
  public class CommentSerializer : global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer
  {
    #region Constructor, domain model reference
    /// <summary>
    /// CommentSerializer Constructor
    /// </summary>
    public CommentSerializer()
      : base()
    {
    }
    #endregion
    #region ReadXml methods
    #region Overrides
    /// <summary>
    /// Read the XML into the instance
    /// </summary>
    /// <param name="serializationContext">Serialization context</param>
    /// <param name="element">The instance to write.</param>
    /// <param name="reader">XmlReader to read from.</param>
    public override void Read(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::Microsoft.VisualStudio.Modeling.ModelElement element,
      global::System.Xml.XmlReader reader)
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
      ReadPropertiesFromAttributes(serializationContext, element, reader);
      // A self-closing element has no children, so only its attributes are read.
      if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
      {
        // Position on the first child element.
        global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
        // Extension data precedes the regular child elements and must be read before them.
        dratenix.Dsl.dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
        while (!serializationContext.Result.Failed &&
          !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
        {
          // ReadElements consumes only the children it recognises and leaves the reader on the
          // first one it does not.
          ReadElements(serializationContext, element, reader);
          // Anything still positioned on an element was not recognised; it is reported and skipped
          // so the loop can move on.
          if (!(serializationContext.Result.Failed) &&
               !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
          {
            // Move to the next unknown child element.
            global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
            global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
          }
        }
      }
      // Move off of the current element.
      global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
    }
    /// <summary>
    /// Handles setting the properties by reading the values from the XmlAttributes.
    /// </summary>
    /// <param name="serializationContext">Serialization context</param>
    /// <param name="element">The model element to read the values into.</param>
    /// <param name="reader">XmlReader to read the properties from.</param>
    protected override void ReadPropertiesFromAttributes(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::Microsoft.VisualStudio.Modeling.ModelElement element,
      global::System.Xml.XmlReader reader)
    {
      base.ReadPropertiesFromAttributes(serializationContext, element, reader);
      global::dratenix.Dsl.Comment instanceOfComment = element as global::dratenix.Dsl.Comment;
      if (!serializationContext.Result.Failed)
      {
        #region Text (String)
        string attr_Text = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "Text");
        // A missing Text attribute leaves the property unchanged.
        if (attr_Text != null)
        {
          string val_Text;
          if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, attr_Text, out val_Text))
          {
            instanceOfComment.Text = val_Text;
          }
          else
          {
            // A value that cannot be converted is reported and ignored; loading continues with the
            // current Text.
            dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "Text", typeof(string), attr_Text);
          }
        }
        #endregion
      }
    }
    /// <summary>
    /// Read child elements.
    /// </summary>
    /// <remarks>
    /// When reading child elements the serializer is positioned on
    /// the child element.
    /// </remarks>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">instance to read</param>
    /// <param name="reader">XmlReader to read
    /// from</param>
    protected override void ReadElements(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::Microsoft.VisualStudio.Modeling.ModelElement element,
      global::System.Xml.XmlReader reader)
    {
      base.ReadElements(serializationContext, element, reader);
      global::dratenix.Dsl.Comment instanceOfComment = element as global::dratenix.Dsl.Comment;
      if (!serializationContext.Result.Failed && !reader.EOF &&
      reader.NodeType == global::System.Xml.XmlNodeType.Element)
      {
        ReadChildElements(serializationContext, instanceOfComment, reader);
      }
    }
    private static void ReadChildElements(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::dratenix.Dsl.Comment element,
      global::System.Xml.XmlReader reader)
    {
      // Only a "Subjects" wrapper is handled here; any other child stays for the unknown-element
      // handling in Read.
      if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element &&
        string.Compare(reader.LocalName, "Subjects", global::System.StringComparison.CurrentCulture) == 0)
      {
        // An empty Subjects element means the comment has no subjects.
        if (reader.IsEmptyElement)
        {
          // Move off of the empty element.
          global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
          return;
        }
        // Position on PersistentObjectBase element.
        global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
        // This reads subject entries until the wrapper's end element.
        ReadCommentsReferencePersistentObjectBasesInstances(serializationContext, element, reader);
        // Position is now on end element, move off of it.
        global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
      }
    }
    private static void ReadCommentsReferencePersistentObjectBasesInstances(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::dratenix.Dsl.Comment element,
      global::System.Xml.XmlReader reader)
    {
      while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
      {
        // The base class serializer is asked for the moniker so that monikers of any
        // PersistentObjectBase subtype are accepted, not just one tag.
        global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer subjectSerializer = serializationContext.Directory.GetSerializer(global::dratenix.Dsl.PersistentObjectBase.DomainClassId);
        // Try a short form relationship.
        global::Microsoft.VisualStudio.Modeling.Moniker subjectMoniker = subjectSerializer.TryCreateMonikerInstance(serializationContext, reader, element, global::dratenix.Dsl.CommentsReferencePersistentObjectBases.DomainClassId, element.Partition);
        if (subjectMoniker != null)
        {
          // The subject role gets a moniker, not an element, so the referenced object does not
          // have to be loaded yet at this point in the file.
          new global::dratenix.Dsl.CommentsReferencePersistentObjectBases(
            element.Partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.CommentsReferencePersistentObjectBases.MyCommentDomainRoleId, element),
              new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.CommentsReferencePersistentObjectBases.SubjectDomainRoleId, subjectMoniker) });
          // Position is now on end element, move off of it.
          global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
          continue;
        }
        // Try a long form relationship (unexpected, but valid).
        global::System.Type relationshipType = typeof(global::dratenix.Dsl.CommentsReferencePersistentObjectBases);
        global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer linkSerializer =
        serializationContext.Directory.GetSerializer(global::dratenix.Dsl.CommentsReferencePersistentObjectBases.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
        global::dratenix.Dsl.CommentsReferencePersistentObjectBases link = linkSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::dratenix.Dsl.CommentsReferencePersistentObjectBases;
        if (link != null)
        {
          // A link of exactly the base relationship type is always written as a moniker by
          // WriteChildElements, so finding it in long form here is reported. Reading still goes on
          // and the link is kept.
          if (link.GetType() == relationshipType)
          {
            // Only valid in custom load methods
            global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(global::dratenix.Dsl.CommentsReferencePersistentObjectBases));
          }
          // The comment end must be set before the link serializer runs, because that serializer
          // only reads the opposite role player from the XML.
          global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(link, global::dratenix.Dsl.CommentsReferencePersistentObjectBases.MyCommentDomainRoleId, element);
          // Load the opposite role player
          global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
          // Read leaves the reader past the link's end element, so the loop continues without its
          // own Skip.
          elementSerializer.Read(serializationContext, link, reader);
          continue;
        }
        // Position is now on end element, move off of it.
        global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
      }
    }
    #endregion
    #region CreateInstance
    /// <summary>
    /// Try to create an instance of an embedded element.
    /// </summary>
    /// <param name="serializationContext">Serialization context</param>
    /// <param name="reader">XmlReader to create the element from.</param>
    /// <param name="partition">Partition that instance will be added to.</param>
    /// <returns>A model element or null</returns>
    /// <exception cref="System.ArgumentNullException">Raised when <paramref name="serializationContext"/> or <paramref name="reader"/> is null.</exception>
    public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(
    global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
    global::System.Xml.XmlReader reader,
    global::Microsoft.VisualStudio.Modeling.Partition partition)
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
      global::Microsoft.VisualStudio.Modeling.ModelElement result = null;
      if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
      {
        string localName = reader.LocalName;
        // The tag comparison is culture-sensitive and matches exactly; a tag that differs only in
        // case goes to the derived-class lookup.
        if (string.Compare(localName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
        {
          result = CreateInstance(serializationContext, reader, partition);
        }
        else
        {
          // The table is built once, on first use of a non-Comment tag, and is reused until Reset
          // clears it.
          if (derivedClasses == null)
          {
            ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
          }
          global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
          // An unknown tag gives null; the caller decides whether that is an error.
          if (derivedClasses.TryGetValue(localName, out classInfo) && classInfo != null)
          {
            // Serializers of derived Comment classes are expected to derive from
            // CommentSerializer.
            global::dratenix.Dsl.CommentSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as global::dratenix.Dsl.CommentSerializer;
            result = serializer.CreateInstance(serializationContext, reader, partition);
          }
        }
      }
      return result;
    }
    /// <summary>
    /// This method creates an ModelElement instance.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">Xml reader positioned at opening element tag of instance to create.</param>
    /// <param name="partition">Partition for the newly created model element.</param>
    /// <returns>Newly created model element instance.</returns>
    protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(
    global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
    global::System.Xml.XmlReader reader,
    global::Microsoft.VisualStudio.Modeling.Partition partition)
    {
      string guidIdString = reader.GetAttribute("Id");
      try
      {
        global::System.Guid instanceGuid;
        // A missing or empty Id does not stop loading: a fresh GUID is used and the event is
        // reported through MissingId.
        if (string.IsNullOrEmpty(guidIdString))
        { // Generate a new Id when none is given.
          instanceGuid = global::System.Guid.NewGuid();
          global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, instanceGuid);
        }
        else { instanceGuid = new global::System.Guid(guidIdString); }
        // The element is created with the Id read from the file, so monikers written with
        // CalculateQualifiedName elsewhere resolve to it.
        return new global::dratenix.Dsl.Comment(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, instanceGuid));
      }
      catch (global::System.ArgumentNullException)
      {
        global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), guidIdString);
      }
      catch (global::System.FormatException)
      {
        global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), guidIdString);
      }
      catch (global::System.OverflowException)
      {
        global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), guidIdString);
      }
      // Reached only after an invalid Id was reported; the caller gets no element.
      return null;
    }
    private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
    {
      //Initialize the lookup table.
      derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>((global::System.Collections.Generic.IEqualityComparer<string>)(global::System.StringComparer.CurrentCulture));
      global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.Comment.DomainClassId);
      //Get the list of all derived domain classes.
      global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClassInfo.AllDescendants;
      //Loop through the derived domain classes and populate the derivedClasses lookup table
      if (derivedDomainClasses != null)
      {
        foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo in derivedDomainClasses)
        {
          global::System.Type derivedClassType = derivedDomainClassInfo.ImplementationClass;
          // Abstract classes cannot be created from a tag, so they get no entry.
          if (derivedClassType.IsAbstract)
          {
            continue;
          }
          global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializerForDerivedType = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
          if (serializerForDerivedType != null)
          {
            string xmlTagNameForDerivedType = serializerForDerivedType.XmlTagName;
            // Classes without a tag name cannot be matched against XML and are left out.
            if (!string.IsNullOrEmpty(xmlTagNameForDerivedType))
            {
              // Add throws if two concrete derived classes share a tag name, so tag names must be
              // unique across the hierarchy.
              derivedClasses.Add(xmlTagNameForDerivedType, derivedDomainClassInfo);
            }
          }
        }
      }
    }
    #endregion
    #region TryCreateMonikerInstance
    /// <summary>
    /// Try to create a Moniker for an embedded element.
    /// </summary>
    /// <param name="serializationContext">Serialization context</param>
    /// <param name="reader">XmlReader to create the element from.</param>
    /// <param name="sourceRolePlayer">Source rolePlayer of the Parent
    /// element.</param>
    /// <param name="relDomainClassId">DomainClassId of the containing
    /// ElementLink.</param>
    /// <param name="partition">Partition that instance will be added to.</param>
    /// <returns>A model element or null</returns>
    /// <exception cref="System.ArgumentNullException">Raised when <paramref name="serializationContext"/> or <paramref name="reader"/> or <paramref name="sourceRolePlayer"/> or <paramref name="partition"/> is null.</exception>
    public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::System.Xml.XmlReader reader,
      global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
      global::System.Guid relDomainClassId,
      global::Microsoft.VisualStudio.Modeling.Partition partition)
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
        if (string.Compare(localName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
        {
          result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
        }
        else
        {
          if (derivedClassMonikers == null)
          {
            ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
          }
          global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
          if (derivedClassMonikers.TryGetValue(localName, out classInfo) && classInfo != null)
          {
            global::dratenix.Dsl.CommentSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as global::dratenix.Dsl.CommentSerializer;
            result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
          }
        }
      }
      return result;
    }
    /// <summary>
    /// This method creates a Moniker for an Comment instance.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="reader">Xml reader positioned at opening element tag of instance to create.</param>
    /// <param name="sourceRolePlayer">Source rolePlayer of the Parent
    /// element.</param>
    /// <param name="relDomainClassId">DomainClassId of the containing
    /// ElementLink.</param>
    /// <param name="partition">Partition of the new model element.</param>
    /// <returns>Moniker for an instance of Comment if successfully created;
    /// null, if not.</returns>
    protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(
    global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
    global::System.Xml.XmlReader reader,
    global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
    global::System.Guid relDomainClassId,
    global::Microsoft.VisualStudio.Modeling.Partition partition)
    {
      string qualifiedId = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
      if (string.IsNullOrEmpty(qualifiedId))
      {
        global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
        return null;
      }
      // Null and empty ids have already returned above, so only format and overflow failures can
      // reach the handlers.
      try
      {
        // Parsing and reformatting to "D" puts every accepted spelling in one key form. For
        // example "{0F8FAD5B-D9E7-4F1C-9A1B-5C8E0D7F3A21}" becomes
        // "0f8fad5b-d9e7-4f1c-9a1b-5c8e0d7f3a21", the same text CalculateQualifiedName writes, so
        // the moniker matches the element's Id.
        global::System.Guid guid = new global::System.Guid(qualifiedId);
        qualifiedId = guid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
        // The key combines the id with the relationship and the Comment class, so the same id
        // under another relationship gives a different key.
        global::Microsoft.VisualStudio.Modeling.Moniker monikerToReturn = new global::Microsoft.VisualStudio.Modeling.Moniker(
            new global::Microsoft.VisualStudio.Modeling.MonikerKey(
                qualifiedId,
                relDomainClassId,
                global::dratenix.Dsl.Comment.DomainClassId,
                partition.Store),
            partition.Store);
        // Location, line and column are kept on the moniker so that a failure to resolve it later
        // can point back into the file.
        monikerToReturn.Location = serializationContext.Location;
        // If reader is an XmlTextReader use it to get line number info.
        global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
        // Line information exists only when the reader implements IXmlLineInfo; otherwise the
        // moniker has no position.
        if (lineInfo != null)
        {
          monikerToReturn.Line = lineInfo.LineNumber;
          monikerToReturn.Column = lineInfo.LinePosition;
        }
        return monikerToReturn;
      }
      catch (global::System.FormatException)
      {
        global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), qualifiedId);
        return null;
      }
      catch (global::System.OverflowException)
      {
        global::dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), qualifiedId);
        return null;
      }
    }
    private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
    {
      //Initialize the lookup table.
      derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>((global::System.Collections.Generic.IEqualityComparer<string>)(global::System.StringComparer.CurrentCulture));
      global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.Comment.DomainClassId);
      //Get the list of all derived domain classes.
      global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedDomainClasses = domainClassInfo.AllDescendants;
      //Loop through the derived domain classes and populate the derivedClassMonikers lookup table
      if (derivedDomainClasses != null)
      {
        // Unlike the element table, abstract classes are kept here, since a moniker only names an
        // existing element and creates none.
        foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClassInfo in derivedDomainClasses)
        {
          global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializerForDerivedType = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id);
          if (serializerForDerivedType != null)
          {
            string monikerTagNameForDerivedType = serializerForDerivedType.MonikerTagName;
            if (!string.IsNullOrEmpty(monikerTagNameForDerivedType))
            {
              derivedClassMonikers.Add(monikerTagNameForDerivedType, derivedDomainClassInfo);
            }
          }
        }
      }
    }
    #endregion
    #endregion
    #region Properties
    /// <summary>
    /// The Xml tag to use when serializing the instance.
    /// </summary>
    public override string XmlTagName
    {
      [global::System.Diagnostics.DebuggerStepThrough]
      get
      {
        // Read and TryCreateInstance compare against this name; changing it stops existing files
        // from loading.
        return "Comment";
      }
    }
    /// <summary>
    /// The moniker tag name
    /// </summary>
    public override string MonikerTagName
    {
      [global::System.Diagnostics.DebuggerStepThrough]
      get
      {
        // Monikers already written use this tag; changing it stops them from being recognised.
        return "CommentMoniker";
      }
    }
    /// <summary>
    /// The moniker attribute name
    /// </summary>
    public override string MonikerAttributeName
    {
      [global::System.Diagnostics.DebuggerStepThrough]
      get
      {
        // The same attribute holds the element's own Id and the id inside its monikers.
        return "Id";
      }
    }
    /// <summary>
    /// Clears out the derivedClasses lookup table.
    /// </summary>
    public override void Reset()
    {
      // Clearing both tables makes the next lookup rebuild them from the directory then in use.
      base.Reset();
      derivedClasses = null;
      derivedClassMonikers = null;
    }
    #endregion
    #region Fields
    /// <summary>
    /// Both tables are keyed by tag name with a culture-sensitive comparer, consistent with the tag
    /// comparisons above.
    /// </summary>
    private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
    private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
    #endregion
    #region WriteMoniker
    /// <summary>
    /// Write the moniker for the instance.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">instance to write.</param>
    /// <param name="writer">XmlWriter to write to.</param>
    /// <param name="sourceRolePlayer">Source rolePlayer of the Parent
    /// element.</param>
    /// <param name="relSerializer">Serializer for the containing
    /// ElementLink.</param>
    /// <exception cref="System.ArgumentNullException">Raised when <paramref name="serializationContext"/> or <paramref name="element"/> or <paramref name="writer"/> or <paramref name="sourceRolePlayer"/> or <paramref name="relSerializer"/> is null.</exception>
    public override void WriteMoniker(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::Microsoft.VisualStudio.Modeling.ModelElement element,
      global::System.Xml.XmlWriter writer,
      global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
      global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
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
      if (sourceRolePlayer == null)
      {
        throw new global::System.ArgumentNullException("sourceRolePlayer");
      }
      if (relSerializer == null)
      {
        throw new global::System.ArgumentNullException("relSerializer");
      }
      // The moniker carries only the qualified name, in the attribute named by
      // MonikerAttributeName.
      string modelQualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
      writer.WriteStartElement(MonikerTagName);
      dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, modelQualifiedName);
      writer.WriteEndElement();
    }
    #endregion
    #region WriteXml methods
    #region Overrides
    /// <summary>
    /// Write an instance to XML.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">instance to write.</param>
    /// <param name="writer">XmlWriter to write to.</param>
    /// <param name="rootElementSettings">Settings for the root element, or
    /// null if not a root element instance.</param>
    /// <exception cref="System.ArgumentNullException">Raised when <paramref name="serializationContext"/> or <paramref name="element"/> or <paramref name="writer"/> is null.</exception>
    public override void Write(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::Microsoft.VisualStudio.Modeling.ModelElement element,
      global::System.Xml.XmlWriter writer,
      global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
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
      // The namespace and the domain model namespace declarations are written only for a root
      // element that has a target namespace.
      if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
      {
        writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
        global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
      }
      else
      {
        writer.WriteStartElement(XmlTagName);
      }
      if (rootElementSettings != null && rootElementSettings.Version != null)
      {
        writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
      }
      // The Id is always written in "D" form, which CreateInstance reads back and which monikers
      // use as their key.
      writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
      WritePropertiesAsAttributes(serializationContext, element, writer);
      if (rootElementSettings != null && !serializationContext.Result.Failed)
      {
        // Extensions are written only for the root element, matching where Read expects them.
        dratenix.Dsl.dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
      }
      if (!serializationContext.Result.Failed)
      {
        WriteElements(serializationContext, element, writer);
      }
      writer.WriteEndElement();
    }
    /// <summary>
    /// This method persists an instance as attributes.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">instance to write.</param>
    /// <param name="writer">XmlWriter to write to.</param>
    protected override void WritePropertiesAsAttributes(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::Microsoft.VisualStudio.Modeling.ModelElement element,
      global::System.Xml.XmlWriter writer)
    {
      base.WritePropertiesAsAttributes(serializationContext, element, writer);
      global::dratenix.Dsl.Comment instanceOfComment = element as global::dratenix.Dsl.Comment;
      if (!serializationContext.Result.Failed)
      {
        // Write the model element's properties as attributes.
        global::System.String propertyToWrite = instanceOfComment.Text;
        // A null Text is never written.
        if (!serializationContext.Result.Failed && propertyToWrite != null)
        {
          // An empty Text is left out unless the context asks for values equal to their default.
          if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(propertyToWrite, string.Empty) != 0)
          {
            dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "Text", propertyToWrite);
          }
        }
      }
    }
    /// <summary>
    /// This method persists an instance as elements.
    /// </summary>
    /// <param name="serializationContext">Serialization context.</param>
    /// <param name="element">instance to write.</param>
    /// <param name="writer">XmlWriter to write to.</param>
    protected override void WriteElements(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::Microsoft.VisualStudio.Modeling.ModelElement element,
      global::System.Xml.XmlWriter writer)
    {
      base.WriteElements(serializationContext, element, writer);
      global::dratenix.Dsl.Comment instanceOfComment = element as global::dratenix.Dsl.Comment;
      if (!serializationContext.Result.Failed)
      {
        WriteChildElements(serializationContext, instanceOfComment, writer);
      }
    }
    private static void WriteChildElements(
      global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
      global::dratenix.Dsl.Comment element,
      global::System.Xml.XmlWriter writer)
    {
      global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.CommentsReferencePersistentObjectBases> linksToSubjectsAcrossCommentsReferencePersistentObjectBasesInstances =
      global::dratenix.Dsl.CommentsReferencePersistentObjectBases.GetLinksToSubjects(element);
      // With no links, no Subjects wrapper is written; the reader accepts a missing wrapper as
      // well as an empty one.
      if (!serializationContext.Result.Failed && linksToSubjectsAcrossCommentsReferencePersistentObjectBasesInstances.Count > 0)
      {
        // Get the serializer for the relationship.
        global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer linkSerializer =
            serializationContext.Directory.GetSerializer(global::dratenix.Dsl.CommentsReferencePersistentObjectBases.DomainClassId)
            as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
        writer.WriteStartElement("Subjects");
        global::System.Type relationshipType = typeof(global::dratenix.Dsl.CommentsReferencePersistentObjectBases);
        foreach (global::dratenix.Dsl.CommentsReferencePersistentObjectBases link in linksToSubjectsAcrossCommentsReferencePersistentObjectBasesInstances)
        {
          // On failure the loop stops, but the wrapper is still closed below so the XML stays well
          // formed.
          if (serializationContext.Result.Failed)
          {
            break;
          }
          // Links of a derived relationship type are written in full by their own serializer; the
          // base type is written only as a moniker of its subject.
          if (link.GetType() != relationshipType)
          {
            global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
            elementSerializer.Write(serializationContext, link, writer);
          }
          else
          {
            // Write the moniker for the target element.
            global::Microsoft.VisualStudio.Modeling.ModelElement target = link.Subject;
            global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
            // The subject's own serializer writes the moniker, so each subtype uses its own
            // moniker tag, which TryCreateMonikerInstance maps back through its derived-class
            // table.
            targetSerializer.WriteMoniker(serializationContext, target, writer, element, linkSerializer);
          }
        }
        writer.WriteEndElement();
      }
    }
    /// <summary>
    /// This method calculates the qualified name for an instance.
    /// </summary>
    /// <param name="directory">XmlSerializerDirectory for obtaining
    /// serailizers.</param>
    /// <param name="element">Instance to create moniker for.</param>
    /// <returns>Qualified name.</returns>
    public override string CalculateQualifiedName(
      global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory,
      global::Microsoft.VisualStudio.Modeling.ModelElement element)
    {
      if (directory == null)
      {
        throw new global::System.ArgumentNullException("directory");
      }
      if (element == null)
      {
        throw new global::System.ArgumentNullException("element");
      }
      global::dratenix.Dsl.Comment instanceOfComment = element as global::dratenix.Dsl.Comment;
      // The qualified name is the Id in "D" form, e.g. "0f8fad5b-d9e7-4f1c-9a1b-5c8e0d7f3a21", the
      // same form CreateMonikerInstance normalises to.
      return instanceOfComment.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// This method returns the moniker qualifier for an instance.
    /// </summary>
    /// <param name="directory">XmlSerializerDirectory for obtaining serailizers.</param>
    /// <param name="element">Instance to write.</param>
    /// <returns>Moniker qualifier.</returns>
    public override string GetMonikerQualifier(
      global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory,
      global::Microsoft.VisualStudio.Modeling.ModelElement element)
    {
      if (directory == null)
      {
        throw new global::System.ArgumentNullException("directory");
      }
      if (element == null)
      {
        throw new global::System.ArgumentNullException("element");
      }
      // Comment monikers have no qualifier; the id alone is the key.
      return string.Empty;
    }
    #endregion
    #endregion
  }
  #endregion
}
