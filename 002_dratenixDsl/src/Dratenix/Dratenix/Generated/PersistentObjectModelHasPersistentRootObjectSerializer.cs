#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region PersistentObjectModelHasPersistentRootObjectSerializer
	/// <summary>
	/// Serializer PersistentObjectModelHasPersistentRootObjectSerializer for DomainRelationship PersistentObjectModelHasPersistentRootObject.
	/// </summary>
	public class PersistentObjectModelHasPersistentRootObjectSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// Derived classes of this relationship type.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = null;

		/// <summary>
		/// Derived classes with customized monikers of this relationship type.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers = null;

		/// <summary>
		/// Resets the serializer to use supplied serializationContext.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		/// <summary>
		/// Relationship xml tag name.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "persistentObjectModelHasPersistentRootObject";
			}
		}
		#region Read methods
		/// <summary>
		/// Read instance of PersistentObjectModelHasPersistentRootObject
		/// </summary>
		/// <param name="serializationContext">serializationContext</param>
		/// <param name="element">element</param>
		/// <param name="reader">reader</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (element == null) throw new System.ArgumentNullException("element");
			if (reader == null) throw new System.ArgumentNullException("reader");

			// read properties from attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					this.ReadTargetRolePlayer(serializationContext, element, reader);
					while (!serializationContext.Result.Failed &&
						!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element) // child xml elements
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// skip this invalid element
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectModelHasPersistentRootObject");
				}
			}

			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader); // move off the end element
		}

		/// <summary>
		/// Read role target from xml.
		/// </summary>
		/// <param name="serializationContext">serializationContext</param>
		/// <param name="element">element</param>
		/// <param name="reader">reader</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (element == null) throw new System.ArgumentNullException("element");
			if (reader == null) throw new System.ArgumentNullException("reader");

			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = null;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(PersistentRootObject.DomainClassId);
			while (!serializationContext.Result.Failed &&
				!reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// Try creating instance of any classes deriving from target role player
				rolePlayer = rolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (rolePlayer != null)
				{
					// set role player
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId, rolePlayer);
					// get serializer based on type of instance
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer actualSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					actualSerializer.Read(serializationContext, rolePlayer, reader);
					// Since only one instance is serialized, we are done here. Exit out of the loop.
					break;
				}
				else
				{
					dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					// skip this invalid element
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}
			if (rolePlayer == null)
			{
				dratenixSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PersistentObjectModelHasPersistentRootObject");
			}
		}

		/// <summary>
		/// Read instance properties from attributes.
		/// </summary>
		/// <param name="serializationContext">serializationContext</param>
		/// <param name="element">element</param>
		/// <param name="reader">reader</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Read instance contained elements.
		/// </summary>
		/// <param name="serializationContext">serializationContext</param>
		/// <param name="element">element</param>
		/// <param name="reader">reader</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Try create instance of type using supplied xml reader.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (reader == null) throw new System.ArgumentNullException("reader");
			if (partition == null) throw new System.ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, /*derivedTypesOnly =*/false);
		}

		/// <summary>
		/// Try create instance of type derived from type supplied by using xmlTagName to derive actual type.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (reader == null) throw new System.ArgumentNullException("reader");
			if (partition == null) throw new System.ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, /*derivedTypesOnly =*/true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}

		/// <summary>
		/// Internal helper method to serializer instance of this type using supplied xml reader.
		/// If derivedTypesOnly is set, we just check against derived classes and create instance of matching type.
		/// </summary>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (!derivedTypesOnly && System.String.Compare(tag, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if (this.derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedType;
					if (this.derivedClasses.TryGetValue(tag, out derivedType) && derivedType != null)
					{
						PersistentObjectModelHasPersistentRootObjectSerializer actualDerivedSerializer = serializationContext.Directory.GetSerializer(derivedType.Id) as PersistentObjectModelHasPersistentRootObjectSerializer;
						element = actualDerivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Create instance of type PersistentObjectModelHasPersistentRootObject.
		/// Override this method in derived classes to return derived types if applicable. 
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			return new dratenix.Dsl.PersistentObjectModelHasPersistentRootObject(
				partition,
				new Microsoft.VisualStudio.Modeling.RoleAssignment[] {
					Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId),
					Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId)
				});
		}

		/// <summary>
		/// Construct in-memory lookup table of domain class instances keyed by xml tag name.
		/// Note: Don't pollute this table with non-instance domain classes having the same
		///       xml tag name as instance domain classes.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo thisClassInfo = domainDataDirectory.GetDomainClass(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassesInfo = thisClassInfo.AllDescendants;
			if (derivedClassesInfo != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in derivedClassesInfo)
				{
					System.Type derivedImplementationClass = derivedClassInfo.ImplementationClass;
					// Don't bother trying to lookup non-instance classes
					if (!derivedImplementationClass.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (derivedSerializer != null)
						{
							string derivedTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(derivedTagName))
							{
								this.derivedClasses.Add(derivedTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Relationship whose role player is moniker xml tag name.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Name of moniker name attribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Try create moniker instance of type using supplied xml reader.
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			if (reader == null) throw new System.ArgumentNullException("reader");
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			if (partition == null) throw new System.ArgumentNullException("partition");
			
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tag = reader.LocalName;
				if (System.String.Compare(tag, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedType;
					if (this.derivedClassMonikers.TryGetValue(tag, out derivedType) && derivedType != null)
					{
						PersistentObjectModelHasPersistentRootObjectSerializer actualDerivedSerializer = serializationContext.Directory.GetSerializer(derivedType.Id) as PersistentObjectModelHasPersistentRootObjectSerializer;
						moniker = actualDerivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}		
			return moniker;
		}

		/// <summary>
		/// Create moniker instance of type PersistentObjectModelHasPersistentRootObjectMoniker.
		/// Override this method in derived classes to return derived types if applicable. 
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Construct in-memory lookup table of Moniker classes having custom moniker tags.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo thisClassInfo = domainDataDirectory.GetDomainClass(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassesInfo = thisClassInfo.AllDescendants;
			if (derivedClassesInfo != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in derivedClassesInfo)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedSerializer != null)
					{
						string derivedTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(derivedTagName))
						{
							this.derivedClassMonikers.Add(derivedTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion //Read methods
		#region WriteMoniker and Write methods
		/// <summary>
		///  Write moniker of PersistentObjectModelHasPersistentRootObject using supplied xml writer.
		/// Overriden to log error.
		/// </summary>
		/// <remarks>
		/// Can never moniker a relationship.
		/// </remarks>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			dratenixSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PersistentObjectModelHasPersistentRootObject");
		}

		/// <summary>
		/// Write element PersistentObjectModelHasPersistentRootObject to xml using supplied xml writer.
		/// </summary>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Write instance properties as xml attributes.
		/// </summary>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write contained elements as xml elements.
		/// </summary>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion //WriteMoniker and Write methods

		#region Helpers
		/// <summary>
		/// Calculate qualified name for a model element for use in Xml Tagging.
		/// Override this if you need to add different qualifier tags.
		/// </summary>
		/// <param name="directory">serializer directory</param>
		/// <param name="element">element to find name for</param>
		/// <returns>qualified name</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) throw new System.ArgumentNullException("directory");
			if (element == null) throw new System.ArgumentNullException("element");

			dratenix.Dsl.PersistentObjectModelHasPersistentRootObject domainElement = element as dratenix.Dsl.PersistentObjectModelHasPersistentRootObject;
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer = domainElement.PersistentObjectModel;
			if (null != sourceRolePlayer)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceRolePlayerSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceRolePlayerSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Calculate moniker qualifier for a model element for use in Xml calls.
		/// Override this if you need to add different qualifier tags.
		/// </summary>
		/// <param name="directory">serializer directory</param>
		/// <param name="element">element to find name for</param>
		/// <returns>moniker qualifier</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			if (directory == null) throw new System.ArgumentNullException("directory");
			if (element == null) throw new System.ArgumentNullException("element");
			dratenix.Dsl.PersistentObjectModelHasPersistentRootObject domainElement = element as dratenix.Dsl.PersistentObjectModelHasPersistentRootObject;
			Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer = domainElement.PersistentObjectModel;
			if (null != sourceRolePlayer)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer sourceRolePlayerSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				return sourceRolePlayerSerializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// Return true if any instance of this type can be explicitly serialized with an id attribute.
		/// Override this to to return false if none of the instances of this type can be explicitly 
		/// serialized with id attributes.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Return true if all of the instances of this relationship type specify fullForm in the domain model.
		/// Override this to to return false if none of the instances of this type can be automatically serialized in full form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}

		#endregion //Helpers
	}
	#endregion //PersistentObjectModelHasPersistentRootObjectSerializer
}
#pragma warning restore 1591
