using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.Win32;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using dratenix;

namespace dratenix.Dsl
{
	/// <summary>
	/// Serializer AssociationSerializer for DomainRelationship Association.
	/// </summary>
	public partial class AssociationSerializer : PersistentRelationSerializer
	{
	
		#region Dictionaries for read/write intrinsic derived types
		/// <summary>
		/// Dictionary for deserializing derived element types.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Dictionary for round-trip deserializing derived monikers
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		/// <summary>
		/// Default constructor.
		/// </summary>
		public AssociationSerializer()
			: base()
		{
		}
		
        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            // The lookup tables are built from the serializer directory, so they are cleared here
            // and rebuilt on next use.
            base.Reset();
            // Reset dictionaries to force fresh construction next time
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

		#region XmlTagName / MonikerTag / IdAttribute overrides
		/// <summary>
		/// Gets the xml element tag name.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "Association";
			}
		}

		/// <summary>
		/// Gets the moniker element tag name.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "AssociationMoniker";
			}
		}

		/// <summary>
		/// Gets the id attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion XmlTagName / MonikerTag / IdAttribute overrides
	
		#region Deserialize methods

		/// <summary>
		/// Reads an instance of DomainRelationship Association and positions the
		/// reader on the next element.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="element">The ModelElement used as context for this serializer.</param>
		/// <param name="reader">An XmlReader, positioned on the XML element that represents this instance.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
			// Expected child order is extensions, then the target moniker as the first recognized
			// child, then other elements; this mirrors the order Write produces. An empty element
			// has no target and is reported as dangling. Whatever happens, the final Skip leaves
			// the reader after this element.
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
			// Read attributes on the current element
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If no read failures ...
			if (!serializationContext.Result.Failed)
			{
				// If the element is not empty ...
				if (!reader.IsEmptyElement)
				{
					// Skip past the current node and descend into the child element tree, if any
					SerializationUtilities.SkipToFirstChild(reader);

					// Deserialize extensions (not part of standard Dsl.Serializer)
					dratenix.Dsl.dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read the target role
					this.ReadTargetRolePlayer(serializationContext, element, reader);


					// Read embedded elements ...
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						#region Read Elements

						// Read sub-elements on the current element.
						this.ReadElements(serializationContext, element, reader);


						// If we are not at end of file, the serializer did not read everything that was there.  
						if (!serializationContext.Result.Failed  && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
                            dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip
							SerializationUtilities.Skip(reader);
						}

						#endregion
						
					}
				}
				else
				{
					// No relationship was specified -
                    dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Association");
				}
			}
			
			// Position the reader to the next element
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target role-player.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="element">The ModelElement used as context for this serializer.</param>
		/// <param name="reader">An XmlReader, positioned at the root of the role-player element tree.</param>
		protected override void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Check Parameters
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

			Moniker targetMoniker = null;
			// Any element that the PersistentObject serializer or one of its derived serializers
			// recognizes as a moniker is accepted as the target.
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(PersistentObject.DomainClassId);

			// Read the first child element.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Association is passed as the requesting relationship. Children before the first
				// recognized moniker are reported and skipped. The loop stops at the first match,
				// so later children are left for the element loop in Read.
				targetMoniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, ((Association)element).Source, Association.DomainClassId, element.Partition);
				if (targetMoniker != null)
				{// If we found a role-player, set the Reference for the current element.
					// Sets only the target role, and only as a moniker, which is resolved to an
					// element later.
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, Association.TargetDomainRoleId, targetMoniker);
					SerializationUtilities.Skip(reader);
					break;
				}
				else
				{// Report unknown role player.

					// Element was not recognized as a matching DomainRole.
                    dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

					// Skip
					SerializationUtilities.Skip(reader);
				}
			}
			// Also reached when the element had no child at all, so an Association without a
			// target moniker is always reported as dangling.
			if (targetMoniker == null)
			{
				// No valid role player was specified -
                dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "Association");
			}
		}
		#region Create element methods

		/// <summary>
		/// Create a <see cref="Association"/>. Return null if this
		/// serializer cannot create an element for the type of
		/// serialized data.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <param name="partition">The <see cref="Partition"/> in which the new instance should be created.</param>
		/// <returns>An element, or null if it cannot be created.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check Parameters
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

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
				
		/// <summary>
		/// Creates instance of a domain class in the specified partition if it's a type 
        /// derived from Association.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <param name="partition">The <see cref="Partition"/> in which the new instance should be created.</param>
		/// <returns>An element, or null if it cannot be created.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Check Parameters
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
			// The derived path never creates a plain Association; the result is returned as an
			// ElementLink.
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			// If there were no read failures and the reader is not 
			// at the end of the file and the first element, ...
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Get the element name
				string dataTag = reader.LocalName;
				// With derivedTypesOnly, this class's own tag is not matched, so
				// TryCreateDerivedInstance creates only subclasses. Tags compare under the current
				// culture.
				if (!derivedTypesOnly &&
					String.Compare(dataTag, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of this DomainClass
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct the lookup table if it's not already constructed
					if (this.derivedClasses == null)
					{
						// Built on first use and kept until Reset.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Look up the element name
					DomainClassInfo derivedClassInfo = null;
					// An unknown tag leaves the result null and the reader unmoved, so the caller
					// can try another serializer.
					if (this.derivedClasses.TryGetValue(dataTag, out derivedClassInfo) && derivedClassInfo != null)
					{
						// Get the xml serializer for the derived class		
						AssociationSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssociationSerializer;
						// Delegate create instance to derived deserializer
						element = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Actually does the work of deserializing the generated class.  
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <param name="partition">The <see cref="Partition"/> in which the new instance should be created.</param>
		/// <returns>An element, or null if it cannot be created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");

			// Parse attribute into an Id and create the generated domain class in the store
			// Only errors we can get are:
			// ArgumentNullException - passing null to new Guid(string)
			// 'ArgumentNullException' caught next
			// OverflowException, FormatException - Invalid Guid define in the file
			try
			{
                Guid idGuid;
                // A missing or empty Id does not stop the load: a fresh Guid is used and a
                // MissingId message is added.
                if (string.IsNullOrEmpty(idString))
                {
                    // Generate a guid instead and let the verification catch it
                    idGuid = System.Guid.NewGuid();
                    dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idGuid);
                }
                else
                {
                    // A malformed value such as "abc" throws FormatException, caught below; a
                    // message is added and null returned, so no link is created.
                    idGuid = new Guid(idString);
                }

				// Both role players start as placeholders. The target is filled in later by
				// ReadTargetRolePlayer from its moniker.
				return new Association(
					partition, 
					new RoleAssignment[] { 
						RoleAssignment.CreatePlaceholderRoleAssignment(Association.SourceDomainRoleId),
						RoleAssignment.CreatePlaceholderRoleAssignment(Association.TargetDomainRoleId)},
					new PropertyAssignment[] { new PropertyAssignment(ElementFactory.IdPropertyAssignment, idGuid) });
			}
			catch (ArgumentNullException)
			{
                dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
                dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
                dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			return null;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Create the dictionary
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			// Loop through all the concrete derived domain classes from Association
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Association.DomainClassId);
			// This local hides the field of the same name; the loop reads the descendants, and the
			// field receives the entries.
			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach(DomainClassInfo derivedClass in derivedClasses)
				{
					Type derivedType = derivedClass.ImplementationClass;
					// Abstract descendants are left out here, unlike the moniker table below,
					// which includes them.
					if (!derivedType.IsAbstract)
					{
						// Look up the serializer
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							// Get the tag for this derived class 
							string derivedClassTag = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedClassTag))
							{
								// Store the entries in the dictionary
								this.derivedClasses.Add(derivedClassTag, derivedClass);
							}
						}
					}
				}
			}
		}
		#endregion

		#region Create moniker methods
		/// <summary>
		/// Create a <see cref="Moniker"/> for the  <see cref="Association"/>
		/// instance referenced by the current xml element. Return null if
		/// this serializer cannot create a moniker, or the specific type
		/// of moniker to be serialized if this serializer is not the one which
		/// will serialize the xml element.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">An XmlReader that will move the XML reader forward to read the next moniker. When the specified action succeeds, the method is expected to move the reader forward to next element (either an element or end tag), according the rules set by the download contract of <see cref="XmlReader.Skip()"></see>.</param>
		/// <param name="sourceRolePlayer">A <see cref="ModelElement"/> which is the source role player.</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship requesting it.</param>
		/// <param name="partition">The <see cref="Partition"/> in which the new instance should be created.</param>
		/// <returns>A Moniker, or null if it cannot be created.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{

			#region Check Parameters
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

			Moniker monikerToReturn = null;
			// If there were no read failures and the reader is not 
			// at the end of the file and the first element, ...
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Get the element name
				string dataTag = reader.LocalName;
				// If it's the moniker element for this class ...
				if (String.Compare(dataTag, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create a moniker instance
					monikerToReturn = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Construct the lookup table if it's not already constructed
					if (this.derivedClassMonikers == null)
					{
						// Built lazily like the element table and kept until Reset.
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					// Look up the element name
					DomainClassInfo derivedClassInfo = null;
					// An unknown moniker tag returns null without moving the reader.
					if (this.derivedClassMonikers.TryGetValue(dataTag, out derivedClassInfo) && derivedClassInfo != null)
					{
						// Get the xml serializer for the derived class		
						AssociationSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as AssociationSerializer;
						// Delegate create moniker to derived deserializer
						monikerToReturn = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return monikerToReturn;
		}

		/// <summary>
		/// Actually does the work of deserializing a moniker for the generated class.  
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">An XmlReader that will move the XML reader forward to read the next moniker. When the specified action succeeds, the method is expected to move the reader forward to next element (either an element or end tag), according the rules set by the download contract of <see cref="XmlReader.Skip()"></see>.</param>
		/// <param name="sourceRolePlayer">A <see cref="ModelElement"/> which is the source RolePlayer.</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship requesting it.</param>
		/// <param name="partition">The <see cref="Partition"/> in which the new instance should be created.</param>
		/// <returns>Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
            // Read through the helper so an override of ReadAttribute applies here. The attribute
            // comes from the moniker element; sourceRolePlayer is only passed on as context.
            string idString = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);

			// Verify the moniker string
			if (string.IsNullOrEmpty(idString))
			{
                // An absent or empty Id yields no moniker. ReadTargetRolePlayer then also reports
                // the element as unexpected and skips it.
                dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				// Parse attribute into an Id and create the generated domain class in the store
				// Only errors we can get are:
				// OverflowException, FormatException - Invalid Guid define in the file
				try
				{
					// Canonical form: "{6F9619FF-8B86-D011-B42D-00C04FC964FF}" becomes
					// "6f9619ff-8b86-d011-b42d-00c04fc964ff", the same "D" form that Write and
					// CalculateQualifiedName produce, so ids written and read compare equal.
					Guid idGuid = new Guid(idString);
					// Canonicalize the moniker string
					idString = idGuid.ToString("D", CultureInfo.InvariantCulture);

					// Resolve the reference
					Moniker moniker = new Moniker(new MonikerKey(idString, relDomainClassId, Association.DomainClassId, partition.Store), partition.Store);
					// Set location, line and column so that they can be attached to validation codes
					moniker.Location = serializationContext.Location;
					// Position is copied only when the reader supplies line info; otherwise Line
					// and Column stay unset.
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
                    dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
					return null;
				}
				catch (OverflowException)
				{
                    dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
					return null;
				}
			}
		}
		
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Create the dictionary
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
			// Loop through all the concrete derived domain classes from Association
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Association.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach(DomainClassInfo derivedClass in derivedClasses)
				{
					// Look up the serializer
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						// Get the tag for this derived class 
						string derivedClassMonikerTag = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedClassMonikerTag))
						{
							// Store the entries in the dictionary
							this.derivedClassMonikers.Add(derivedClassMonikerTag, derivedClass);
						}
					}
				}
			}
		}
		#endregion
		#endregion // ReadXml methods

		#region WriteXml methods

		#region Moniker methods

		/// <summary>
		/// Writes the moniker to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> to use for the serialization.</param>
		/// <param name="element">The <see cref="ModelElement"/> to serialize.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to use.</param>
		/// <param name="sourceRolePlayer">The <see cref="ModelElement"/> playing the source role.</param>
		/// <param name="relSerializer">The relationship serializer</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Check parameters
            if ((object) serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
            if ((object) element == null)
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

			// Write out the moniker element
			string elementID = this.CalculateQualifiedName( serializationContext.Directory, element);

			// Produces an AssociationMoniker element whose Id is in "D" form, the shape
			// CreateMonikerInstance reads back. sourceRolePlayer and relSerializer are only
			// checked for null.
			writer.WriteStartElement(this.MonikerTagName);
			dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, elementID);
			writer.WriteEndElement();
		}

		#endregion Moniker Methods

		/// <summary>
		/// Writes an Association to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The <see cref="SerializationContext"/> to use for the serialization.</param>
		/// <param name="element">The <see cref="ModelElement"/> to serialize.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to use for the serialization.</param>
		/// <param name="rootElementSettings"><see cref="RootElementSettings"/> that define
		/// settings for writing root xml elements, or <see langword="null"/> to
		/// write the element as an embedded element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check parameters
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

			// Writer element
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// When writing a root with a target namespace, the element goes into that
				// namespace along with the domain model namespace declarations. Embedded writes
				// use an unqualified tag.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				// Write schema version
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}

			// Write Guid Id attribute
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.InvariantCulture));
			// Properties are saved before relationships
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Now write the nested relationship instances (if the serializer is not suppressed.)
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Serialize extensions (not part of standard Dsl.Serializer)
				dratenix.Dsl.dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Write the target RolePlayer
			Association relInstance = element as Association;
			// The element must be an Association with a non-null Target, or the calls below throw.
			ModelElement targetRolePlayer = relInstance.Target;
			{
				// We don't know if the Target of the relationship is a root element even
				// we were supplied rootElementSettings. We can't assume that it is, therefore
				// we always treat it as embedded.
				// get the serializer for this target instance
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
				// The target is always written as a moniker, never embedded, and ahead of other
				// elements, because ReadTargetRolePlayer takes the first recognized child as the
				// target.
				targetSerializer.WriteMoniker(serializationContext, targetRolePlayer, writer, relInstance.Source, this);
            }

			// Stop processing if serialization context failed.
			if (!serializationContext.Result.Failed)
			{
				// Skipped after a failure, but the end tag is still written so the XML stays
				// balanced.
				base.WriteElements(serializationContext, element, writer);
			}
	

			// Write the closing tag
			writer.WriteEndElement();
		}

		#endregion // WriteXml methods

		#region Qualified name methods

        /// <summary>
		/// Calculates a string that can be used as a qualified name (for both element monikers and references)
		/// </summary>
		/// <param name="directory">To lookup dependent serializers</param>
		/// <param name="element">The element to calculate</param>
		/// <returns>A string</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region check parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			#endregion

			Association relInstance = element as Association;
			// The qualified name is just the Id in "D" form, with no qualifier part, which matches
			// the empty result of GetMonikerQualifier.
			return relInstance.Id.ToString("D", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Return the moniker qualifier (the part before the '/' in the qualified name) for this element.
		/// </summary>
		/// <param name="directory">To lookup dependent serializers</param>
		/// <param name="element">The element to qualify</param>
		/// <returns>A string that will be empty, because relationships cannot be roots of moniker files and therefore don't have qualifiers.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Check parameters
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
            #endregion
            return string.Empty;
		}

		/// <summary>
		/// When deserializing a reference, creates a moniker for that reference
		/// using whatever convention this deserializer wishes to define for
		/// serialized representations of its references.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="sourceElement">The ModelElement which consumes this reference.</param>
		/// <param name="domainClassId">The ID of the domain class which can be referenced in this monikerString</param>
		/// <param name="monikerString">The string from the serialized data which represents this reference.</param>
		/// <param name="store">The Store which will contain both the referencing and referenced elements.</param>
		/// <returns>A <see cref="Moniker"/> that references the serialized element.</returns>
		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			#region Check parameters
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// An empty string is rejected with ArgumentNullException too.
			if (string.IsNullOrEmpty(monikerString))
			{
				throw new ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new ArgumentNullException("store");
			}
			#endregion

			MonikerKey monikerKey = null;

			// Construct the fully qualified version of the string
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				// Fully qualified strings are used unchanged. Association is passed as the
				// relationship class and domainClassId as the referenced class.
				monikerKey = new MonikerKey(monikerString, Association.DomainClassId, domainClassId, store);
			}
			else
			{
				// Get the qualifier from the source. The source is the only safe choice to get this value
				// from for round-tripping.
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string monikerQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Example: source qualifier "Pkg" and reference "Item" give "Pkg/Item".
				monikerKey = new MonikerKey(string.Format(CultureInfo.CurrentCulture, "{0}/{1}", monikerQualifier, monikerString), Association.DomainClassId, domainClassId, store);
            }

			return new Moniker(monikerKey, store);
		}


		/// <summary>
		/// Calculates a string that can be used as a qualified name within a serialized reference
		/// </summary>
		/// <param name="serializationContext">To lookup dependent serializers and manage warning and errors</param>
		/// <param name="sourceElement">The element containing the reference</param>
		/// <param name="targetElement">The element being referenced</param>
		/// <returns>A string</returns>
		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			#region check input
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
			#endregion

			// The default action is to return the string under normal "moniker" serialization.
			// We can potentially do better than this - if the two elements have the same scope,
			// then we return a partial path, and allow the deserializer to reconstruct the full
			// path. This is considerably preferable to returning a short path.
			// First get the serializer
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string monikerString = targetSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string qualifier = targetSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// An empty qualifier, as Association targets have, returns the full name unchanged.
			if (!string.IsNullOrEmpty(qualifier))
			{
				DomainClassXmlSerializer sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Example: target name "Pkg/Item" with qualifier "Pkg", equal to the source's,
				// gives Substring(4) = "Item". MonikerizeReference restores "Pkg/Item" from the
				// source qualifier.
				if (0 == string.Compare(qualifier, sourceQualifier, StringComparison.CurrentCulture))
				{
					// We've got a qualifier for them both, and they are the same - make a partial
					// path, and then recreate a fully qualified string in Monikerize.
					string candidateString = monikerString.Substring(qualifier.Length + 1);
					// If what remains still looks fully qualified, the full name is kept so the
					// reader does not take the partial path for a complete one.
					if (!SimpleMonikerResolver.IsFullyQualified(candidateString)) // Sanity check
					{
						monikerString = candidateString;
					}
				}
			}
			return monikerString;
		}

		#endregion // Qualified name methods
		#region Serializer Flags overrides
		/// <summary>
		/// Gets a bool value indicating if the XML attribute corresponding to 
		/// this property's get/set functions is a moniker.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Consistent with Write and CreateInstance, which always write and read the Id
				// attribute.
				return true;
			}
		}
		/// <summary>
		/// Gets a bool value indicating if the serializer for this relationship should always
		/// be the fully qualified form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Consistent with Write, which always nests the target moniker inside an
				// Association element.
				return true;
			}
		}
		#endregion Serializer Flags overrides
	}
}
