/*
 * Reads and writes comment box shapes as XML elements keyed by a Guid Id, and turns references to
 * them into monikers. On load, TryCreateInstance picks the serializer by tag name. That is either
 * this class's own tag or a derived class's tag, found in a table built on demand. CreateInstance
 * then builds the shape from its Id, and Read fills in attributes, extensions and child elements.
 * References follow the same path: TryCreateMonikerInstance dispatches by moniker tag and
 * CreateMonikerInstance turns the Id attribute into a moniker. On save, Write emits the element
 * and WriteMoniker emits a reference whose Id text comes from CalculateQualifiedName; the two
 * lookup tables are the only state, and Reset discards them.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
namespace dratenix.Dsl
{
    /// <summary>
    /// Custom serializer for CommentBoxShape.
    /// </summary>
    public class CommentBoxShapeSerializer : NodeShapeSerializer
	{
	    /// <summary>
	    /// Maps the XML tag names of non-abstract derived shape classes to their domain class info;
	    /// it stays null until the first tag that is not this serializer's own is seen, and is then
	    /// built once.
	    /// </summary>
	    private Dictionary<string, DomainClassInfo> derivedClasses;
	    /// <summary>
	    /// Maps moniker tag names of derived classes to their domain class info; it is built on the
	    /// first moniker tag that is not this serializer's own.
	    /// </summary>
	    private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		/// <summary>
		/// CommentBoxShapeSerializer Constructor
		/// </summary>
		public CommentBoxShapeSerializer()
                	: base()
            	{
		}

	    /// <summary>
	    /// Resets the serializer.
	    /// </summary>
            public override void Reset()
            {
                // Clearing both tables makes the next unknown tag rebuild them from the domain
                // data directory current at that time.
                base.Reset();
                this.derivedClasses = null;
                this.derivedClassMonikers = null;
            }
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Element name written by Write and matched by TryCreateInstance, so saved files
				// load only while both use this same text.
				return "commentBoxShape";
			}
		}
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Moniker element name written by WriteMoniker and matched by
				// TryCreateMonikerInstance.
				return "commentBoxShapeMoniker";
			}
		}
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Attribute that carries the Guid in a moniker element; CreateMonikerInstance
				// reads it and WriteMoniker writes it.
				return "Id";
			}
		}
	    /// <summary>
            /// CommentBoxShape Xml Serialization Read method. 
            /// Reads extension attributes, extension elements and nested elements
	    /// </summary>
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
                // Attributes are read first, while the reader still sits on the start tag; after
                // SkipToFirstChild the reader has moved past them.
                this.ReadPropertiesFromAttributes(serializationContext, element, reader);
								// An empty element such as one written as <commentBoxShape
								// Id="..."/> has no children, so the child pass is skipped; a
								// failure while reading attributes also stops here.
								if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
								{
									SerializationUtilities.SkipToFirstChild(reader);
									// Extension content is read at the first child position,
									// before the loop over the regular child elements.
									dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
									while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
									{
										// ReadElements consumes the children it recognises; if the
										// reader still sits on an element afterwards, that element
										// was not recognised.
										this.ReadElements(serializationContext, element, reader);
										if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
                        				{
											// The unrecognised element is reported and skipped;
											// without the skip the loop would see the same node
											// again on every pass.
											dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                        					SerializationUtilities.Skip(reader);
                        				}
									}
								}
                // Moves the reader past this shape's element, whether it was empty, fully read or
                // abandoned after a failure, so the caller continues after it.
                SerializationUtilities.Skip(reader);
            }
	    /// <summary>
	    /// CommentBoxShape Xml Serialization TryCreateInstance method. 
	    /// <param name="serializationContext">Serialization Context.</param>
	    /// <param name="reader">XML reader.</param>
	    /// <param name="partition">Partition in which to create the new instance.</param>
	    /// </summary>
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
			// Stays null when the context has already failed, the reader is at the end, or the tag
			// belongs neither to this class nor to a known derived class; the caller then receives
			// null.
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
			    string localname = reader.LocalName;
			    // Case-sensitive comparison under the current culture: "CommentBoxShape" does not
			    // match "commentBoxShape".
			    if (String.Compare(localname, this.XmlTagName, StringComparison.CurrentCulture) == 0)
			    {
					element = this.CreateInstance(serializationContext, reader, partition);
			    }
    			else
	    		{
	    			if (derivedClasses == null)
	    			{
		    				// The table is built on demand from the partition's domain data, so
		    				// only the first unknown tag pays for building it.
		    				this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
	    			}
	    			DomainClassInfo derivedClass = null;
	    			if (derivedClasses.TryGetValue(localname, out derivedClass) && derivedClass != null)
	    			{
							// The derived class's own serializer creates the element, so the new
							// instance has the derived type, not CommentBoxShape.
							CommentBoxShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentBoxShapeSerializer;
							element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
	    			}
				}
			}
			return element;
		}
		/// <summary>
	    	/// Create a new CommentBoxShape instance with the Id read from the element, or a new Id when it is missing. 
	    	/// <param name="serializationContext">Current serialization context.</param>
	    	/// <param name="reader">Current XmlReader.</param>
	    	/// <param name="partition">Partition for the new CommentBoxShape.</param>
	    	/// <returns>New CommentBoxShape instance.</returns>
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
            String idString = reader.GetAttribute("Id");
	    try
	    {
			// A missing or empty Id gets a fresh Guid and a MissingId message; a present but
			// malformed value such as "abc" makes the Guid constructor throw FormatException.
			Guid id = String.IsNullOrEmpty(idString) ? Guid.NewGuid() : new Guid(idString);
			if (String.IsNullOrEmpty(idString))
			{
					dratenixSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
			}
		
            	// The Id is assigned at construction, so the shape keeps the Id from the file and
            	// monikers that point at that Id can find it.
            	return new CommentBoxShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
	    }
            catch (ArgumentNullException)
            {
                dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
            }
            catch (FormatException)
            {
                // Reports the bad Id text, then falls through to return null, so no shape is
                // created for that element.
                dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
            }
            catch (OverflowException)
            {
                dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
            }
            return null;
	}
	
	
	
    	/// <summary>
    	///  Fills up the lookup table of tags and derived DomainClasses.
    	/// </summary>
    	/// <param name="serializationContext">Serialization Context.</param>
    	/// <param name="domainDataDirectory">DomainDataDirectory instance used to build lookup table.</param>
      	private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
      	{
        	// Keys use the same current-culture comparison as the direct tag test in
        	// TryCreateInstance, so both checks agree.
        	this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
      		DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CommentBoxShape.DomainClassId);
        	IList<DomainClassInfo> allDescendants = domainClass.AllDescendants;
        	if (allDescendants != null)
        	{
	        	foreach (DomainClassInfo derivedDomainClass in allDescendants)
	        	{
				Type derivedClassType = derivedDomainClass.ImplementationClass;
	        		// Abstract classes cannot be instantiated, so they are left out of the
	        		// instance table.
	        		if (!derivedClassType.IsAbstract)
	        		{
	            		DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
	            		if (derivedSerializer != null)
	            		{
					String derivedTag = derivedSerializer.XmlTagName;
					if (!String.IsNullOrEmpty(derivedTag))
					{
						// Add throws if two descendants report the same tag name, so tags must be
						// unique across the hierarchy.
						this.derivedClasses.Add(derivedTag, derivedDomainClass);
					}
				}
			}
		}
		}
		}



    	/// <summary>
    	/// Creates a moniker for a CommentBoxShape, or for a derived class, from the current element.
    	/// </summary>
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
    		// Same guard as TryCreateInstance: after a failure, at the end of input or off an
    		// element, null is returned.
    		if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
    		{
    		    string localname = reader.LocalName;
    		    if (String.Compare(localname, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
    		    {
    				moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
    		    }
    			else
	    		{
	    			// Built lazily like derivedClasses but as a separate table, since it is keyed
	    			// by moniker tags rather than element tags.
	    			if (derivedClassMonikers == null)
	    			{
		    				this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
	    			}
	    			DomainClassInfo derivedClass = null;
	    			if (derivedClassMonikers.TryGetValue(localname, out derivedClass) && derivedClass != null)
	    			{
							// Delegating to the derived serializer puts the derived class id into
							// the moniker key instead of CommentBoxShape's.
							CommentBoxShapeSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentBoxShapeSerializer;
							moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
	    			}
				}
			}
			return moniker;
    	}
    	/// <summary>
    	/// Creates the moniker from the Id attribute, which is read through the serialization helper.
    	/// </summary>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
    	{
		// The value is read through the helper, which is also handed the source role player,
		// rather than through reader.GetAttribute.
		String valueFromAttribute = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // Unlike CreateInstance, a missing Id is not replaced by a new Guid; it is reported
            // and null is returned.
            if (String.IsNullOrEmpty(valueFromAttribute))
            {
                dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            try
            {
                Guid id = new Guid(valueFromAttribute);
                // Re-formatting to "D" (hyphenated 8-4-4-4-12 lower-case hex) makes braced or
                // upper-case input produce the same key text that CalculateQualifiedName produces
                // for the target shape.
                valueFromAttribute = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
                // The key combines the normalised Id, the relationship id and this class's id, all
                // within the partition's store.
                Moniker moniker = new Moniker(new MonikerKey(valueFromAttribute, relDomainClassId, CommentBoxShape.DomainClassId, partition.Store), partition.Store);
                // Storing location, line and column lets a later failure to resolve the moniker
                // point back to its place in the file.
                moniker.Location = serializationContext.Location;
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
                // Malformed Guid text such as "abc" is reported together with the raw value, and
                // null is returned.
                dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), valueFromAttribute);
                return null;
	}
    			catch (OverflowException)
    			{
                dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), valueFromAttribute);
                return null;
	}
    	}
    	/// <summary>
    	///  Fills up the lookup table of tags and derived DomainClasses.
    	/// </summary>
    	/// <param name="serializationContext">Serialization Context.</param>
    	/// <param name="domainDataDirectory">DomainDataDirectory instance used to build lookup table.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
        	// Unlike ConstructDerivedClassesLookupTable, no abstract check is made, so every
        	// descendant with a serializer and a non-empty moniker tag is added.
        	this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
        	DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CommentBoxShape.DomainClassId);
        	IList<DomainClassInfo> allDescendants = domainClass.AllDescendants;
        	if (allDescendants != null)
        	{
	    	foreach (DomainClassInfo derivedDomainClass in allDescendants)
	        	{
	            		DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
	            		if (derivedSerializer != null)
	            		{
				    String derivedTag = derivedSerializer.MonikerTagName;
				    if (!String.IsNullOrEmpty(derivedTag))
				    {
					   // As in the instance table, a duplicate moniker tag makes Add throw.
					   this.derivedClassMonikers.Add(derivedTag, derivedDomainClass);
				    }
			    }
		}
	    	}
	    	}
    	/// <summary>
    	/// CommentBoxShape Xml Serialization Write Moniker method. 
    	/// </summary>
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
		// The qualified name is the element's Id in "D" form, the same text CreateMonikerInstance
		// derives when it reads the reference back.
		string localValue = CalculateQualifiedName(serializationContext.Directory, element);

		// Produces one element holding only the Id attribute, which the helper writes.
		writer.WriteStartElement(MonikerTagName);
		dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, localValue);
		writer.WriteEndElement();
	}


	/// <summary>
	/// CommentBoxShape Xml Serialization Write method. 
	/// Saves all Properties (from attributes) and custom nested elements.
	/// </summary>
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
		// With a target namespace, the element is written in that namespace and the domain model
		// namespace declarations are added to it.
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
		// The Id is always written, so on load CreateInstance finds it and does not have to
		// generate a new Guid.
		writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
		
		WritePropertiesAsAttributes(serializationContext, element, writer);
		if (rootElementSettings != null && !serializationContext.Result.Failed)
		{
			// Extensions are written only when rootElementSettings is supplied; with null settings
			// they are left out.
			dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
		}
		if (!serializationContext.Result.Failed)
		{
			WriteElements(serializationContext, element, writer);
		}
		// The end tag is written even after a failure, so start and end tags stay balanced.
		writer.WriteEndElement();
	}
	/// <summary>
	/// Calculates a fully qualified name. In this case the same Id of the CommentBoxShape.
	/// </summary>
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
		CommentBoxShape commentboxshape = element as CommentBoxShape;
		// Uses the same "D" form as the Id attribute written by Write.
		return commentboxshape.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
	}
	
	/// <summary>
	/// Returns an empty qualifier for monikers of the supplied element.
	/// </summary>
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
		// The empty qualifier means the Id alone identifies the target shape in a moniker.
		return String.Empty;
	}
    }
}
