/*
 * Reads one PersistentObjectModelHasPersistentObjects link from XML for a Visual Studio modeling
 * store, and supplies the name and identity hooks that the serializer directory asks of it.
 * TryCreateInstance or TryCreateDerivedInstance first builds an empty link whose two roles hold
 * placeholders, choosing this class or a registered descendant by the element's local name. Read
 * then consumes that element and attaches the nested PersistentObject as the target role player.
 * Two lazily built dictionaries, one keyed by XML tag and one by moniker tag, are cached on the
 * instance until Reset clears them. Writing the link in full form and creating it from a moniker
 * both throw NotSupportedException, and WriteMoniker only logs a message.
 */
#pragma warning disable 429, 1591

namespace dratenix.Dsl
{
	#region Serializer class
	/// <summary>
	/// Serializer provider for the PersistentObjectModelHasPersistentObjects relationship.
	/// </summary>
	public class PersistentObjectModelHasPersistentObjectsSerializer : global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Attribute and element name constant definitions

		#endregion

		#region Lookup tables
		/// <summary>
		/// Maps the XML tag name of each non-abstract descendant of this relationship to its domain
		/// class. It stays null until InternalTryCreateInstance first meets a tag other than this
		/// class's own, and Reset sets it back to null.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag names of descendants to their domain classes, built lazily by
		/// TryCreateMonikerInstance. Descendants whose serializer returns an empty MonikerTagName,
		/// as this class does, are left out.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructor, Reset method
		/// <summary>
		/// PersistentObjectModelHasPersistentObjectsSerializer Constructor
		/// </summary>
		public PersistentObjectModelHasPersistentObjectsSerializer()
			: base()
		{
		}
		/// <summary>
		/// Dropping both tables makes the next lookup rebuild them from whatever domain data
		/// directory and serializer directory are then in use, instead of keeping entries from an
		/// earlier load.
		/// </summary>
		public override void Reset ()
		{
			base.Reset ();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Type-specific methods
		#region XmlTagName property
		/// <summary>
		/// Returns the element name to use in the serialization file.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// InternalTryCreateInstance matches this against the reader's local name with
				// StringComparison.CurrentCulture, which is case-sensitive, so the casing in the
				// file must be exactly this.
				return "persistentObjectModelHasPersistentObjects";
			}
		}
		#endregion

		#region MonikerTagName and MonikerAttributeName properties
		/// <summary>
		/// Returns the element used to store information on the represented element when the element is stored elsewhere (usually in another file).
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty moniker tag means no element can select this class in the direct branch
				// of TryCreateMonikerInstance. The derived moniker table also skips any serializer
				// that returns an empty tag.
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns the attribute used in the nested element to store the element ID of the represented element.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Also empty, since no moniker form of this link is written; WriteMoniker reports
				// an error instead.
				return string.Empty;
			}
		}
		#endregion

		#region Read methods
		/// <summary>
		/// Sets the current state from a serialized representation.
		/// </summary>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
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
			// Attributes are read first. If reading them marks the context failed, the nested
			// content is not read and only the final Skip runs.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <persistentObjectModelHasPersistentObjects/> has no
				// child to carry the PersistentObject, so the link is reported as dangling instead
				// of being read.
				if (!reader.IsEmptyElement)
				{
					// Moves the reader onto the first child, so that extensions, the target role
					// player and then the remaining nested elements are read in that order.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The target PersistentObject must come before any other nested element.
					// ReadTargetRolePlayer reports and skips every element it cannot turn into a
					// PersistentObject until it finds one.
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					// Elements left after the target are offered to ReadElements. Any element the
					// reader is still on when it returns is reported as unexpected and skipped,
					// one per pass, until the reader leaves elements, reaches end of file, or the
					// context fails.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
						{
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectModelHasPersistentObjects");
				}
			}
			// Runs on every path, including after a failure and in the empty-element case, so the
			// reader is always advanced before control returns to the caller.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Deserializes the element on the target end of the given link into the given link instance.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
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
			// A single serializer for the PersistentObject class is fetched before the loop and
			// asked to recognize each child element in turn.
			global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.PersistentObject.DomainClassId);
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				// Returns null when the current child's tag is not one this serializer recognizes.
				// That child is then reported as unexpected and skipped, and the next sibling is
				// tried.
				targetRolePlayer = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// CreateInstance gave the link a placeholder for this role; here the
					// placeholder is replaced by the newly created element.
					global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as global::Microsoft.VisualStudio.Modeling.ElementLink, dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectDomainRoleId, targetRolePlayer);
					// The serializer is looked up again by the created element's own class, so a
					// derived PersistentObject is read by its own serializer rather than by the
					// one fetched above.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer specificSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					specificSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only the first recognized child becomes the target; any later elements are
					// left for the ReadElements loop in Read.
					break;
				}
				dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
			// Also true when the loop never ran, for example when the context had already failed
			// or the reader was not on an element, so those cases are reported as a dangling
			// relationship too.
			if (targetRolePlayer == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectModelHasPersistentObjects");
			}
		}

		/// <summary>
		/// Deserializes properties represented as XML attributes from the given XML reader into the given element instance.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Deserializes all nested elements of the given element from the current position of the given XML reader.
		/// </summary>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion

		#region Instance creation methods

		/// <summary>
		/// Tries to create an instance of the domain class represented by this serializer, returning true if successful and false otherwise.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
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
			// Passing false lets the element match either this class's own tag or the tag of a
			// registered descendant.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Tries to create an instance of a domain class derived from the domain class represented by this serializer, returning true if successful and false otherwise.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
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

			// Passing true ignores this class's own tag, so only a registered descendant can
			// match. The as-cast turns any created element that is not an ElementLink into null.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as global::Microsoft.VisualStudio.Modeling.ElementLink;
		}

		private global::Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			global::Microsoft.VisualStudio.Modeling.ModelElement element = null;
			// Nothing is created unless the context has not failed and the reader sits on an
			// element. In every other case null is returned, and this method does not move the
			// reader.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// Example: on <persistentObjectModelHasPersistentObjects> with derivedTypesOnly
				// false, the own tag matches and a new link is made here. With derivedTypesOnly
				// true, or on any other tag, the descendant table decides.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct a lookup table to decide quickly whether the
					// xml element can be represented by any derived type
					if (derivedClasses == null)
					{
						// Built at most once between Resets, using the domain data directory of
						// the partition passed on that first call; later calls reuse the same
						// table whatever partition they pass.
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag missing from the table leaves element null, and that null is what the
					// caller receives.
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The descendant's serializer is cast to this serializer type so that its
						// protected CreateInstance can be called; that override then builds the
						// descendant's own link.
						PersistentObjectModelHasPersistentObjectsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PersistentObjectModelHasPersistentObjectsSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// <see cref="FactoryCreateMethod" />
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both ends start as placeholders. The PersistentObject end is filled by
			// ReadTargetRolePlayer, while nothing in this class fills the PersistentObjectModel
			// end. The reader and context are not used here.
			return new dratenix.Dsl.PersistentObjectModelHasPersistentObjects(partition, new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectModelDomainRoleId), global::Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectDomainRoleId) });
		}

		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Keys use a culture-sensitive comparer, matching the comparison used for this class's
			// own tag. Add throws ArgumentException if two descendants share a tag name.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(dratenix.Dsl.PersistentObjectModelHasPersistentObjects.DomainClassId);
			// When AllDescendants is null the table stays empty but non-null, so every later
			// lookup misses without rebuilding it.
			global::System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = baseClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					global::System.Type type = derivedClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are left out, and
					// elements carrying them are treated as unknown.
					if (!type.IsAbstract)
					{
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string tagName = derivedSerializer.XmlTagName;
							// Serializers with a null or empty tag cannot be matched by element
							// name and are skipped.
							if (!string.IsNullOrEmpty(tagName))
							{
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Moniker creation methods
		/// <summary>
		/// Tries to create a partial element of the domain class represented by this serializer
		/// by instantiating the identifier serialized in the form of a Moniker
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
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
			global::Microsoft.VisualStudio.Modeling.Moniker monikerInstance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// This class's MonikerTagName is empty while an element's local name is not, so
				// here the direct branch never matches and the derived table decides. A descendant
				// serializer that overrides MonikerTagName can match directly.
				if (string.Compare(localName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					monikerInstance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Construct a lookup table to decide quickly whether the xml element
					// can be represented by any derived type
					if (derivedClassMonikers == null)
					{
						// Built at most once between Resets, like the XML tag table, from the
						// directory of the partition passed on that first call.
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						PersistentObjectModelHasPersistentObjectsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PersistentObjectModelHasPersistentObjectsSerializer;
						// A matching tag is handed to the descendant's CreateMonikerInstance; a
						// tag that does not match returns null.
						monikerInstance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerInstance;
		}

		/// <summary>
		/// <see cref="FactoryCreateMethod" />
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Any call to this implementation throws; links of this relationship are read only in
			// full form through Read.
			throw new global::System.NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Unlike the XML tag table, abstract descendants are not filtered out here; only a
			// null serializer or an empty moniker tag excludes a class. Duplicate moniker tags
			// make Add throw ArgumentException.
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(dratenix.Dsl.PersistentObjectModelHasPersistentObjects.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = baseClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region Write methods
		/// <summary>
		/// Sets the serialized representation to a moniker for the specified element.
		/// </summary>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// Writes nothing to the writer; it only records, through the context's messages, that
			// this relationship cannot be stored as a moniker.
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PersistentObjectModelHasPersistentObjects");
		}

		/// <summary>
		/// Sets the serialized representation to match an element.
		/// </summary>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Saving this link in full form is not supported by this serializer, and every call
			// throws.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Serializes properties represented as XML attributes onto the given XML writer.
		/// </summary>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Serializes all nested elements of the element onto the current position of the given XML writer.
		/// </summary>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion

		#region Identity and MonikerXmlSerializer helper methods
		/// <summary>
		/// <see cref="GetQualifiedNameMethod" />
		/// </summary>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			// The link's qualified name is that of its PersistentObjectModel end, computed by the
			// serializer registered for that element's actual class. A link with no source element
			// yields an empty string.
			dratenix.Dsl.PersistentObjectModelHasPersistentObjects castedElement = element as dratenix.Dsl.PersistentObjectModelHasPersistentObjects;
			global::Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = castedElement.PersistentObjectModel;
			if (rolePlayer != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// <see cref="GetMonikerQualifierMethod" />
		/// </summary>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null)
			{
				throw new global::System.ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}
			// Follows the same route as CalculateQualifiedName, taking the qualifier from the
			// serializer of the PersistentObjectModel end, or returning an empty string when that
			// end is unset.
			dratenix.Dsl.PersistentObjectModelHasPersistentObjects castedElement = element as dratenix.Dsl.PersistentObjectModelHasPersistentObjects;
			global::Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = castedElement.PersistentObjectModel;
			if (rolePlayer != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				return rolePlayerSerializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// <see cref="SerializesIdMethod" />
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Reports that this link carries no Id of its own in the file.
				return false;
			}
		}

		/// <summary>
		/// <see cref="GetQualifiedNameMethod" />
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
#pragma warning restore 429, 1591
