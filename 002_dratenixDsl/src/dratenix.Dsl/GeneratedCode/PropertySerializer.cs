using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Globalization;

using Microsoft.VisualStudio.Modeling;
using SysEnv = System.Environment;

using Microsoft.VisualStudio.Modeling.Diagrams;

namespace dratenix.Dsl
{
	/// <summary>
	/// Serializer for Property
	/// </summary>
	public class PropertySerializer : NamedElementSerializer
	{
		/// <summary>
		/// Resets the serializer and clears the cached lookup tables.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// The tag tables are filled lazily from the domain data directory. Clearing them makes
			// the next lookup rebuild them.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		
		/// <summary>
		/// The xml tag of this serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "Property"; }
		}
		
		/// <summary>
		/// The xml tag for monikers of this serializer.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "PropertyMoniker"; }
		}
		
		/// <summary>
		/// The attribute name of the Moniker property of this serializer.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Name"; }
		}
		
		/// <summary>
		/// Read the specified element. 
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">A model element.</param>
		/// <param name="reader">An XmlReader positioned at the &lt;Property&gt; start tag.</param>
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
			
			// Attributes are read while the reader is still on the start tag, because after
			// SkipToFirstChild they are no longer available.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				
				// Read extensions.
				dratenix.Dsl.dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				
				// The loop ends at the closing tag (a non-element node), at end of input, or as
				// soon as an error has been recorded.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					base.ReadElements(serializationContext, element, reader);
					// Whatever base.ReadElements did not consume is an unknown child element. It
					// is reported and skipped so the loop always moves forward instead of stopping
					// on the same node.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			
			// This runs for empty elements and after a failure too, so the reader always ends up
			// positioned after this element.
			SerializationUtilities.Skip(reader); // skip to next sibling
		}

		/// <summary>
		/// Read properties from XML attributes
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">A model element.</param>
		/// <param name="reader">Reads XML.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Callers pass a Property here, and every property below is set through this cast.
			Property domainElement = element as Property;

			// Every attribute is guarded by the failure flag, so once a step fails the remaining
			// attributes are not read. An absent attribute leaves the property as it is. A value
			// that does not parse is reported as ignored and loading continues.
			if (!serializationContext.Result.Failed)
			{
				string valueString = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
				if (valueString != null)
				{
					SupportedType value;
					if (SerializationUtilities.TryGetValue<SupportedType>(serializationContext, valueString, out value))
					{
						domainElement.Type = value;
					}
					else
					{
						dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(SupportedType), valueString);
					}
				}
			}			
			if (!serializationContext.Result.Failed)
			{
				string valueString = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "defaultValue");
				if (valueString != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, valueString, out value))
					{
						domainElement.DefaultValue = value;
					}
					else
					{
						dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "defaultValue", typeof(string), valueString);
					}
				}
			}			
			if (!serializationContext.Result.Failed)
			{
				string valueString = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "nameAndType");
				if (valueString != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, valueString, out value))
					{
						domainElement.NameAndType = value;
					}
					else
					{
						dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "nameAndType", typeof(string), valueString);
					}
				}
			}			
			if (!serializationContext.Result.Failed)
			{
				string valueString = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "objectName");
				if (valueString != null)
				{
					bool value;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, valueString, out value))
					{
						domainElement.ObjectName = value;
					}
					else
					{
						dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "objectName", typeof(bool), valueString);
					}
				}
			}			
			if (!serializationContext.Result.Failed)
			{
				string valueString = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "size");
				if (valueString != null)
				{
					uint? value;
					if (SerializationUtilities.TryGetValue<uint?>(serializationContext, valueString, out value))
					{
						domainElement.Size = value;
					}
					else
					{
						dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "size", typeof(uint?), valueString);
					}
				}
			}			
			if (!serializationContext.Result.Failed)
			{
				string valueString = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "cachedBLOB");
				if (valueString != null)
				{
					bool value;
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, valueString, out value))
					{
						domainElement.CachedBLOB = value;
					}
					else
					{
						dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "cachedBLOB", typeof(bool), valueString);
					}
				}
			}			
		}
		
		#region Try create
		
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// Attempts to create a model element from the xml tag.
		/// </summary>
		/// <param name="serializationContext">The serialization context for model serialization.</param>
		/// <param name="reader">Reads XML.</param>
		/// <param name="partition">Partition for the new model element. This must not be null.</param>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region contract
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
			
			#endregion contract
			
			ModelElement element = null;
			// This returns null without reading when an error has been recorded, at end of input,
			// or when the reader is not on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				
				// The comparison is case-sensitive, so a tag that differs only in letter case is
				// not treated as Property.
				if (string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first tag that is not Property itself and reused
					// afterwards.
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					
					DomainClassInfo derivedDomainClassInfo = null;
					
					// A tag that matches neither Property nor a known derived class yields null,
					// leaving the caller to try other serializers.
					if (this.derivedClasses.TryGetValue(xmlTagName, out derivedDomainClassInfo) && derivedDomainClassInfo != null)
					{
						// The table only holds classes that have a serializer. That serializer is
						// expected to derive from PropertySerializer, because the result of the
						// cast is used directly.
						var serializer = serializationContext.Directory.GetSerializer(derivedDomainClassInfo.Id) as PropertySerializer;
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			
			return element;
		}
		
		/// <summary>
		/// Creates the a model element of the type handled by this handler.
		/// </summary>
		/// <param name="serializationContext">The serialization context for model serialization.</param>
		/// <param name="reader">Reads XML.</param>
		/// <param name="partition">Partition for the new model element. This must not be null.</param>
		/// <returns>Returns the new model element. If no instance can be created returns null.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			
			try
			{
				Guid elementId;
				// A missing Id does not stop loading. A fresh Guid is generated and reported, so
				// the element gets a new identity on each load until it is saved with one.
				if (string.IsNullOrEmpty(idString))
				{
					elementId = Guid.NewGuid();
					
					dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// A malformed Id string makes the Guid constructor throw. The handlers below
					// report it and the method returns null, so no element is created.
					elementId = new Guid(idString);
				}
				
				return new Property(
					partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId));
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
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo rootDescriptorInfo = domainDataDirectory.GetDomainClass(Property.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDescriptorInfo.AllDescendants;
			
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					// Only concrete classes can be created by CreateInstance, so abstract
					// descendants get no tag entry.
					Type classType = derivedClass.ImplementationClass;
					
					// If this class is abstract, don't include it in checks.
					if (classType.IsAbstract)
					{
						continue;
					}
					
					var serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					
					if (serializer != null)
					{
						string tagName = serializer.XmlTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							// Add throws if two concrete descendants report the same tag name, so
							// XML tag names must be unique across all classes derived from
							// Property.
							this.derivedClasses.Add(tagName, derivedClass);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Attempts to create a moniker element from the xml tag.
		/// </summary>
		/// <param name="serializationContext">The serialization context for model serialization.</param>
		/// <param name="reader">Reads XML.</param>
		/// <param name="sourceRolePlayer">The role player on the source side of the specified embedding relationship.</param>
		/// <param name="relDomainClassId">The Domain Class Id of the embedding relationship that maps the specified elementMoniker element.</param>
		/// <param name="partition">Partition for the new model element. This must not be null.</param>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region contract
			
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
			
			#endregion contract
			
			Moniker monikerElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				
				if (string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					monikerElement = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					
					DomainClassInfo derivedMonikerInfo = null;
					
					if (this.derivedClassMonikers.TryGetValue(tagName, out derivedMonikerInfo) && derivedMonikerInfo != null)
					{
						var serializer = serializationContext.Directory.GetSerializer(derivedMonikerInfo.Id) as PropertySerializer;
						monikerElement = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return monikerElement;
		}
		
		/// <summary>
		/// Creates a moniker element referencing a model element of the type handled by this handler.
		/// </summary>
		/// <param name="serializationContext">The serialization context for model serialization.</param>
		/// <param name="sourceRolePlayer">The role player on the source side of the specified embedding relationship.</param>
		/// <param name="reader">Reads XML.</param>
		/// <param name="relDomainClassId">The Domain Class Id of the embedding relationship that maps the specified elementMoniker element.</param>
		/// <param name="partition">Partition for the new moniker element. This must not be null.</param>
		/// <returns>Returns the new moniker element with its monikerized reference. </returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string qualifiedName = dratenix.Dsl.dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// An empty or missing Name attribute is reported and yields no moniker.
			if (string.IsNullOrEmpty(qualifiedName))
			{
				dratenix.Dsl.dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			
			// relDomainClassId must identify an embedding relationship whose serializer is a
			// DomainRelationshipXmlSerializer. That serializer turns the name into a moniker
			// relative to sourceRolePlayer.
			var embeddingRelationshipSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			
			Moniker moniker = embeddingRelationshipSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Property.DomainClassId, qualifiedName, partition.Store);
			
			// Location, line and column are kept on the moniker so that messages about it can
			// point at its place in the file.
			moniker.Location = serializationContext.Location;
			
			// Set line and column info.
			var lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			
			return moniker;
		}
		
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo rootDescriptorInfo = domainDataDirectory.GetDomainClass(Property.DomainClassId);
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = rootDescriptorInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				// Abstract classes stay in this table, unlike the element table. A moniker only
				// refers to an element by name, and nothing of the derived class is created from
				// it.
				foreach (DomainClassInfo derivedClass in allDerivedClasses)
				{
					var serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Add throws on a repeated moniker tag name, so moniker tags must also
							// be unique among descendants.
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
		
		#endregion Try create
		
		#region Write
		
		/// <summary>
		/// Writes the moniker and its internal reference for the model element handled by this handler.
		/// </summary>
		/// <param name="serializationContext">The serialization context for model serialization.</param>
		/// <param name="element">The model element.</param>
		/// <param name="writer">Writes XML.</param>
		/// <param name="sourceRolePlayer">The role player on the source side of the specified embedding relationship.</param>
		/// <param name="relSerializer">The serializer for the element's containing relationship domain class.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region contract
			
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
			
			// The relationship serializer produces the reference text. On reading,
			// CreateMonikerInstance passes that same text back to MonikerizeReference.
			string qualifiedName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			
			// Write
			writer.WriteStartElement(this.MonikerTagName);
			
			dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
			
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes the XML for the model element handled by this handler. The returned XML should be its caller be able to read it back. 
		/// Implementer should generally not require to override this behavior unless there are some very specific reasons to do so.
		/// </summary>
		/// <param name="serializationContext">The serialization context for model serialization.</param>
		/// <param name="element">Model element.</param>
		/// <param name="writer">Writes XML.</param>
		/// <param name="rootElementSettings">The current root's element settings</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region contract
			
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
			
			#endregion // contract
			
			// Write start element.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The target namespace and the domain model namespace declarations are written
				// only when root settings carry a namespace. Otherwise the tag is written with no
				// namespace.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			
			// Write as first child.
			if (rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			
			// Write Id
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			
			// Write all attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Write extensions.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				dratenix.Dsl.dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			// Write all elements.
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			
			writer.WriteEndElement(); // root tag serializer's xml start element
		}

		/// <summary>
		/// Write properties as xml attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context for model serialization.</param>
		/// <param name="element">ModelElement instance.</param>
		/// <param name="writer">Writes XML.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{			
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			Property domainElement = element as Property;

			if (!serializationContext.Result.Failed)
			{
				SupportedType value = domainElement.Type;
				string valueString = SerializationUtilities.GetString<SupportedType>(serializationContext, value);
				
				if (!serializationContext.Result.Failed)
				{
					// Default values are left out of the file unless the context asks for them.
					// Reading leaves a property untouched when its attribute is absent, so each
					// skipped string here ("String", empty, "false") must match the property's
					// initial value for a save and reload to give back the same element.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueString, "String") != 0)
					{
						dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", valueString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = domainElement.DefaultValue;
				// A null default value is never written, whatever the write options say.
				if (!serializationContext.Result.Failed && value != null)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(value, string.Empty) != 0)
					{
						dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "defaultValue", value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = domainElement.NameAndType;
				if (!serializationContext.Result.Failed && value != null)
				{
					// Unlike the other properties, nameAndType has no default check, so any
					// non-null value is written, including an empty string.
					dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "nameAndType", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool value = domainElement.ObjectName;
				string valueString = SerializationUtilities.GetString<bool>(serializationContext, value);
				
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueString, @"false") != 0)
					{
						dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "objectName", valueString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				uint? value = domainElement.Size;
				string valueString = SerializationUtilities.GetString<uint?>(serializationContext, value);
				
				if (!serializationContext.Result.Failed)
				{
					// Size is skipped whenever its string form is empty, so by default only a size
					// with a non-empty string form reaches the file.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueString, string.Empty) != 0)
					{
						dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "size", valueString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				bool value = domainElement.CachedBLOB;
				string valueString = SerializationUtilities.GetString<bool>(serializationContext, value);
				
				if (!serializationContext.Result.Failed)
				{
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(valueString, @"false") != 0)
					{
						dratenix.Dsl.dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "cachedBLOB", valueString);
					}
				}
			}
		}
		
		/// <summary>
		/// Calculates the qualified name.
		/// </summary>
		/// <param name="directory">The direct.</param>
		/// <param name="element">The element.</param>
		/// <returns></returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region contract
			
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			#endregion
			
			var domainElement = element as Property;
			
			string name = domainElement.Name;
			
			// Concatenate qualifier with name
			
			string qualifier = null;
			
			// The name is qualified by the embedding element's own qualified name, computed
			// recursively up the embedding chain. For a name "P", no container gives "/P", a
			// qualifier "A" that is not fully qualified gives "/A/P", and a fully qualified
			// qualifier "Q" gives "Q/P".
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(domainElement as ModelElement);
			if (embeddingElement != null)
			{
				var handler = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				qualifier = handler.CalculateQualifiedName(directory, embeddingElement);
			}
			
			if (string.IsNullOrEmpty(qualifier))
			{
				// No containing element, just return the name
				return String.Format(CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(qualifier))
			{
				// A fully qualified moniker (with scope), do not need / prepended
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, name);
			}
			else
			{
				// Normal qualified moniker
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, name);
			}
		}

		/// <summary>
		/// Gets the qualifier to qualify the current moniker.
		/// </summary>
		/// <param name="directory">Directory of all serializers</param>
		/// <param name="element">Model element.</param>
		/// <returns>Returns the element containing the specified element, or string.Empty if there is no containing element.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region contract
			
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			
			#endregion
			
			var domainElement = element as Property;
			
			// Each container is asked in turn, so the qualifier is decided further up the
			// embedding chain. A Property with no container has an empty qualifier.
			ModelElement embeddingElement = DomainClassInfo.FindEmbeddingElement(domainElement as ModelElement);
			if (embeddingElement != null)
			{
				// Ask the container for its qualifier.
				var handler = directory.GetSerializer(embeddingElement.GetDomainClass().Id);
				return handler.GetMonikerQualifier(directory, embeddingElement);
			}
			
			// No containing element, no qualifier.
			return string.Empty;
		}
		
		#endregion // Write
	}
}
