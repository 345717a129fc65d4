/*
 * Reads and writes, through the Visual Studio modeling XML serialization framework, the link that
 * joins a PersistentObjectBase to one of its Property elements. On load, TryCreateInstance or
 * TryCreateDerivedInstance matches the current XML tag against this class's own tag or a cached
 * table of descendant tags, and builds a link whose role players are placeholders. Read then takes
 * the link's attributes, any extension data and the nested Property element, which becomes the
 * link's Property role player. Two lookup tables, one keyed by element tag and one by moniker tag,
 * are built on first use and dropped by Reset. Monikers and root-level writing are refused, and
 * qualified names and moniker qualifiers come from the PersistentObjectBase end.
 */
using System;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using System.Collections.Generic;

namespace dratenix.Dsl
{
	public class PersistentObjectBaseHasPropertiesSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Maps an XML tag name to a non-abstract descendant link class; null until the first tag
		/// lookup that misses this class's own tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag name to a descendant link class, abstract or not; null until the
		/// first moniker lookup needs it.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		public PersistentObjectBaseHasPropertiesSerializer()
			: base()
		{
		}

		/// <summary>
		/// Clearing both tables makes the next lookup rebuild them from the domain data directory
		/// and serializer directory passed at that time.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		// Properties
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "persistentObjectBaseHasProperties"; }
		}
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return String.Empty; }
		}
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return String.Empty; }
		}

		#region Read methods

		/// <summary>
		/// The reader must sit on this link's start element; on return it has been moved past the
		/// element, whether or not reading failed.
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

			// Attributes are read while the reader is still on the start element, because
			// SkipToFirstChild moves it off that node and its attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// A failure while reading attributes skips all child handling, but the reader is still
			// advanced past the element by the final Skip.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Properties are now attributes.  We could skip to the ModelElement childs, but in order
					// to be more tolerant of mixed schemas (i.e. element and attribute XML serialization), we only skip to first child.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extension data, if this element has any.
					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The target is read before the general loop, so the Property element is
					// expected to be the first element child; elements ahead of it are reported
					// and skipped inside ReadTargetRolePlayer.
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// The following while-loop allows us to read the children of this element in any
					// order or in mixed order.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// Works through the remaining child elements that the base class
						// recognises.
						this.ReadElements(serializationContext, element, reader);
					

						// Any element ReadElements leaves in place is reported and skipped, so the
						// loop always moves forward instead of stopping on the same node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty element has no nested Property, so the link has no target and is
					// reported as dangling.
					dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectBaseHasProperties");
				}
			}

			// If we didn't get to the end of the element, lets try to keep going.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Sets only the Property role on the link; the PersistentObjectBase role is not assigned
		/// in this method.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Read target role player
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

			ModelElement instance = null;
			// The Property serializer's TryCreateInstance accepts the Property tag and the tags of
			// its descendants, so a subclass element also yields an instance.
			DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(Property.DomainClassId);


			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Try attribute name first
				instance = instanceSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				// A non-null instance means the current tag was recognised; it is attached as the
				// link's Property role player before its contents are read.
				if (instance != null)
				{
			

					//Hook up the playedRole to the instance
					DomainRoleInfo.SetRolePlayer(element as ElementLink, PersistentObjectBaseHasProperties.PropertyDomainRoleId, instance);

					// Read the instance
					DomainClassXmlSerializer typeSerializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					// Reading through the serializer of the instance's actual class lets a
					// subclass read its own attributes and children, not just those of Property.
					typeSerializer.Read(serializationContext, instance, reader);

					// Only the first recognised element becomes the target; any later children are
					// left for the loop in Read.
					break;
				}
				else
				{
					// Skip leaf that didn't Read correctly
					dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			// Still null when the loop stopped without a match, for example on a failure, at end
			// of file or on a non-element node such as the closing tag.
			if (instance == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectBaseHasProperties");
			}
		}

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// root
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		// Methods
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// root
			base.ReadElements(serializationContext, element, reader);
		}
		/// <summary>
		/// Returns null, not an exception, when the current node is not a tag this serializer or a
		/// descendant serializer handles.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{ //"PersistentObjectBaseHasProperties"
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
		/// Matches descendant tags only, so an element carrying this class's own tag yields null
		/// here.
		/// </summary>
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
		/// Example: tag "persistentObjectBaseHasProperties" with derivedTypesOnly false creates
		/// this link directly; with derivedTypesOnly true, or any other tag, the descendant table
		/// decides.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// The comparison is culture-sensitive and case-sensitive, so a tag differing only
				// in letter case does not match.
				if (!derivedTypesOnly && String.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built once on first need and reused for every later element
					// until Reset.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassType = null;
					// An unknown tag leaves element null, which callers take to mean the node
					// belongs to some other type.
					if (this.derivedClasses.TryGetValue(tagName, out derivedClassType) && derivedClassType != null)
					{
						PersistentObjectBaseHasPropertiesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassType.Id) as PersistentObjectBaseHasPropertiesSerializer;
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Both role players start as placeholders; Read later supplies the Property role player
		/// from the nested element.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Make sure to use the correct construction rules for the link we're loading.
			return new PersistentObjectBaseHasProperties(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId),
					RoleAssignment.CreatePlaceholderRoleAssignment(PersistentObjectBaseHasProperties.PropertyDomainRoleId));
		}

		/// <summary>
		/// Only non-abstract descendants are listed, since only they can be instantiated from XML.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(PersistentObjectBaseHasProperties.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = baseClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendantDomainClassInfo in descendants)
				{
					Type descendantType = descendantDomainClassInfo.ImplementationClass;
					if (!descendantType.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendantDomainClassInfo.Id);
						if (descendantSerializer != null)
						{
							string tagName = descendantSerializer.XmlTagName;
							// Descendants with no serializer or no tag name are left out, so their
							// elements are never matched here.
							if (!String.IsNullOrEmpty(tagName))
							{
								// Dictionary.Add throws ArgumentException if two descendants
								// report the same tag name.
								this.derivedClasses.Add(tagName, descendantDomainClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as InternalTryCreateInstance, but matches moniker tags and
		/// takes the source role player and relationship id as well.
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (String.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on first need and kept until Reset, like the element table.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					DomainClassInfo derivedClassType = null;
					// An unmatched moniker tag leaves the result null.
					if (this.derivedClassMonikers.TryGetValue(tagName, out derivedClassType) && derivedClassType != null)
					{
						PersistentObjectBaseHasPropertiesSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassType.Id) as PersistentObjectBaseHasPropertiesSerializer;
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Relationships don't have monikers, so this method makes no sense.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are included here; only a non-empty
		/// moniker tag name decides whether a descendant is listed.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(PersistentObjectBaseHasProperties.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = baseClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendantDomainClassInfo in descendants)
				{
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendantDomainClassInfo.Id);
					if (descendantSerializer != null)
					{
						string monikerTagName = descendantSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(monikerTagName))
						{
							this.derivedClassMonikers.Add(monikerTagName, descendantDomainClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region Write methods
		/// <summary>
		/// Nothing is written; the refusal is reported through the serialization messages helper
		/// instead of by an exception thrown here.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Relationships don't have monikers.
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PersistentObjectBaseHasProperties");
		}

		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// PersistentObjectBaseHasProperties is always embedded in another element and can never be written as a root element, so this method makes no sense.
			throw new NotSupportedException();
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Root generated.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		// Methods
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Root generated.
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Delegates to the serializer of the PersistentObjectBase's actual class, so the link's
		/// name equals its embedding parent's; with no PersistentObjectBase set the result is an
		/// empty string.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Check parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			PersistentObjectBaseHasProperties relInst = element as PersistentObjectBaseHasProperties;

			// Embeddor: relInst.PersistentObjectBase
			ModelElement targetRolePlayer = relInst.PersistentObjectBase;
			if (targetRolePlayer != null)
			{
				DomainClassXmlSerializer targetRolePlayerSerializer = directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
				return targetRolePlayerSerializer.CalculateQualifiedName(directory, targetRolePlayer);
			}

			return String.Empty;
		}

		/// <summary>
		/// Like CalculateQualifiedName, the qualifier is borrowed from the PersistentObjectBase
		/// end, and an empty string is returned when that role player is unset.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// Check parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			PersistentObjectBaseHasProperties relInst = element as PersistentObjectBaseHasProperties;

			// Get target embedding (embeddor): relInst.PersistentObjectBase
			ModelElement targetRolePlayer = relInst.PersistentObjectBase;
			if (targetRolePlayer != null)
			{
				DomainClassXmlSerializer targetRolePlayerSerializer = directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
				return targetRolePlayerSerializer.GetMonikerQualifier(directory, targetRolePlayer);
			}

			return String.Empty;
		}

		/// <summary>
		/// False means the link's element is written and read without its own id.
		/// </summary>
		public override bool SerializesId { get { return false; } }

		/// <summary>
		/// Gets a value indicating whether serializer should use the full form of the serialization (used for serializing header-based embedding relationships).
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}

		#endregion

	}
}
