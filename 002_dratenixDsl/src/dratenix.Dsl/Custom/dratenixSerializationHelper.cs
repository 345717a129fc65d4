namespace dratenix.Dsl
{
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Validation;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Xml;

	#region dratenixSerializationHelper
	/// <summary>
	/// Reads and writes the model file (.dratenix) and the diagram file (.dratenix.diagram) through the serializers
	/// of dratenixSerializationBehavior.
	/// </summary>
	public partial class dratenixSerializationHelper
	{
		/// <summary>
		/// The language version written to the files and expected in them.
		/// </summary>
		private static readonly Version ModelVersion = new Version(1, 0, 0, 0);

		private static dratenixSerializationHelper instance;
		private DomainXmlSerializerDirectory directory;

		/// <summary>
		/// Singleton instance of the serialization helper.
		/// </summary>
		public static dratenixSerializationHelper Instance
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Created lazily on first use; the private constructor leaves this property as the
				// only way to get an instance.
				if (instance == null)
				{
					instance = new dratenixSerializationHelper();
				}
				return instance;
			}
		}

		private dratenixSerializationHelper()
		{
		}

		#region Serializers and monikers
		/// <summary>
		/// Registers the moniker resolver of this domain model with the store (called from the domain model's constructor).
		/// </summary>
		public virtual void InitializeSerialization(Store store)
		{
			if (store == null) throw new ArgumentNullException("store");
			// Each call registers a new resolver, but all of them share the cached serializer
			// directory.
			store.AddMonikerResolver(dratenixDomainModel.DomainModelId, new dratenixSerializationBehaviorMonikerResolver(store, this.GetDirectory(store)));
		}

		/// <summary>
		/// The directory of the serializers to use.
		/// </summary>
		protected virtual DomainXmlSerializerDirectory GetDirectory(Store store)
		{
			// Built once per helper and shared by every store; the store argument does not select
			// it.
			if (this.directory == null)
			{
				DomainXmlSerializerDirectory newDirectory = new DomainXmlSerializerDirectory();
				newDirectory.AddBehavior(dratenixSerializationBehavior.Instance);
				this.directory = newDirectory;
			}
			return this.directory;
		}

		/// <summary>
		/// New moniker resolvers of the domain models, by domain model id.
		/// </summary>
		public virtual IDictionary<Guid, IMonikerResolver> GetMonikerResolvers(Store store)
		{
			if (store == null) throw new ArgumentNullException("store");
			Dictionary<Guid, IMonikerResolver> result = new Dictionary<Guid, IMonikerResolver>();
			result.Add(dratenixDomainModel.DomainModelId, new dratenixSerializationBehaviorMonikerResolver(store, this.GetDirectory(store)));
			return result;
		}
		#endregion

		#region Attributes and extensions
		/// <summary>
		/// Reads an attribute of the element's XML tag.
		/// </summary>
		public virtual string ReadAttribute(SerializationContext serializationContext, ModelElement element, XmlReader reader, string attributeName)
		{
			// Virtual hook the generated serializers call for moniker attributes, so an override
			// changes how every such attribute is read.
			return reader.GetAttribute(attributeName);
		}

		/// <summary>
		/// Writes an attribute of the element's XML tag.
		/// </summary>
		public virtual void WriteAttributeString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string attributeName, string attributeValue)
		{
			writer.WriteAttributeString(attributeName, attributeValue);
		}

		/// <summary>
		/// Reads the extension data of an element. This language writes none, so there is nothing to read.
		/// </summary>
		public virtual void ReadExtensions(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>
		/// Writes the extension data of an element. This language has none.
		/// </summary>
		public virtual void WriteExtensions(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion

		#region Load
		/// <summary>
		/// Loads a model file into the partition; messages and failure go to the serialization result. With a validation
		/// controller, the loaded elements are validated (Load category) and the messages are added to the result.
		/// </summary>
		public virtual PersistentObjectModel LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (partition == null) throw new ArgumentNullException("partition");
			// An empty file name is rejected with ArgumentNullException as well.
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");

			DomainXmlSerializerDirectory directory = this.GetDirectory(partition.Store);
			SerializationContext serializationContext = new SerializationContext(directory, fileName, serializationResult);
			PersistentObjectModel modelRoot;
			using (Transaction t = BeginSerializingTransaction(partition, "Load model from " + fileName, serializationContext))
			{
				modelRoot = this.ReadRootElement(serializationContext, directory.GetSerializer(PersistentObjectModel.DomainClassId), partition, fileName) as PersistentObjectModel;
				if (serializationResult.Failed)
				{
					// Rolling back removes every element created by a partial read, so a failed
					// load leaves the partition as it was.
					t.Rollback();
					return null;
				}
				t.Commit();
			}
			// Validation runs only after the load transaction has committed, so it sees the fully
			// read model. The using block detaches the observer when validation ends, also on
			// exception.
			if (!serializationResult.Failed && validationController != null)
			{
				using (new SerializationValidationObserver(serializationResult, validationController, fileName))
				{
					validationController.Validate(partition.ElementDirectory.AllElements, ValidationCategories.Load);
				}
			}
			// Checked again after validation because errors the observer adds can make the result
			// failed. Null is then returned even though the loaded elements stay committed in the
			// partition.
			return serializationResult.Failed ? null : modelRoot;
		}

		/// <summary>
		/// Loads a model file and its diagram file. A missing diagram file gives a new diagram with a shape for each element.
		/// </summary>
		public virtual PersistentObjectModel LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISchemaResolver schemaResolver, ValidationController validationController, ISerializerLocator serializerLocator)
		{
			if (diagramPartition == null) throw new ArgumentNullException("diagramPartition");
			if (string.IsNullOrEmpty(diagramFileName)) throw new ArgumentNullException("diagramFileName");

			PersistentObjectModel modelRoot = this.LoadModel(serializationResult, modelPartition, modelFileName, schemaResolver, validationController, serializerLocator);
			if (modelRoot == null)
			{
				return null;
			}
			dratenixDiagram diagram = null;
			if (File.Exists(diagramFileName))
			{
				DomainXmlSerializerDirectory directory = this.GetDirectory(diagramPartition.Store);
				SerializationContext serializationContext = new SerializationContext(directory, diagramFileName, serializationResult);
				using (Transaction t = BeginSerializingTransaction(diagramPartition, "Load diagram from " + diagramFileName, serializationContext))
				{
					diagram = this.ReadRootElement(serializationContext, directory.GetSerializer(dratenixDiagram.DomainClassId), diagramPartition, diagramFileName) as dratenixDiagram;
					if (serializationResult.Failed)
					{
						t.Rollback();
						// Only the diagram transaction is rolled back here; the model loaded into
						// the model partition stays.
						return null;
					}
					t.Commit();
				}
			}
			// Covers both a missing diagram file and a diagram that was read but is not yet bound
			// to a model element. An existing unbound diagram is reused rather than replaced.
			if (diagram == null || diagram.ModelElement == null)
			{
				using (Transaction t = diagramPartition.Store.TransactionManager.BeginTransaction("Bind diagram", true))
				{
					// A new diagram gets a shape for each element of the model when it is associated.
					diagram = diagram ?? new dratenixDiagram(diagramPartition);
					diagram.Associate(modelRoot);
					t.Commit();
				}
			}
			return serializationResult.Failed ? null : modelRoot;
		}

		/// <summary>
		/// Reads the root element of a file with the given serializer; XML errors become messages.
		/// </summary>
		private ModelElement ReadRootElement(SerializationContext serializationContext, DomainClassXmlSerializer rootSerializer, Partition partition, string fileName)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			try
			{
				using (XmlReader reader = XmlReader.Create(fileName, settings))
				{
					// Skips the XML declaration and leading whitespace so the reader sits on the
					// root element before the root serializer inspects its tag.
					reader.MoveToContent();
					ModelElement rootElement = rootSerializer.TryCreateInstance(serializationContext, reader, partition);
					if (rootElement == null)
					{
						// The root tag did not match the serializer; reader.Name is the tag that
						// was found.
						SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, string.Format(System.Globalization.CultureInfo.CurrentCulture, dratenixDomainModel.SingletonResourceManager.GetString("UnexpectedXmlElement"), reader.Name), reader as IXmlLineInfo);
						return null;
					}
					string dslVersion = reader.GetAttribute("dslVersion");
					Version version;
					if (dslVersion != null && (!Version.TryParse(dslVersion, out version) || version != ModelVersion))
					{
						dratenixSerializationBehaviorSerializationMessages.VersionMismatch(serializationContext, reader, ModelVersion, version ?? new Version(0, 0, 0, 0));
						return null;
					}
					rootSerializer.Read(serializationContext, rootElement, reader);
					return rootElement;
				}
			}
			catch (XmlException ex)
			{
				// Only malformed XML becomes a message with its line and position. I/O errors such
				// as a missing file are not XmlException and propagate to the caller.
				SerializationUtilities.AddMessage(serializationContext.Result, fileName, SerializationMessageKind.Error, ex.Message, ex.LineNumber, ex.LinePosition);
				return null;
			}
		}

		/// <summary>
		/// Begins a serializing transaction that carries the serialization context for moniker resolution.
		/// </summary>
		private static Transaction BeginSerializingTransaction(Partition partition, string name, SerializationContext serializationContext)
		{
			Transaction t = partition.Store.TransactionManager.BeginTransaction(name, true);
			t.Context.ContextInfo[SerializationContext.TransactionContextKey] = serializationContext;
			return t;
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the model file; the file is written only when serialization succeeded.
		/// </summary>
		public virtual void SaveModel(SerializationResult serializationResult, PersistentObjectModel modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (modelRoot == null) throw new ArgumentNullException("modelRoot");
			// Writing to memory first keeps an existing file intact when serialization fails.
			using (MemoryStream modelContent = this.WriteRootElement(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed)
				{
					File.WriteAllBytes(fileName, modelContent.ToArray());
				}
			}
		}

		/// <summary>
		/// Saves the model file and the diagram file; neither is written unless both serialized without failure.
		/// </summary>
		public virtual void SaveModelAndDiagram(SerializationResult serializationResult, PersistentObjectModel modelRoot, string modelFileName, dratenixDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (modelRoot == null) throw new ArgumentNullException("modelRoot");
			if (diagram == null) throw new ArgumentNullException("diagram");
			// Both roots are serialized into memory before anything touches disk, so an error in
			// either one leaves both files unchanged. The diagram is serialized even after the
			// model failed, which adds its messages to the same result.
			using (MemoryStream modelContent = this.WriteRootElement(serializationResult, modelRoot, modelFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			using (MemoryStream diagramContent = this.WriteRootElement(serializationResult, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed)
				{
					File.WriteAllBytes(modelFileName, modelContent.ToArray());
					File.WriteAllBytes(diagramFileName, diagramContent.ToArray());
				}
			}
		}

		/// <summary>
		/// Saves the diagram file alone.
		/// </summary>
		public virtual void SaveDiagram(SerializationResult serializationResult, dratenixDiagram diagram, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			if (diagram == null) throw new ArgumentNullException("diagram");
			using (MemoryStream diagramContent = this.WriteRootElement(serializationResult, diagram, fileName, encoding, writeOptionalPropertiesWithDefaultValue))
			{
				if (!serializationResult.Failed)
				{
					File.WriteAllBytes(fileName, diagramContent.ToArray());
				}
			}
		}

		/// <summary>
		/// The model as it would be saved, as a string; empty when it cannot be serialized.
		/// </summary>
		public virtual string GetSerializedModelString(PersistentObjectModel modelRoot, Encoding encoding)
		{
			if (modelRoot == null)
			{
				return string.Empty;
			}
			SerializationResult serializationResult = new SerializationResult();
			using (MemoryStream modelContent = this.WriteRootElement(serializationResult, modelRoot, string.Empty, encoding, false))
			{
				// The writer leaves the stream at its end; without rewinding, ReadToEnd would
				// return an empty string.
				modelContent.Position = 0;
				// Decodes with the same encoding the writer used, defaulting to UTF-8 in both
				// places.
				return serializationResult.Failed ? string.Empty : new StreamReader(modelContent, encoding ?? Encoding.UTF8).ReadToEnd();
			}
		}

		/// <summary>
		/// Writes a root element (model or diagram) with its serializer into memory.
		/// </summary>
		private MemoryStream WriteRootElement(SerializationResult serializationResult, ModelElement rootElement, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
		{
			DomainXmlSerializerDirectory directory = this.GetDirectory(rootElement.Store);
			SerializationContext serializationContext = new SerializationContext(directory, fileName, serializationResult);
			serializationContext.WriteOptionalPropertiesWithDefaultValue = writeOptionalPropertiesWithDefaultValue;
			RootElementSettings rootElementSettings = new RootElementSettings();
			rootElementSettings.SchemaTargetNamespace = dratenixSerializationBehavior.DomainModelXmlNamespace;
			rootElementSettings.Version = ModelVersion;
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = encoding ?? Encoding.UTF8;
			MemoryStream content = new MemoryStream();
			// Disposing the writer flushes it into the stream. The stream itself is returned open,
			// and the caller disposes it.
			using (XmlWriter writer = XmlWriter.Create(content, settings))
			{
				directory.GetSerializer(rootElement.GetDomainClass().Id).Write(serializationContext, rootElement, writer, rootElementSettings);
			}
			return content;
		}
		#endregion

		#region SerializationValidationObserver
		/// <summary>
		/// Adds the messages of a validation run to a serialization result while it is attached.
		/// </summary>
		private sealed class SerializationValidationObserver : ValidationMessageObserver, IDisposable
		{
			private SerializationResult serializationResult;
			private ValidationController validationController;
			private string fileName;

			internal SerializationValidationObserver(SerializationResult serializationResult, ValidationController validationController, string fileName)
			{
				this.serializationResult = serializationResult;
				this.validationController = validationController;
				this.fileName = fileName;
				// The observer is attached as soon as it is created and detached only by Dispose,
				// so it belongs in a using block around the validation run.
				validationController.AddObserver(this);
			}

			protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
			{
				// Validation types other than Error and Warning are reported as Info. Line and
				// column are 0 because a validation message carries no position in the file.
				SerializationMessageKind kind = addedMessage.Type == ViolationType.Error ? SerializationMessageKind.Error
					: addedMessage.Type == ViolationType.Warning ? SerializationMessageKind.Warning : SerializationMessageKind.Info;
				SerializationUtilities.AddMessage(this.serializationResult, this.fileName, kind, addedMessage.Description, 0, 0);
			}

			public void Dispose()
			{
				this.validationController.RemoveObserver(this);
			}
		}
		#endregion
	}
	#endregion // dratenixSerializationHelper
}
