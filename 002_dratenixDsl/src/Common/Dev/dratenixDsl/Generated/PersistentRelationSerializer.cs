#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region Serializers

	/// <summary>
	/// Provides serialization support for domain class <see cref="PersistentRelation"/>.
	/// </summary>
	public class PersistentRelationSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Constructor

		/// <summary>
		/// Initializes an instance of the <see cref="PersistentRelationSerializer"/> class.
		/// </summary>
		public PersistentRelationSerializer()
			: base()
		{
		}

		#endregion


		#region Public Instance Methods

		/// <summary>
		/// Resets the serializer's state back to its initial state.
		/// Called between top-level read/write operations.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// The tables are built lazily from the serializer directory. Clearing them here makes
			// the next top-level read rebuild them rather than reuse lookups from an earlier
			// operation.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region Serialization methods
		/// <summary>
		/// Gets the XML tag name for this class.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty tag keeps a class out of both lookup tables, because each builder skips
				// empty tag names. Element tags are therefore supplied only by descendant
				// serializers that override these properties.
				return "";
			}
		}


		/// <summary>
		/// Gets the moniker's tag name used for this class.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "";
			}
		}


		/// <summary>
		/// Gets the name of attribute used for serializing monikers.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Overrides the base class Read to prevent direct invocation for <see cref="PersistentRelation"/>.
		/// Either use <see cref="PersistentObjectBaseSerializer"/> or <see cref="DomainXmlSerializerDirectory.GetSerializer(System.Guid)"/> with <see cref="PersistentRelation.DomainClassId"/> to get the correct xml serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An existing instance of <see cref="PersistentRelation"/> element, that would be populated from values in <paramref name="reader"/>.</param>
		/// <param name="reader">The <see cref="XmlReader"/> positioned at the begining of the xml to read from.</param>
		/// <remarks>Calling this method will throw a <see cref="NotSupportedException"/>.</remarks>
		/// <throws><see cref="NotSupportedException"/></throws>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Reading and writing go through the serializer of a concrete derived class, which is
			// found by element tag. This base has no tag of its own.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Reads target element for a embedding relationship and links them together.
		/// target element need not be PersistentRelation type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An existing instance of <see cref="PersistentRelation"/> element.</param>
		/// <param name="reader">An <see cref="XmlReader"/> positioned at the begining of the xml to read from.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// All three arguments are required, and a null one throws before the reader moves.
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
		
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			// The target is looked up through the PersistentObjectBase serializer, so that
			// serializer's moniker tag table decides which child element names count as a target
			// reference.
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer( PersistentObjectBase.DomainClassId);
			// Child elements that yield no moniker are reported and skipped one at a time. The
			// loop also ends once the context has failed, at end of input, or on a non-element
			// node such as the closing tag.
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))
			{
				// The element must be a PersistentRelation, and its Source is passed as the source
				// role player, so Source has to be set before the target is read. A non-null
				// result is only a moniker, which is resolved to the target element later.
				moniker = derivedClassSerializer.TryCreateMonikerInstance(serializationContext, reader, ((PersistentRelation)element).Source, PersistentRelation.DomainClassId, element.Partition);
		
				if (moniker != null)
				{
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayerMoniker(element as Microsoft.VisualStudio.Modeling.ElementLink, PersistentRelation.TargetDomainRoleId, moniker);
					// The moniker element is consumed only after its role player is set, which
					// leaves the reader on the next sibling. Only the first matching element is
					// used, and anything after it is left to the caller.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}
		
				dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
			}
		
			// This also covers an empty parent and a loop that ended early on failure: the link is
			// reported as dangling rather than thrown.
			if (moniker == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentRelation");
			}
		}

		/// <summary>
		/// Reads Xml attribuutes and populate them into the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An existing instance of <see cref="PersistentRelation"/> element on which to read the property values.</param>
		/// <param name="reader">An <see cref="XmlReader"/> positioned at the begining of the xml to read from.</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Base attributes are read first, so a failure there stops every read below.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			PersistentRelation typedElement = element as PersistentRelation;
			// Each attribute is read only while the context has not failed. A missing attribute
			// (null) leaves the property untouched, and an unparsable value is reported as ignored
			// without failing the read.
			if (serializationContext.Result.Failed == false)
			{
				// These attribute names must stay identical to those in
				// WritePropertiesAsAttributes, or saved values are silently dropped on load.
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "sourceMultiplicity");
				if (valueString != null)
				{
					Multiplicity newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.SourceMultiplicity = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceMultiplicity", typeof(Multiplicity), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "sourceRoleName");
				if (valueString != null)
				{
					string newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.SourceRoleName = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceRoleName", typeof(string), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetMultiplicity");
				if (valueString != null)
				{
					Multiplicity newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.TargetMultiplicity = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetMultiplicity", typeof(Multiplicity), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetRoleName");
				if (valueString != null)
				{
					string newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.TargetRoleName = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetRoleName", typeof(string), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (valueString != null)
				{
					string newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.Name = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "uniqueNaming");
				if (valueString != null)
				{
					bool newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.UniqueNaming = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "uniqueNaming", typeof(bool), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "autoSourceRoleName");
				if (valueString != null)
				{
					bool newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.AutoSourceRoleName = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "autoSourceRoleName", typeof(bool), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "autoTargetRoleName");
				if (valueString != null)
				{
					bool newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.AutoTargetRoleName = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "autoTargetRoleName", typeof(bool), valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "autoName");
				if (valueString != null)
				{
					bool newValue;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, valueString, out newValue ))
					{
						typedElement.AutoName = newValue;
					}
					else
					{
						dratenixSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "autoName", typeof(bool), valueString);
					}
				}
			}
		}

		/// <summary>
		/// Overrides the base class implementation for the derived classes polymorphism.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="XmlReader"/> positioned at the begining of the xml to read from.</param>
		/// <param name="partition">Target <see cref="Partition"/> where the created element will be placed.</param>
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

			Microsoft.VisualStudio.Modeling.ModelElement result = null;

			// Null is returned without touching the reader when the context has failed, at end of
			// input, or when the reader is not on an element.
			if (serializationContext.Result.Failed == false && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string elementTag = reader.LocalName;
				if (this.derivedClasses == null)
				{
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}
				Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
				// An unknown tag leaves result null and the reader unmoved, which lets the caller
				// try other serializers or report the element.
				if (this.derivedClasses.TryGetValue(elementTag, out derivedClass) && (derivedClass != null))
				{
					PersistentRelationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PersistentRelationSerializer;
			    		// The derived serializer must itself derive from
			    		// PersistentRelationSerializer, because CreateInstance is reached through
			    		// that type.
			    		result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return result;
		}

		/// <summary>
		/// Deserializes an instance of <see cref="PersistentRelation"/> class from att <see cref="XmlReader"/> to the given <see cref="ModelElement"/> element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="XmlReader"/> positioned at the begining of the xml to read from.</param>
		/// <param name="partition">Target <see cref="Partition"/> where the created element will be placed.</param>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Only derived serializers build instances. They are reached through
			// TryCreateInstance, which picks one by tag.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Deserializes an instance of the derived class <see cref="PersistentRelation"/>.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="XmlReader"/> positioned at the begining of the xml to read from.</param>
		/// <param name="partition">Target <see cref="Partition"/> where the created element will be placed.</param>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// A created element that is not an ElementLink comes back as null here.
			return TryCreateInstance(serializationContext, reader, partition) as Microsoft.VisualStudio.Modeling.ElementLink;
		}

		/// <summary>
		/// Constructs a lookup table of all derived classes of PersistentRelation.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The lookup uses a culture-sensitive comparer and reader.LocalName, so the namespace
			// prefix plays no part in matching a tag.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(PersistentRelation.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					global::System.Type implementationClass = derivedClass.ImplementationClass;
					// Abstract implementation classes are skipped because no instance of them can
					// be created. The moniker table below keeps them, since only the moniker tag
					// matters there.
					if (!implementationClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedClassSerializer != null)
						{
							string derivedClassTag = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedClassTag))
							{
								// Dictionary.Add throws ArgumentException if two descendants
								// report the same tag, so tag names must be unique among the
								// descendants.
								this.derivedClasses.Add(derivedClassTag, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Overrides the base class implementation for the derived classes polymorphism.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(
			Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,
			global::System.Xml.XmlReader reader,
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer,
			global::System.Guid relDomainClassId,
			Microsoft.VisualStudio.Modeling.Partition partition)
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
		
			Microsoft.VisualStudio.Modeling.Moniker result = null;
			// Same preconditions as TryCreateInstance. Null means no descendant claims this
			// moniker tag.
			if (serializationContext.Result.Failed == false && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string elementTag = reader.LocalName;
		
				if (this.derivedClassMonikers == null)
				{
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}
		
				Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
		
				if (this.derivedClassMonikers.TryGetValue(elementTag, out derivedClass) && (derivedClass != null))
				{
					PersistentRelationSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PersistentRelationSerializer;
		    		// The derived serializer must derive from PersistentRelationSerializer, and it
		    		// builds the moniker with its own MonikerAttributeName.
		    		result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
		
			return result;
		}

		/// <summary>
		/// Create a Moniker instance from the xml reader
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">An <see cref="XmlReader"/> positioned at the begining of the xml to read from.</param>
		/// <param name="sourceRolePlayer">RolePlayer for the relationship.</param>
		/// <param name="relDomainClassId">Domain class id for the relationship instance.</param>
		/// <param name="partition">Partition, where the moniker will be added.</param>
		/// <returns>Moniker instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// The attribute is read against the source role player, not against a relationship
			// instance, because no link exists yet at this point. MonikerAttributeName is empty in
			// this class, so this works as intended only on a derived serializer that overrides
			// it.
			string monikerString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerString))
			{
				dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
		
			try
			{
		
				// The moniker must parse as a Guid. Braced, parenthesised and 32-digit forms are
				// all rewritten to the hyphenated "D" form, for example "{AB...}" becomes
				// "ab...-....". The result is 36 characters in 8-4-4-4-12 groups, the same form
				// that CalculateQualifiedName writes, so keys built from either form match.
				global::System.Guid guidHolder = new global::System.Guid(monikerString);
				monikerString = guidHolder.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
				global::Microsoft.VisualStudio.Modeling.MonikerKey monikerKey = new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, relDomainClassId, PersistentRelation.DomainClassId, partition.Store);
		        global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(monikerKey, partition.Store);
		
				// Location, line and column are stored so that a moniker that later fails to
				// resolve can be reported at its place in the file. Readers without IXmlLineInfo
				// leave the line and column unset.
				moniker.Location = serializationContext.Location;
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
		
				return moniker;
			}
			catch (global::System.FormatException)
			{
				// A malformed Guid is reported and yields null rather than failing the whole read.
				// The caller then treats the role player as missing.
				dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerString);
			}
			catch (global::System.OverflowException)
			{
				dratenixSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(global::System.Guid), monikerString);
			}
			return null;
		}

		/// <summary>
		/// Constructs a lookup table of moniker tag name to all derived classes of PersistentRelation.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo thisDomainClass = domainDataDirectory.GetDomainClass(PersistentRelation.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = thisDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in allDescendants)
				{
					// A descendant without a registered serializer or with an empty moniker tag is
					// skipped. A duplicate tag throws ArgumentException from Add.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedClassSerializer != null)
					{
						string derivedClassTag = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedClassTag))
						{
							this.derivedClassMonikers.Add(derivedClassTag, derivedClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serializes this instance as a moniker to the serialization context.
		/// </summary>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// A relationship of this class cannot be written as a moniker. The message is recorded
			// in the context and nothing is written.
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PersistentRelation");
		}


		/// <summary>
		/// Overrides the base class Write to prevent direct invocation for <see cref="PersistentRelation"/>.
		/// Either use <see cref="PersistentObjectBaseSerializer"/> or <see cref="DomainXmlSerializerDirectory.GetSerializer(System.Guid)"/> with <see cref="PersistentRelation.DomainClassId"/> to get the correct xml serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of <see cref="PersistentRelation"/> element, that would be serialized.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> to write to.</param>
		/// <param name="rootElementSettings">root element settings.</param>
		/// <remarks>Calling this method will throw a <see cref="NotSupportedException"/>.</remarks>
		/// <throws><see cref="NotSupportedException"/></throws>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Writes Xml attribuutes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of <see cref="PersistentRelation"/> element, from which the property values would be read.</param>
		/// <param name="writer">An <see cref="XmlWriter"/> to write to.</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Base attributes are written first. If they fail, no PersistentRelation attribute is
			// written.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			PersistentRelation typedElement = element as PersistentRelation;
			if (serializationContext.Result.Failed == false)
			{
				Multiplicity valueToWrite = typedElement.SourceMultiplicity;
				string valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, valueToWrite);
				if (serializationContext.Result.Failed == false)
				{
					 // Defaults are left out of the file unless
					 // WriteOptionalPropertiesWithDefaultValue is set: sourceMultiplicity "One",
					 // targetMultiplicity "ZeroMany", uniqueNaming "false", and the auto flags
					 // "true". On read, a missing attribute leaves the property unchanged. A round
					 // trip therefore keeps a value only if a new element's default equals the
					 // omitted string.
					 if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(valueString, "One") != 0))
					 {
						dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "sourceMultiplicity", valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueToWrite = typedElement.SourceRoleName;
				// Null and empty strings are both omitted. On read, the property then keeps
				// whatever value it had, so an empty name does not survive as an explicit empty
				// attribute.
				if (serializationContext.Result.Failed == false && !string.IsNullOrEmpty(valueToWrite))
				{
					dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "sourceRoleName", valueToWrite);
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				Multiplicity valueToWrite = typedElement.TargetMultiplicity;
				string valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, valueToWrite);
				if (serializationContext.Result.Failed == false)
				{
					 if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(valueString, "ZeroMany") != 0))
					 {
						dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetMultiplicity", valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueToWrite = typedElement.TargetRoleName;
				if (serializationContext.Result.Failed == false && !string.IsNullOrEmpty(valueToWrite))
				{
					dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetRoleName", valueToWrite);
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				string valueToWrite = typedElement.Name;
				if (serializationContext.Result.Failed == false && !string.IsNullOrEmpty(valueToWrite))
				{
					dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", valueToWrite);
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				bool valueToWrite = typedElement.UniqueNaming;
				string valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, valueToWrite);
				if (serializationContext.Result.Failed == false)
				{
					 // CompareOrdinal is case-sensitive, so the literal must match GetString's
					 // output exactly, or the default will be written on every save.
					 if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(valueString, "false") != 0))
					 {
						dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "uniqueNaming", valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				bool valueToWrite = typedElement.AutoSourceRoleName;
				string valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, valueToWrite);
				if (serializationContext.Result.Failed == false)
				{
					 if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(valueString, "true") != 0))
					 {
						dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "autoSourceRoleName", valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				bool valueToWrite = typedElement.AutoTargetRoleName;
				string valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, valueToWrite);
				if (serializationContext.Result.Failed == false)
				{
					 if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(valueString, "true") != 0))
					 {
						dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "autoTargetRoleName", valueString);
					}
				}
			}
			if (serializationContext.Result.Failed == false)
			{
				bool valueToWrite = typedElement.AutoName;
				string valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, valueToWrite);
				if (serializationContext.Result.Failed == false)
				{
					 if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(valueString, "true") != 0))
					 {
						dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "autoName", valueString);
					}
				}
			}
		}

		/// <summary>
		/// Calculates the qualified name for the given element.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">An instance of <see cref="PersistentRelation"/> element.</param>
		/// <returns>Qualified name that would be serialized to Xml.</returns>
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
			PersistentRelation typedElement = element as PersistentRelation;
			// The qualified name is the element Id in "D" form, 36 characters in 8-4-4-4-12 hex
			// groups. CreateMonikerInstance normalises incoming monikers to the same form.
			return typedElement.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}


		/// <summary>
		/// Gets the qualifier part of the moniker string for the given element.
		/// Relationships do not need a qualifier.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">An instance of <see cref="PersistentRelation"/> element.</param>
		/// <returns>Qualifier part of the moniker string for the given element.</returns>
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
	
			// Because this is empty, SerializeReference never trims the name of a
			// PersistentRelation target.
			return string.Empty;
		}

		/// <summary>
		/// Resolves a monikerized reference and return a Moniker instance.
		/// </summary>
		/// <returns>If the monikered object is found, returns the moniker, else the an unresolved moniker.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker MonikerizeReference(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::System.Guid domainClassId, string monikerString, Microsoft.VisualStudio.Modeling.Store store)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			if (string.IsNullOrEmpty(monikerString))
			{
				// An empty moniker string is rejected with ArgumentNullException just like null.
				throw new global::System.ArgumentNullException("monikerString");
			}
			if (store == null)
			{
				throw new global::System.ArgumentNullException("store");
			}
		
			Microsoft.VisualStudio.Modeling.MonikerKey key = null;
			// A fully qualified moniker is used as is. Otherwise it is prefixed with the source
			// element's qualifier: qualifier "A" and moniker "B" give "A/B", and an empty
			// qualifier gives "/B".
			if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				key = new Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, PersistentRelation.DomainClassId, domainClassId, store);
			}
			else
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceElementSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = sourceElementSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				key = new Microsoft.VisualStudio.Modeling.MonikerKey(string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), PersistentRelation.DomainClassId, domainClassId, store);
			}
			return new Microsoft.VisualStudio.Modeling.Moniker(key, store);
		}


		/// <summary>
		/// Serializes the reference which could be a moniker or a fully qualified name.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="targetElement">The element to serialize.</param>
		/// <returns>moniker or fully qualified name for the element.</returns>
		public override string SerializeReference(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ModelElement targetElement)
		{
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}
			if (sourceElement == null)
			{
				throw new global::System.ArgumentNullException("sourceElement");
			}
			if (targetElement == null)
			{
				throw new global::System.ArgumentNullException("targetElement");
			}
		
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetElementSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			string elementName = targetElementSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string targetQualifier = targetElementSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// The qualifier is trimmed only when source and target share it. For example, "Q/X"
			// with qualifier "Q" becomes Substring(2), which is "X". elementName is expected to
			// start with the qualifier followed by one separator character.
			if (!string.IsNullOrEmpty(targetQualifier))
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceElementSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceElementSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// The comparison is culture-sensitive and case-sensitive, so qualifiers that
				// differ only in case keep the full name.
				if (string.Compare(targetQualifier, sourceQualifier, global::System.StringComparison.CurrentCulture) == 0)
				{
					string trimmedElementName = elementName.Substring(targetQualifier.Length + 1);
					// The short form is kept only if it cannot itself be taken as fully qualified.
					// Otherwise MonikerizeReference would use it as is instead of prefixing it
					// again, so the full name is written.
					if (!Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(trimmedElementName))
					{
						elementName = trimmedElementName;
					}	
				}
			}
			return elementName;
		}

		/// <summary>
		/// True, if the serializer writes identifier information in the Xml.
		/// </summary>
		public override bool SerializesId
		{
			// The element Id is written to the file, and CalculateQualifiedName also builds
			// references from it.
			get
			{
				return true;
			}
		}

		/// <summary>
		/// True, if the serializers always writes using the fully qualified form for child DomainClassXmlSerializers
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// References from child serializers may be written in the short, qualifier-trimmed
				// form.
				return false;
			}
		}
		#endregion
		#endregion













		#region DerivedClassLookupTable

		/// <summary>
		/// Lookup table of derived classes and their tags.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		#endregion

		#region DerivedClassMonikersLookupTable

		/// <summary>
		/// Lookup table of derived class monikers and their tags.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		#endregion


	}

	#endregion

}
#pragma warning restore 1591
