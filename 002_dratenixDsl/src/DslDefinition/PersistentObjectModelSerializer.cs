using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
namespace dratenix.Dsl
{
	/// <summary>
	/// Serializer PersistentObjectModelSerializer for DomainClass PersistentObjectModel.
	/// </summary>
	public partial class PersistentObjectModelSerializer : NamedElementSerializer
	{
		#region Constructor, State
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		/// <summary>
		/// PersistentObjectModelSerializer Constructor
		/// </summary>
		public PersistentObjectModelSerializer()
		{
		}
		/// <summary>
		/// Reset any state cached by the Deserialize method.
		/// The Deserialize method can be called multiple times, from the VSPackage or from tests.
		/// This method should be called after each use.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Constructor, State
		#region DomainObjectSerializer Implementation
		/// <summary>
		/// Gets the xml tag name used to serialize DomainClass PersistentObjectModel
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "PersistentObjectModel"; }
		}
		/// <summary>
		/// Gets the xml tag name used to serialize DomainClass PersistentObjectModel moniker
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "PersistentObjectModelMoniker"; }
		}
		/// <summary>
		/// Gets the name of the corresponding moniker attribute in this element.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "Name"; }
		}
		/// <summary>
		/// Reads a DomainClass PersistentObjectModel and sets its properties and contained elements. 
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The in-memory element corresponding to this serializer.</param>
		/// <param name="reader">The XmlReader to deserialize from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			if(element == null) throw new ArgumentNullException("element");
			if(reader == null) throw new ArgumentNullException("reader");

			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if(!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				dratenixSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					ReadElements(serializationContext, element, reader);
					// If I haven't read anything yet, that's an error.
					if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						dratenixSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						SerializationUtilities.Skip(reader);
					}
				}
			}
			SerializationUtilities.Skip(reader); // Skip ending tag or empty element tag
		}
		/// <summary>
		/// Reads the child elements of an element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The in-memory element corresponding to this serializer.</param>
		/// <param name="reader">The XmlReader to deserialize from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			PersistentObjectModel typedElement = element as PersistentObjectModel;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, typedElement, reader);
			}
		}
		/// <summary>
		/// Reads the child elements of an element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The in-memory element corresponding to this serializer.</param>
		/// <param name="reader">The XmlReader to deserialize from.</param>
		private static void ReadChildElements(SerializationContext serializationContext, PersistentObjectModel element, XmlReader reader)
		{
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				switch(reader.LocalName)
				{
					case "Comments":
						if(reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadPersistentObjectModelHasCommentsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						continue;
					case "persistentObjects":
						if(reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadPersistentObjectModelHasPersistentObjectsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						continue;
					case "persistentRootObject":
						if(reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadPersistentObjectModelHasPersistentRootObjectInstance(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						continue;
				}
				break;
			}
		}
		/// <summary>
		/// Reads the instances of PersistentObjectModelHasComments and its related types from an xml tag.
		/// </summary>
		private static void ReadPersistentObjectModelHasCommentsInstances(SerializationContext serializationContext, PersistentObjectModel element, XmlReader reader)
		{
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.Comment.DomainClassId);
				dratenix.Dsl.Comment instance = instanceSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as dratenix.Dsl.Comment;
				if(instance != null)
				{
					element.Comments.Add(instance);
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					System.Type instanceType = typeof(dratenix.Dsl.PersistentObjectModelHasComments);
					DomainRelationshipXmlSerializer instanceRelationshipSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.PersistentObjectModelHasComments.DomainClassId) as DomainRelationshipXmlSerializer;
					dratenix.Dsl.PersistentObjectModelHasComments instanceRelationship = instanceRelationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as dratenix.Dsl.PersistentObjectModelHasComments;
					if(instanceRelationship != null)
					{
						// A link of exactly this type should have been written in short form.
						if(instanceRelationship.GetType() == instanceType)
						{
							dratenixSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(dratenix.Dsl.PersistentObjectModelHasComments));
						}
						DomainRoleInfo.SetRolePlayer(instanceRelationship, dratenix.Dsl.PersistentObjectModelHasComments.PersistentObjectModelDomainRoleId, element);
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instanceRelationship.GetDomainClass().Id);
						serializer.Read(serializationContext, instanceRelationship, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads the instances of PersistentObjectModelHasPersistentObjects and its related types from an xml tag.
		/// </summary>
		private static void ReadPersistentObjectModelHasPersistentObjectsInstances(SerializationContext serializationContext, PersistentObjectModel element, XmlReader reader)
		{
			while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.PersistentObject.DomainClassId);
				dratenix.Dsl.PersistentObject instance = instanceSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as dratenix.Dsl.PersistentObject;
				if(instance != null)
				{
					element.PersistentObjects.Add(instance);
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
					serializer.Read(serializationContext, instance, reader);
				}
				else
				{
					System.Type instanceType = typeof(dratenix.Dsl.PersistentObjectModelHasPersistentObjects);
					DomainRelationshipXmlSerializer instanceRelationshipSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.PersistentObjectModelHasPersistentObjects.DomainClassId) as DomainRelationshipXmlSerializer;
					dratenix.Dsl.PersistentObjectModelHasPersistentObjects instanceRelationship = instanceRelationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as dratenix.Dsl.PersistentObjectModelHasPersistentObjects;
					if(instanceRelationship != null)
					{
						// A link of exactly this type should have been written in short form.
						if(instanceRelationship.GetType() == instanceType)
						{
							dratenixSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(dratenix.Dsl.PersistentObjectModelHasPersistentObjects));
						}
						DomainRoleInfo.SetRolePlayer(instanceRelationship, dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectModelDomainRoleId, element);
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instanceRelationship.GetDomainClass().Id);
						serializer.Read(serializationContext, instanceRelationship, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads the instances of PersistentObjectModelHasPersistentRootObject and its related types from an xml tag.
		/// </summary>
		private static void ReadPersistentObjectModelHasPersistentRootObjectInstance(SerializationContext serializationContext, PersistentObjectModel element, XmlReader reader)
		{
			if(DomainRoleInfo.GetElementLinks<PersistentObjectModelHasPersistentRootObject>(element, PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId).Count > 0)
			{
				// Only one root object is allowed; skip duplicates.
				SerializationUtilities.Skip(reader);
			}
			else
			{
				while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.PersistentRootObject.DomainClassId);
					dratenix.Dsl.PersistentRootObject instance = instanceSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as dratenix.Dsl.PersistentRootObject;
					if(instance != null)
					{
						element.PersistentRootObject = instance;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instance.GetDomainClass().Id);
						serializer.Read(serializationContext, instance, reader);
						return;
					}
					else
					{
						System.Type instanceType = typeof(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject);
						DomainRelationshipXmlSerializer instanceRelationshipSerializer = serializationContext.Directory.GetSerializer(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.DomainClassId) as DomainRelationshipXmlSerializer;
						dratenix.Dsl.PersistentObjectModelHasPersistentRootObject instanceRelationship = instanceRelationshipSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as dratenix.Dsl.PersistentObjectModelHasPersistentRootObject;
						if(instanceRelationship != null)
						{
							// A link of exactly this type should have been written in short form.
							if(instanceRelationship.GetType() == instanceType)
							{
								dratenixSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject));
							}
							DomainRoleInfo.SetRolePlayer(instanceRelationship, dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId, element);
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(instanceRelationship.GetDomainClass().Id);
							serializer.Read(serializationContext, instanceRelationship, reader);
							return;
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
		}
		#endregion // DomainObjectSerializer Implementation
		#region DomainModelSerializer (also for Element as Root) Implementation
		/// <summary>
		/// Tries to create an instance of an embedded element at that is of a type derived from DomainClass PersistentObjectModel.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader</param>
		/// <param name="partition">Partition to use if instance was created.</param>
		/// <returns>The created instance, or null.</returns>
		public override ModelElement TryCreateInstance (SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			if(reader == null) throw new ArgumentNullException("reader");
			if(partition == null) throw new ArgumentNullException("partition");
			ModelElement retVal = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if(string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					if(derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo clsInfo = null;
					if(derivedClasses.TryGetValue(localName, out clsInfo) && clsInfo != null)
					{
						// Found a matching derived class, get its serializer to create and read
						PersistentObjectModelSerializer derivedSerializer = serializationContext.Directory.GetSerializer(clsInfo.Id) as PersistentObjectModelSerializer;
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Creates an instance of a DomainModelSerializer that corresponds to the type served by this serializer.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">The XmlReader</param>
		/// <param name="partition">Partition to use if instance was created.</param>
		/// <returns>The created instance or null if instance was not created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new PersistentObjectModel(partition);
		}
		/// <summary>
		/// Adds derived classes and their serializers to a look-up table, to enable creation and deserialization from the instance.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">An instance of the DomainDataDirectory to be used to obtain DomainClassInfo.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo containingClass = domainDataDirectory.GetDomainClass(PersistentObjectModel.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = containingClass.AllDescendants;
			if(allDescendants != null)
			{
				foreach(DomainClassInfo descendantClass in allDescendants)
				{
					System.Type implementationClass = descendantClass.ImplementationClass;
					if(!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendantClass.Id);
						if(derivedSerializer != null)
						{
							string derivedXmlTag = derivedSerializer.XmlTagName;
							if(!string.IsNullOrEmpty(derivedXmlTag))
							{
								derivedClasses.Add(derivedXmlTag, descendantClass);
							}
						}
					}
				}
			}
		}
		#endregion // DomainModelSerializer (also for Element as Root) Implementation
		#region DomainRelationshipXmlSerializer Implementation
		/// <summary>
		/// Tries to create a moniker instance from an embedded element at that is of a type derived from DomainClass PersistentObjectModel.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to read the serialized object from.</param>
		/// <param name="sourceRolePlayer">Parent element of moniker.</param>
		/// <param name="relDomainClassId">Id of child ModelElement.</param>
		/// <param name="partition">Partition of instance being created.</param>
		/// <returns>The created instance.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			if(reader == null) throw new ArgumentNullException("reader");
			if(sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			if(partition == null) throw new ArgumentNullException("partition");
			Microsoft.VisualStudio.Modeling.Moniker retVal = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if(string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					retVal = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					
					if(derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					DomainClassInfo clsInfo = null;
					if(derivedClassMonikers.TryGetValue(localName, out clsInfo) && clsInfo != null)
					{
						// Found a matching derived class, get its serializer to create and read
						PersistentObjectModelSerializer derivedSerializer = serializationContext.Directory.GetSerializer(clsInfo.Id) as PersistentObjectModelSerializer;
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Creates an instance of a moniker that corresponds to the type served by this serializer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader to read the serialized object from.</param>
		/// <param name="sourceRolePlayer">Parent element of moniker.</param>
		/// <param name="relDomainClassId">Id of child ModelElement.</param>
		/// <param name="partition">Partition of instance being created.</param>
		/// <returns>The created instance.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerString = dratenixSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerString))
			{
				dratenixSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Microsoft.VisualStudio.Modeling.Moniker retVal = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, PersistentObjectModel.DomainClassId, monikerString, partition.Store);
			retVal.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				retVal.Line = lineInfo.LineNumber;
				retVal.Column = lineInfo.LinePosition;
			}
			return retVal;
		}
		/// <summary>
		/// Adds derived classes and their serializers to a look-up table, to enable creation and deserialization from the instance.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="domainDataDirectory">An instance of the DomainDataDirectory to be used to obtain DomainClassInfo.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo containingClass = domainDataDirectory.GetDomainClass(PersistentObjectModel.DomainClassId);
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = containingClass.AllDescendants;
			if(allDescendants != null)
			{
				foreach(DomainClassInfo descendantClass in allDescendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendantClass.Id);
					if(derivedSerializer != null)
					{
						string derivedXmlTag = derivedSerializer.MonikerTagName;
						if(!string.IsNullOrEmpty(derivedXmlTag))
						{
							derivedClassMonikers.Add(derivedXmlTag, descendantClass);
						}
					}
				}
			}
		}
		#endregion // DomainRelationshipXmlSerializer Implementation
		#region DomainRelationshipDoubleHandledXmlSerializer (DRM Child Moniker) Implementation
		/// <summary>
		/// Writes the moniker to an XML stream.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The in-memory element corresponding to this serializer.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		/// <param name="sourceRolePlayer">The parent element of the moniker.</param>
		/// <param name="relSerializer">Serializer for the owning relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			if(element == null) throw new ArgumentNullException("element");
			if(writer == null) throw new ArgumentNullException("writer");
			if(sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			if(relSerializer == null) throw new ArgumentNullException("relSerializer");
			string monikerValue = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			writer.WriteStartElement(this.MonikerTagName);
			dratenixSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}
		#endregion // DomainRelationshipDoubleHandledXmlSerializer Implementation
		#region ElementAsRootXmlSerializer Implementation
		/// <summary>
		/// Writes the element to an XML stream.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		/// <param name="rootElementSettings">A RootElementSettings instance.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			if(element == null) throw new ArgumentNullException("element");
			if(writer == null) throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if(rootElementSettings != null && rootElementSettings.Version != null)
			{
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			}
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if(rootElementSettings != null && !serializationContext.Result.Failed)
			{
				dratenixSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if(!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		#endregion // ElementAsRootXmlSerializer Implementation
		#region DomainModelSerializer Write Implementation
		/// <summary>
		/// Writes the contained elements of the element that this serializer handles.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			PersistentObjectModel typedElement = element as PersistentObjectModel;
			if(!serializationContext.Result.Failed)
			{
				WriteChildElements(serializationContext, typedElement, writer);
			}
		}
		/// <summary>
		/// Writes the child elements of an element.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The in-memory element corresponding to this serializer.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		private static void WriteChildElements(SerializationContext serializationContext, PersistentObjectModel element, XmlWriter writer)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<PersistentObjectModelHasComments> relLinks01 = dratenix.Dsl.PersistentObjectModelHasComments.GetLinksToComments(element);
			if (!serializationContext.Result.Failed && relLinks01.Count > 0)
			{
				writer.WriteStartElement("Comments");
				System.Type relInstanceType = typeof(dratenix.Dsl.PersistentObjectModelHasComments);
				foreach (dratenix.Dsl.PersistentObjectModelHasComments relLink in relLinks01)
				{
					if(serializationContext.Result.Failed) break;
					if(relLink.GetType() != relInstanceType)
					{
						DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relLink.GetDomainClass().Id);
						relSerializer.Write(serializationContext, relLink, writer);
					}
					else
					{
						dratenix.Dsl.Comment target = relLink.Comment;
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						targetSerializer.Write(serializationContext, target, writer);
					}
				}
				writer.WriteEndElement();
			}
			System.Collections.ObjectModel.ReadOnlyCollection<PersistentObjectModelHasPersistentObjects> relLinks03 = dratenix.Dsl.PersistentObjectModelHasPersistentObjects.GetLinksToPersistentObjects(element);
			if (!serializationContext.Result.Failed && relLinks03.Count > 0)
			{
				writer.WriteStartElement("persistentObjects");
				System.Type relInstanceType = typeof(dratenix.Dsl.PersistentObjectModelHasPersistentObjects);
				foreach (dratenix.Dsl.PersistentObjectModelHasPersistentObjects relLink in relLinks03)
				{
					if(serializationContext.Result.Failed) break;
					if(relLink.GetType() != relInstanceType)
					{
						DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relLink.GetDomainClass().Id);
						relSerializer.Write(serializationContext, relLink, writer);
					}
					else
					{
						dratenix.Dsl.PersistentObject target = relLink.PersistentObject;
						DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						targetSerializer.Write(serializationContext, target, writer);
					}
				}
				writer.WriteEndElement();
			}
			dratenix.Dsl.PersistentObjectModelHasPersistentRootObject relLink02 = dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.GetLinkToPersistentRootObject(element);
			if (!serializationContext.Result.Failed && relLink02 != null)
			{
				writer.WriteStartElement("persistentRootObject");
				System.Type relInstanceType = typeof(dratenix.Dsl.PersistentObjectModelHasPersistentRootObject);
				if(relLink02.GetType() != relInstanceType)
				{
					DomainClassXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relLink02.GetDomainClass().Id);
					relSerializer.Write(serializationContext, relLink02, writer);
				}
				else
				{
					dratenix.Dsl.PersistentRootObject target = relLink02.PersistentRootObject;
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
					targetSerializer.Write(serializationContext, target, writer);
				}
				writer.WriteEndElement();
			}
		}
		#endregion // DomainModelSerializer Write Implementation
		#region Utility Functions
		/// <summary>
		/// Calculates the qualified name of the element.
		/// </summary>
		/// <param name="directory">An instance of DomainXmlSerializerDirectory, which can be used to obtain serializers.</param>
		/// <param name="element">The element.</param>
		/// <returns>The qualified name of the element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null) throw new ArgumentNullException("directory");
			if(element == null) throw new ArgumentNullException("element");

			dratenix.Dsl.PersistentObjectModel typedElement = element as dratenix.Dsl.PersistentObjectModel;
			string propName = typedElement.Name;
			string embeddingContext = null;
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(element);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				embeddingContext = parentSerializer.CalculateQualifiedName(directory, parent);
			}
			if (string.IsNullOrEmpty(embeddingContext))
			{
				return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", new object[] {propName});
			}
			else
			{
				if(SimpleMonikerResolver.IsFullyQualified(embeddingContext))
				{
					return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", new object[] {embeddingContext, propName});
				}
				else
				{
					return string.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", new object[] {embeddingContext, propName});
				}

			}
		}
		/// <summary>
		/// Gets the qualifier for the the element moniker.
		/// </summary>
		/// <param name="directory">An instance of DomainXmlSerializerDirectory, which can be used to obtain serializers.</param>
		/// <param name="element">The element.</param>
		/// <returns>The Qualifier part of the element's moniker.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if(directory == null) throw new ArgumentNullException("directory");
			if(element == null) throw new ArgumentNullException("element");

			dratenix.Dsl.PersistentObjectModel typedElement = element as dratenix.Dsl.PersistentObjectModel;
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(typedElement);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			return string.Empty;
		}
		#endregion // Utility Functions
	}
}
