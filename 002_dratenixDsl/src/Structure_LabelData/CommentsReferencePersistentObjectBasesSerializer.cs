using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
namespace dratenix.Dsl {
	/// <summary>
	/// There are no comments for dratenix.Dsl.CommentsReferencePersistentObjectBasesSerializer in the model.
	/// </summary>
	public class CommentsReferencePersistentObjectBasesSerializer : DomainRelationshipXmlSerializer {
		#region Constructor, Reset
		/// <summary>
		/// CommentsReferencePersistentObjectBasesSerializer Constructor
		/// </summary>
		public CommentsReferencePersistentObjectBasesSerializer () {
		}
		/// <summary>
		/// Reset all internal state
		/// </summary>
		public override void Reset() {
			// Dropping both lookup tables forces them to be rebuilt from the next directory. This
			// keeps entries from a previous serialization context from being reused.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion
		#region Deserialization routines
		/// <summary>
		/// XML tag name for this serializer.
		/// </summary>
		public override string XmlTagName { 
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "CommentsReferencePersistentObjectBases"; } 
		}

		/// <summary>
		/// XML tag name for this serializer's moniker.
		/// </summary>
		public override string MonikerTagName { 
			// An empty moniker tag means this relationship has no moniker form of its own.
			// TryCreateMonikerInstance then only finds monikers through derived serializers.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; } 
		}
		/// <summary>
		/// XML attribute name for this serializer's moniker.
		/// </summary>
		public override string MonikerAttributeName { 
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return string.Empty; } 
		}

