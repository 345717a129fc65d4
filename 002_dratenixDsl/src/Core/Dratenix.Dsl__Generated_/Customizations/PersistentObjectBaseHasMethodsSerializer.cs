namespace dratenix.Dsl
{
	/// <summary>
	/// Serializer for DomainRelationship PersistentObjectBaseHasMethods.
	/// </summary>
	public class PersistentObjectBaseHasMethodsSerializer : global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Constructor, domain model reflection.
		/// <summary>
		/// Creates a new instance of PersistentObjectBaseHasMethodsSerializer class.
		/// </summary>
		public PersistentObjectBaseHasMethodsSerializer()
			: base()
		{
		}

		// Hashtable constructed to handle calls to the following methods with a derived xml tag name:
		// TryCreateDerivedInstance
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		// Hashtable constructed to handle calls to the following methods with derived xml tag names:
		// TryCreateMonikerInstance
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Resets the generated part of the XmlSerializer state. 
		/// </summary>
		public override void Reset()
		{
			// The base state is reset before this serializer's own tables are dropped.
			base.Reset();
			// Both lookup tables are dropped so they are rebuilt from the current directory on
			// next use.
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion // Constructor, domain model reflection.

		#region XML Schema definition.
		/// <summary>
		/// The name of xml tag used for serializing instances of domain class.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This tag is compared with reader.LocalName, case-sensitively, when loading.
				// Changing it stops existing files from matching this relationship.
				return "persistentObjectBaseHasMethods";
			}
		}

		/// <summary>
		/// Gets the tag name used for serializing monikers for this relationship.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// With an empty moniker tag, derived-moniker tables built from this serializer
				// skip it.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the attribute name used for serializing the moniker for
		/// the specified role.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion // XML Schema definition.

		#region Instance deserialization.
		/// <summary>
		/// Reads relationship instance from current xml node
		/// of the supplied xml reader.
		/// Upon successful completion the current xml element has been
		/// consumed completely, otherwise calls to serialization
		/// messages will be made.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being deserialized.</param>
		/// <param name="reader">Xml reader being used to read the instance from.</param>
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

			// Read all properties from the xml element's attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Children are read only if the attributes were read without failure. The final Skip
			// below runs in either case, so the reader always ends past this element.
			if (!serializationContext.Result.Failed)
			{
				// An empty element cannot hold a target role player, so the link is reported as
				// dangling and no children are read.
				if (!reader.IsEmptyElement)
				{
					//skip to the first child element of role player
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// Read Extensions
					global::dratenix.Dsl.dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				
					// Read Target Role Player (represented as a nested xml element)
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// This loop ends only when the reader leaves element nodes or the result
					// fails. Each pass must therefore consume at least one element, either through
					// ReadElements or through the Skip below.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						// Read related domain relationships (represented as nested xml elements).
						this.ReadElements(serializationContext, element, reader);

						// Check for unexpected xml nodes
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							// This is not an expected element.
							// Report a warning that we will skip the element and continue.
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Without this Skip, an unexpected element would stay current and the
							// loop would never end.
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// We are dealing with a dangling relationship.
					dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectBaseHasMethods");
				}
			}

			// Skip to next element at higher level to jump over whatever has been left unprocessed in this element
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads target role player object from xml element and sets it as the
		/// target role player on the parent link. Doesn't ensure successful
		/// completion of the operation.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being deserialized.</param>
		/// <param name="reader">Xml reader being used to read the instance from.</param>
		protected virtual void ReadTargetRolePlayer(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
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

			global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer = null;
			// This serializer is looked up once, before the loop, and reused for every candidate
			// element.
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.Method.DomainClassId);
			// Elements that cannot be created as a Method, or one of its descendants, are skipped
			// with a warning until one succeeds. Only the first successful element becomes the
			// target role player.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Try to create an instance from the Current element and deserialize it
				targetRolePlayer = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{					
					// Set the target role player on the parent link.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as global::Microsoft.VisualStudio.Modeling.ElementLink, global::dratenix.Dsl.PersistentObjectBaseHasMethods.MethodDomainRoleId, targetRolePlayer);

					// Deserialize the target role player
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer modelElementSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					// TryCreateInstance may return a class derived from Method. The serializer for
					// its actual class is used so that the derived properties are read too.
					modelElementSerializer.Read(serializationContext, targetRolePlayer, reader);
					// A link has exactly one target, so any later sibling elements are left for
					// the loop in Read. That loop hands them to ReadElements or skips them as
					// unexpected.
					break;
				}
				
				// Report a warning that we will skip the element.
				dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}

			// If no target role player has been found then report a dangling relationship error
			if (targetRolePlayer == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectBaseHasMethods");
			}
		}

		/// <summary>
		/// Reads the properties of the relationship from the attributes of the xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being deserialized.</param>
		/// <param name="reader">Xml reader being used to read the instance from.</param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Call base class before
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Reads the nested child elements of the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being deserialized.</param>
		/// <param name="reader">Xml reader being used to read the instance from.</param>
		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Call base class before
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion // Instance deserialization.

		#region Concrete derived class deserialization.
		/// <summary>
		/// Attempts to create and read the specified concrete derived type instance from the current
		/// xml element of supplied xml reader.
		/// Returns null if serialization does not result in creation
		/// of instance of type DomainRelationship or it's derived type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader being used to read the instance from.</param>
		/// <param name="partition">Parition in which to create the instance.</param>
		/// <returns>Instance of type DomainRelationship or derived, or null.</returns>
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

			// Passing false lets the element match either this relationship's own tag or a derived
			// tag.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Attempts to create an instance of a derived relationship type from the current
		/// xml element of supplied xml reader. Returns null if no derived type matches.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader being used to read the instance from.</param>
		/// <param name="partition">Parition in which to create the instance.</param>
		/// <returns>Instance of derived relationship type, or null.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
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

			// Only the derived tags are tried here. The result is returned as an ElementLink,
			// which is null when nothing matched.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}

		// Creation helper
		private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			global::Microsoft.VisualStudio.Modeling.ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Create relationship instance only if it matches the current xml tag
				string xmlTagName = reader.LocalName;

				// The comparison is culture-aware and case-sensitive, the same as the comparer of
				// the derived-class table. When derivedTypesOnly is true, this serializer's own
				// tag is never matched and only the lookup table is consulted.
				if (!derivedTypesOnly && string.Compare(xmlTagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					// Current xml element matches this serializer's relationship, create new root
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct hashtable only if required.
					if (this.derivedClasses == null)
					{
						// The table is built once on first need and kept until Reset clears it.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// Create derived class instance only if the current xml element matches a derived
					// relationship type.
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					// A tag missing from the table leaves newElement null, so the caller sees no
					// match rather than an error.
					if (this.derivedClasses.TryGetValue(xmlTagName, out domainClassInfo) && domainClassInfo != null)
					{
						// The registered serializer for the derived class must itself derive from
						// this class, or the cast gives null. CreateInstance is then called on
						// that serializer so that the derived relationship type, not this one, is
						// created.
						dratenix.Dsl.PersistentObjectBaseHasMethodsSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as dratenix.Dsl.PersistentObjectBaseHasMethodsSerializer;
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			// Null when the context has failed, the reader is not on an element, or the tag
			// matches neither this relationship nor a concrete derived one.
			return newElement;
		}

		/// <summary>
		/// Creates new instance of an element assuming that reader is positioned
		/// on xml node representing this element or it's element of derived type.
		/// The xml tag name is already verified for sanity by the caller.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader being used to read the instance from.</param>
		/// <param name="partition">Parition in which to create the instance.</param>
		/// <returns>New element from the partition.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Create relationship instance with placeholder source and target on the partition
			return new global::dratenix.Dsl.PersistentObjectBaseHasMethods (
				partition,
				new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] 
				{ 
					global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::dratenix.Dsl.PersistentObjectBaseHasMethods.PersistentObjectBaseDomainRoleId), 
					global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(global::dratenix.Dsl.PersistentObjectBaseHasMethods.MethodDomainRoleId) 
				}
			);
		}

		/// <summary>
		/// Construct the hashtable of xml tag names to DomainClassInfo objects. This
		/// is called from methods that handle derived classes (TryCreateInstance and
		/// TryCreateDerivedInstance).
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// This comparer must stay in line with the string.Compare call in
			// InternalTryCreateInstance, or a tag could match in one place and not the other.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.PersistentObjectBaseHasMethods.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerived = domainClass.AllDescendants;
			if (null != allDerived)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in allDerived)
				{
					global::System.Type derivedType = derivedDomainClass.ImplementationClass;

					// If the derived domain class maps to an abstract C# class then do not consider it 
					if (derivedType.IsAbstract == false)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							
							// Descendants whose serializer has an empty tag cannot be matched by
							// name and are left out. For example, three descendants, one abstract
							// and one with an empty tag, give a table of one entry.
							if (string.IsNullOrEmpty(tagName) == false)
							{
								// Add throws on a duplicate key, so two concrete descendants with
								// the same tag name make the first lookup fail.
								this.derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}
		#endregion // Concrete derived class deserialization.

		#region Moniker deserialization.
		/// <summary>
		/// Attempts to create and read the specified concrete derived type moniker from the current
		/// xml element of supplied xml reader.
		/// Returns null if serialization does not result in creation
		/// of instance of type Moniker or it's derived type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader being used to read the moniker from.</param>
		/// <param name="sourceRolePlayer">The source role player at the parent
		/// end of the link.</param>
		/// <param name="relDomainClassId">Relationship's domain class Id.</param>
		/// <param name="partition">Partition in which to create the instance.</param>
		/// <returns>Instance of type Moniker or derived, or null.</returns>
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

			global::Microsoft.VisualStudio.Modeling.Moniker newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// A tag that matches here is passed to CreateMonikerInstance, which in this class
				// throws NotSupportedException. Only a derived serializer that overrides it can
				// return a moniker.
				string xmlTagName = reader.LocalName;
				// Create moniker instance only if it matches the current xml tag
				if (string.Compare(xmlTagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					// Current xml element matches this serializer's moniker tag
					newElement = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Construct hashtable only if required.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					// Create derived class moniker only if the current xml element matches a derived
					// relationship type.
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTagName, out domainClassInfo) && domainClassInfo != null)
					{
						// The same rule as for instances applies: the derived class's serializer
						// must derive from this class for the cast to succeed.
						dratenix.Dsl.PersistentObjectBaseHasMethodsSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as dratenix.Dsl.PersistentObjectBaseHasMethodsSerializer;
						newElement = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			// Null when the context has failed, the reader is not on an element, or no moniker tag
			// matched.
			return newElement;
		}

		/// <summary>
		/// Creates new moniker assuming that reader is positioned on xml node
		/// representing this moniker or its moniker of derived type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader being used to read the element from.</param>
		/// <param name="sourceRolePlayer">Link's source role player.</param>
		/// <param name="relDomainClassId">Relationship's domain class Id.</param>
		/// <param name="partition">Partition in which to create the instance.</param>
		/// <returns>New moniker for the element being deserialized.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Not supported for this serializer.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Construct the hashtable of xml tag names to DomainClassInfo objects
		/// for monikers. This is called from methods that handle derived classes (TryCreateMonikerInstance)
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::dratenix.Dsl.PersistentObjectBaseHasMethods.DomainClassId);
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerived = domainClass.AllDescendants;
			if (null != allDerived)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass in allDerived)
				{
					// Unlike the instance table, abstract descendants are kept here, because a
					// moniker does not create an instance of the class.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
								
						if (string.IsNullOrEmpty(tagName) == false)
						{
							// Add throws if two descendants share a moniker tag name.
							this.derivedClassMonikers.Add(tagName, derivedDomainClass);
						}
					}
				}
			}
		}
		#endregion // Moniker deserialization.

		#region Instance serialization.
		/// <summary>
		/// Reports that this relationship cannot be serialized as a moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being serialized.</param>
		/// <param name="writer">Xml writer being used to write the instance to.</param>
		/// <param name="sourceRolePlayer">The relationship's source role player.</param>
		/// <param name="relSerializer">Relationship's serializer.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written to the writer. The failure is recorded only as a serialization
			// message on the context.
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PersistentObjectBaseHasMethods");
		}

		/// <summary>
		/// Writes an instance of relationship as a root xml tag.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being serialized.</param>
		/// <param name="writer">Xml writer being used to write the instance to.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Not supported for this serializer.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Writes properties of the relationship as xml attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being serialized.</param>
		/// <param name="writer">Xml writer being used to write the instance to.</param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Call base class before
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Writes the nested child elements of the relationship.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The instance of relationship being serialized.</param>
		/// <param name="writer">Xml writer being used to write the instance to.</param>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Call base class before
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion // Instance serialization.

		#region Serialization method overrides for managing element references
		/// <summary>
		/// Calculate qualified name for the instance being serialized. Helper function used for logging errors.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element being serialized.</param>
		/// <returns>Qualified name.</returns>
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

			// The element must be a PersistentObjectBaseHasMethods. Any other type makes the cast
			// give null and the next line throw.
			global::dratenix.Dsl.PersistentObjectBaseHasMethods hasMethodsElement = element as global::dratenix.Dsl.PersistentObjectBaseHasMethods;

			// Retrieve the source role player of the relationship
			global::Microsoft.VisualStudio.Modeling.ModelElement persistentObjectBase = hasMethodsElement.PersistentObjectBase;
			// The name is taken from the source role player. While the source is still unset, an
			// empty string is returned.
			if (persistentObjectBase != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(persistentObjectBase.GetDomainClass().Id);
				return serializer.CalculateQualifiedName(directory, persistentObjectBase);
			}
			return string.Empty;
		}

		/// <summary>
		/// Helper function used to get qualifier part of the moniker.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element being serialized.</param>
		/// <returns>Moniker qualifier.</returns>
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
		
			// The same precondition applies as in CalculateQualifiedName: the element must be a
			// PersistentObjectBaseHasMethods.
			global::dratenix.Dsl.PersistentObjectBaseHasMethods hasMethodsElement = element as global::dratenix.Dsl.PersistentObjectBaseHasMethods;

			// Retrieve the source role player of the relationship
			global::Microsoft.VisualStudio.Modeling.ModelElement persistentObjectBase = hasMethodsElement.PersistentObjectBase;
			// The qualifier is taken from the source role player and is empty when no source is
			// set.
			if (persistentObjectBase != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(persistentObjectBase.GetDomainClass().Id);
				return serializer.GetMonikerQualifier(directory, persistentObjectBase);
			}
			return string.Empty;
		}

		/// <summary>
		/// Gets a value indicating whether this serializer serializes the Id of the element.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No Id is written for links of this relationship.
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the full form of xml serialization is used.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}

		#endregion // Serialization method overrides for managing element references
	}
}