		/// <summary>
		/// Overrides DomainRelationshipXmlSerializer.Read(SerializationContext, ModelElement, XmlReader).
		/// Reads a relationship.
		/// <para>All monikers resolved by serializationContext will be added to resolvedMonikers. Serializers should use SerializationContext.PushNewMonikers
		/// and PushExistingMonikers if they need to add monikers to this collection (for example, for a top-level relationship being written as its own root-level
		/// element, due to being mapped to an xml relationship element, or when writing it because it's a relationship whose source is not an element
		/// (for example, root relationships of diagrams)). Serializers should never remove monikers from resolvedMonikers, which
		/// is set with the current stored monikers on entry.</para>
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="element">ModelElement being deserialized. May be null for templated deserialization</param>
		/// <param name="reader">XML reader to read data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader) {
			if (serializationContext == null) { throw new global::System.ArgumentNullException("serializationContext"); }
			if (element == null) { throw new global::System.ArgumentNullException("element"); }
			if (reader == null) { throw new global::System.ArgumentNullException("reader"); }
			// Attributes are read first because they live on the opening tag. After the reader
			// moves into the children they can no longer be read.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed) {
				// An empty element has no child to name the target role player. The link is
				// therefore reported as dangling below.
				if (!reader.IsEmptyElement) {
					SerializationUtilities.SkipToFirstChild(reader);
					// Extension data is read before the role player, so those children must come
					// first in the XML.
					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The target role player is expected as the first child after any extensions.
					ReadTargetRolePlayer(serializationContext, element,  reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
						ReadElements(serializationContext, element, reader);
						// ReadElements did not consume this element. Reporting it and skipping it
						// guarantees the loop advances instead of spinning on the same node.
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				} else {
						dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CommentsReferencePersistentObjectBases");
				}
			}
			// Runs on every path, including failure and the empty element. The caller's reader is
			// always left past this relationship element.
			SerializationUtilities.Skip(reader);
		} // End Read

		/// <summary>
		/// Reads the child element(s) containing the role player of the target role.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader) {
			if (serializationContext == null) { throw new global::System.ArgumentNullException("serializationContext"); }
			if (element == null) { throw new global::System.ArgumentNullException("element"); }
			if (reader == null) { throw new global::System.ArgumentNullException("reader"); }
			Moniker rolePlayerMoniker = null;
			// The target role is typed PersistentObjectBase, so that class's serializer decides
			// which child tags name a role player.
			DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.PersistentObjectBase.DomainClassId);
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// MyComment is passed as the source role player. Its qualifier is used when the
				// target reference is relative.
				rolePlayerMoniker = classSerializer.TryCreateMonikerInstance(serializationContext, reader, ((CommentsReferencePersistentObjectBases)element).MyComment, CommentsReferencePersistentObjectBases.DomainClassId, element.Partition);
				if (rolePlayerMoniker != null)
				{
					// Only a moniker is stored here. The target element is bound later, when
					// monikers are resolved, so the target may appear later in the file.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, dratenix.Dsl.CommentsReferencePersistentObjectBases.SubjectDomainRoleId, rolePlayerMoniker);
					SerializationUtilities.Skip(reader);
					// Only the first child that yields a moniker is used. Any further children are
					// left for the loop in Read.
					break;
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					// Children that name no role player are reported and skipped, and the search
					// goes on with the next sibling.
					SerializationUtilities.Skip(reader);
				}
			}
			// Also reached when the reader ran out of elements or the context had already failed.
			if (rolePlayerMoniker == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "CommentsReferencePersistentObjectBases");
			}
		}
		/// <summary>
		/// Reads properties from the current xml element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="element">ModelElement the XML is being deserialized to.</param>
		/// <param name="reader">XmlReader positioned on the opening tag of the element whose properties are being read</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader) {
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Reads child element(s).
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="element">ModelElement being deserialized. May be null for templated deserialization</param>
		/// <param name="reader">XML reader to read data from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlReader reader) {
			base.ReadElements(serializationContext, element, reader);
		}		
		
		/// <summary>
		/// Overrides DomainRelationshipXmlSerializer.TryCreateInstance(SerializationContext, XmlReader, Partition).
		/// Attempts to create the correct instance of the relationship.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="reader">XmlReader being read from. </param>
		/// <param name="partition">Partition where instance should be created.</param>
		/// <returns>Null if this element is not applicable for this serializer.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition) {
			if (serializationContext == null) { throw new global::System.ArgumentNullException("serializationContext"); }
			if (reader == null) { throw new global::System.ArgumentNullException("reader"); }
			if (partition == null) { throw new global::System.ArgumentNullException("partition"); }
			 // False allows this class's own tag to match in addition to its derived tags.
			 return InternalTryCreateInstance(serializationContext, reader, partition, false);		
		}
		/// <summary>
		/// Overrides DomainRelationshipXmlSerializer.TryCreateDerivedInstance(SerializationContext, XmlReader, Partition).
		/// Attempts to create an instance of a derived class of this class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="reader">XmlReader being read from. </param>
		/// <param name="partition">Partition where instance should be created.</param>
		/// <returns>Null if this element is not applicable for a derived serializer.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition) {
			if (serializationContext == null) { throw new global::System.ArgumentNullException("serializationContext"); }
			if (reader == null) { throw new global::System.ArgumentNullException("reader"); }
			if (partition == null) { throw new global::System.ArgumentNullException("partition"); }
			// Only tags of derived relationships may match here. The "as" cast yields null when
			// the created element is not a link.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink; 
		}
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly) {
			ModelElement retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
				string localName = reader.LocalName;
				// Uses the same current-culture comparison as the lookup tables below, so a tag
				// matches in both places or in neither.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0) {
					retVal = this.CreateInstance(serializationContext, reader, partition);
				} else  {
					// Checks for serializers of derived classes
					if (derivedClasses == null) {
						// Built lazily on the first tag that is not this serializer's own. The
						// table stays until Reset clears it.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					// A tag with no entry leaves retVal null, which tells the caller this
					// serializer does not apply.
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null) {
						CommentsReferencePersistentObjectBasesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentsReferencePersistentObjectBasesSerializer;
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}		
				}
			}
			return retVal;					
		}
		/// <summary>
		/// Creates an instance of the element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="reader">XmlReader being read from. </param>
		/// <param name="partition">Partition where instance should be created.</param>
		/// <returns>new instance</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, Partition partition) {
			// Both role players are placeholders because neither end is known yet. The source
			// comes from the enclosing element and the target from the moniker set in
			// ReadTargetRolePlayer.
			return new CommentsReferencePersistentObjectBases(partition, new RoleAssignment[] { RoleAssignment.CreatePlaceholderRoleAssignment(dratenix.Dsl.CommentsReferencePersistentObjectBases.MyCommentDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(dratenix.Dsl.CommentsReferencePersistentObjectBases.SubjectDomainRoleId) });
		}
		
		/// <summary>
		/// Build the table of serializers for derived classes of this class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the elements.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory used to find serializers for derived classes of this class</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(CommentsReferencePersistentObjectBases.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassCollection = rootDomainClass.AllDescendants;
			if (derivedClassCollection != null) {
				foreach (DomainClassInfo domainClass in derivedClassCollection) {
					global::System.Type implementationClass = domainClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are never offered for
					// creation.
					if (!implementationClass.IsAbstract) {
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id);
						if (derivedSerializer != null) {
							string derivedTag = derivedSerializer.XmlTagName;
							// Serializers with no tag cannot be matched and are left out.
							if (!string.IsNullOrEmpty(derivedTag)) {
								// Add throws ArgumentException if two concrete descendants share a
								// tag under current-culture comparison. Tags must be unique in
								// this hierarchy.
								derivedClasses.Add(derivedTag, domainClass);
							}
						}
					}
				}
			}	
		}	
		/// <summary>
		/// Attempts to read a moniker into its necessary format.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="reader">XmlReader being read from. </param>
		/// <param name="sourceRolePlayer">ModelElement that is the source of the relationship containing the moniker.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship the moniker represents.</param>
		/// <param name="partition">Partition where model element should be created.</param>
		/// <returns>A moniker instance. null if moniker is not found.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			if (serializationContext == null) { throw new global::System.ArgumentNullException("serializationContext"); }
			if (reader == null) { throw new global::System.ArgumentNullException("reader"); }
			if (sourceRolePlayer == null) { throw new global::System.ArgumentNullException("sourceRolePlayer"); }
			if (partition == null) { throw new global::System.ArgumentNullException("partition"); }
			Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
				string localName = reader.LocalName;
				// The direct branch leads to CreateMonikerInstance, which throws. Only a derived
				// serializer's moniker tag can produce a moniker here.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0) {
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				} else  {
					// Checks for serializers of derived classes
					if (derivedClassMonikers == null) {
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null) {
						CommentsReferencePersistentObjectBasesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CommentsReferencePersistentObjectBasesSerializer;
						// Dispatches to the derived serializer so that its own moniker format is
						// used.
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}		
				}
			}
			return retVal;	
		}
		/// <summary>
		/// Creates a moniker instance.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="reader">XmlReader being read from. </param>
		/// <param name="sourceRolePlayer">ModelElement that is the source of the relationship containing the moniker.</param>
		/// <param name="relDomainClassId">DomainClassId of the relationship the moniker represents.</param>
		/// <param name="partition">Partition where model element should be created.</param>
		/// <returns>moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, global::System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
			// This relationship has no moniker format of its own, so reaching this path is an
			// error.
			throw new System.NotSupportedException();
		}
	
		/// <summary>
		/// Build the table of serializers for derived classes of this class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the elements.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory used to find serializers for derived classes of this class</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(CommentsReferencePersistentObjectBases.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClassCollection = rootDomainClass.AllDescendants;
			if (derivedClassCollection != null) {
				foreach (DomainClassInfo domainClass in derivedClassCollection) {
					// Unlike the instance table, abstract descendants are not skipped. A moniker
					// only refers to an element and does not create one.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id);
					if (derivedSerializer != null) {
						string derivedTag = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedTag)) {
							// Duplicate moniker tags among descendants make Add throw
							// ArgumentException.
							derivedClassMonikers.Add(derivedTag, domainClass);
						}
					}
				}
			}
		}
		#endregion
		#region Serialization routines
		/// <summary>
		/// Writes moniker to writer as a nested XML element of this serializer.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serializes the monikers.</param>
		/// <param name="element">Element to be converted into a moniker.</param>
		/// <param name="writer">XmlWriter that is processing the xml</param>
		/// <param name="sourceRolePlayer">ModelElement that is the source of the relationship containing the moniker.</param>
		/// <param name="relSerializer">DomainRelationshipXmlSerializer that should be used to convert element into moniker. Usually the same as the serializer calling this method.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
			// Reports an error through the context instead of writing anything, so no reference to
			// this link is ever emitted.
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "CommentsReferencePersistentObjectBases");
		}
		/// <summary>
		/// Writes an instance of CommentsReferencePersistentObjectBases in Xml format to the XmlWriter provided.  This should be a complete xml document.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="element">ModelElement being serialized to Xml.</param>
		/// <param name="writer">Xml Writer to write data to.</param>
		/// <param name="rootElementSettings">Information about how this relationship should be serialized as a root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer, RootElementSettings rootElementSettings) {
			// This relationship is never written as a root element. Any such request throws.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Writes properties as xml attributes of element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="element">ModelElement whose properties are being serialized.</param>
		/// <param name="writer">XmlWriter being written to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer) {
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		/// <summary>
		/// Writes child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="element">ModelElement being serialized to Xml.</param>
		/// <param name="writer">XmlWriter being written to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, global::System.Xml.XmlWriter writer) {
			base.WriteElements(serializationContext, element, writer);
		}		
		/// <summary>
		/// Calculates the qualified name of an element
		/// <para>This value will be the qualified name used when an element is written, and will be the value
		/// returned from a Name Provider.</para>
		/// </summary>
		/// <param name="directory">Directory used to get serializers</param>
		/// <param name="element">ModelElement being serialized to Xml.</param>
		/// <returns>Fully qualified name, or string.Empty.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
			if (directory == null) { throw new global::System.ArgumentNullException("directory"); }
			if (element == null) { throw new global::System.ArgumentNullException("element"); }
			CommentsReferencePersistentObjectBases relElement = element as CommentsReferencePersistentObjectBases;
			// The name is taken from the source end (MyComment), because a link has no name of its
			// own.
			ModelElement sourceRolePlayer = relElement.MyComment;
			if (sourceRolePlayer != null) {
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			// Returned when the link has no source role player yet, for example while its
			// placeholders are still unresolved.
			return string.Empty;	
		}
		/// <summary>
		/// Gets the qualifier for the monikers created by this serializer.
		/// </summary>
		/// <remarks>This is only valid for templates as root templated elements (e.g., CustomSerializedElement, EmbeddedStreamReference
		/// may have empty qualifiers), and the element parameter will always be null.</remarks>
		/// <param name="directory">Directory used to get serializers</param>
		/// <param name="element">Can be null.</param>
		/// <returns>Moniker qualifier that will prefix all monikers generated by this serializer.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
			if (directory == null) { throw new global::System.ArgumentNullException("directory"); }
			if (element == null) { throw new global::System.ArgumentNullException("element"); }
			CommentsReferencePersistentObjectBases relElement = element as CommentsReferencePersistentObjectBases;
			// As with the qualified name, the qualifier comes from the source end.
			ModelElement sourceRolePlayer = relElement.MyComment;
			if (sourceRolePlayer != null) {
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceSerializer.GetMonikerQualifier (directory, sourceRolePlayer);
			}
			return string.Empty;	
		}
		/// <summary>
		/// Find the model element corresponding to the xml element the reader is positioned at.
		/// <para>Adds referenced model elements to resolvedMonikers.</para>
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element.</param>
		/// <param name="sourceElement">ModelElement to use as a parent for resolving moniker.</param>
		/// <param name="domainClassId">Domain Class of moniker to find.</param>
		/// <param name="monikerString">String of moniker to find.</param>
		/// <param name="store">Current store</param>
		/// <returns>Filled in moniker.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store) {
			if (serializationContext == null) { throw new global::System.ArgumentNullException("serializationContext"); }
			if (sourceElement == null) { throw new global::System.ArgumentNullException("sourceElement"); }
			// An empty moniker string is rejected like null, and both raise ArgumentNullException.
			if (string.IsNullOrEmpty(monikerString)) { throw new global::System.ArgumentNullException("monikerString"); }
			if (store == null) { throw new global::System.ArgumentNullException("store"); }
			MonikerKey key = null;
			// A fully qualified moniker is used unchanged, and the source element's qualifier is
			// ignored.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString)) {	// A fully qualified moniker
				key = new MonikerKey(monikerString, CommentsReferencePersistentObjectBases.DomainClassId, domainClassId, store);
			} else {// Need to construct the qualifier
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer.GetMonikerQualifier (serializationContext.Directory, sourceElement);
				// A relative moniker gets the source's qualifier as a prefix. For qualifier "M1"
				// and moniker "Obj" the key becomes "M1/Obj".
				key = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", sourceQualifier, monikerString), CommentsReferencePersistentObjectBases.DomainClassId, domainClassId, store);
			}		
			return new Moniker(key, store);		
	
		}

		/// <summary>
		/// Returns a string containing a valid reference to target element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext used to serialize the element (not used, reserved).</param>
		/// <param name="sourceElement">ModelElement that is the source of the relationship containing the reference (not used, reserved).</param>
		/// <param name="targetElement">ModelElement whose qualified reference is to be serialized.</param>
		/// <returns>string containing an Xml attribute reference to the element.</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement) {
			if (serializationContext == null) { throw new global::System.ArgumentNullException("serializationContext"); }
			if (sourceElement == null) { throw new global::System.ArgumentNullException("sourceElement"); }
			if (targetElement == null) { throw new global::System.ArgumentNullException("targetElement"); }
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string qualifiedName = targetSerializer.CalculateQualifiedName (serializationContext.Directory, targetElement);
			string qualifiedContext = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// Without a qualifier on the target there is no prefix to strip, so the full name is
			// written.
			if (!string.IsNullOrEmpty(qualifiedContext))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = sourceSerializer.GetMonikerQualifier (serializationContext.Directory, sourceElement);
				// A name is only shortened when source and target share a qualifier. This is the
				// inverse of the prefixing in MonikerizeReference.
				if (string.Compare(qualifiedContext, qualifier, StringComparison.CurrentCulture) == 0)
				{
					// The "+ 1" also drops the "/" separator. For "M1/Obj" with qualifier "M1",
					// Substring(3) gives "Obj".
					string storedMoniker = qualifiedName.Substring(qualifiedContext.Length + 1);
					// A remainder that itself looks fully qualified would be read back unprefixed,
					// so the full name is kept in that case.
					if (!SimpleMonikerResolver.IsFullyQualified(storedMoniker))
					{
						qualifiedName = storedMoniker;
					}
				}
			}
			return qualifiedName;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets a value indicating whether this serializer serializes IDs
		/// .
		/// </summary>
		public override bool SerializesId {
			// No Id attribute is written or expected for this link. It is identified only through
			// its role players.
			get { return false; }
		}
		/// <summary>
		/// Gets a value indicating whether SerializeReference produces a serialization useable outside the context of the store.
		/// Can be used by property descriptor to allow cut and past operations between two stores.
		/// </summary>
		public override bool UsesFullForm {
			// False means SerializeReference may emit the short, qualifier-relative form shown
			// above, which only resolves within the same store.
			get  { return false; }
		}
		#endregion
		#region Private fields
		/// <summary>
		/// Built on first use and cleared by Reset. Keyed by XML tag, compared with current-culture
		/// rules.
		/// </summary>
		private  Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Built separately from derivedClasses because it is keyed by moniker tag and keeps
		/// abstract descendants.
		/// </summary>
		private  Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
	}
}
