using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;
namespace dratenix.Dsl
{
	/// <summary>
	/// Serializer for domain model types based on an abstract base domain model serializer.
	/// </summary>
	public abstract class dratenixDomainModelSerializerBase : DslModeling::IDomainModelSerializer
	{
		#region IDomainModelSerializer Implementation
		/// <summary>
		/// Gets the xml namespace of the serialized data in the Domain Model.
		/// </summary>
		public virtual string DomainModelNamespace
		{
			// This must equal the namespace passed to the DomainModelSerializer attribute, because
			// both read the same constant. Changing one without the other splits them.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return dratenixSerializationBehaviorBase.DomainModelXmlNamespace; }
		}

		/// <summary>
		/// Determines whether the Domain Model data is serializable.
		/// </summary>
		public virtual bool IsSerializable
		{
			// This always returns true. A subclass has to override it to turn serialization off.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return true; }
		}

		/// <summary>
		/// Gets the Type of the Domain Model that this serializer actually serializes.
		/// </summary>
		public virtual global::System.Type DomainModelType
		{
			// This must stay the same type named in the DomainModelSerializer attribute on
			// dratenixDomainModelSerializer.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return typeof(dratenixDomainModel); }
		}
		
		/// <summary>
		/// The file extension used to save the model.
		/// </summary>
		public string ModelFileExtension
		{
			// This has no leading dot and must match the "dratenix" extension given in the
			// DomainModelSerializer attribute on the derived class. Unlike the other members it is
			// not virtual.
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return "dratenix"; }
		}

		/// <summary>
		/// Loads a model and returns the root <see cref="DslModeling::ModelElement"/>.
		/// </summary>
		/// <param name="serializationResult">The serialization results. Stores the
		/// errors and warnings that occurred during the load. Should not be null.</param>
		/// <param name="partition">The <see cref="DslModeling::Partition"/> to load the model into.</param>
		/// <param name="fileName">The full file path of the model to load.</param>
		/// <param name="serializerLocator">Used to find the serializers for additional domains this file format understands.</param>
		/// <returns>The root element of the loaded model.</returns>
		public virtual DslModeling::ModelElement LoadModel(DslModeling::SerializationResult serializationResult, DslModeling::Partition partition, global::System.String fileName, DslModeling::ISerializerLocator serializerLocator)
		{
			if(serializationResult == null)
			{
				throw new global::System.ArgumentNullException("serializationResult");
			}
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}
			// An empty name also throws ArgumentNullException, so null and "" fail with the same
			// exception type.
			if ((global::System.String.IsNullOrEmpty(fileName)))
			{
				throw new global::System.ArgumentNullException("fileName");
			}
			// The helper does the loading. This method only adds the argument checks above and
			// passes null for the two parameters it does not expose.
			return dratenixSerializationHelper.Instance.LoadModel(serializationResult, partition, fileName, null, null, serializerLocator);
		}

		/// <summary>
		/// Saves a model file from the given root. Creates the file if it doesn't already exist.
		/// Overwrites if it does.
		/// </summary>
		/// <param name="serializationResult">The serialization results. Stores the errors and
		/// warnings that occurred during the save.</param>
		/// <param name="modelRoot">The root of the model to save. Should not be null.</param>
		/// <param name="fileName">The file name to save the model to.</param>
		/// <param name="encoding">The encoding used to save files.</param>
		public void SaveModel(DslModeling::SerializationResult serializationResult, DslModeling::ModelElement modelRoot, global::System.String fileName, global::System.Text.Encoding encoding)
		{
			if(serializationResult == null)
			{
				throw new global::System.ArgumentNullException("serializationResult");
			}
			if(modelRoot == null)
			{
				throw new global::System.ArgumentNullException("modelRoot");
			}
			if (global::System.String.IsNullOrEmpty("fileName"))
			{
				throw new global::System.ArgumentNullException("fileName");
			}
			// Only a PersistentObjectModel can be saved as a root. Any other ModelElement is
			// rejected here, before the helper is called, so nothing is written for a wrong root.
			PersistentObjectModel typedRoot = modelRoot as PersistentObjectModel;
			if (typedRoot == null)
			{
				// The message comes from the "InvalidSaveRootElementType" resource, formatted in
				// the current culture with the runtime type name of the rejected root.
				string exceptionMessage = global::System.String.Format(global::System.Globalization.CultureInfo.CurrentCulture, dratenixDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType"), modelRoot.GetType().ToString());
				throw new global::System.ArgumentException(exceptionMessage, "modelRoot");
			}
			// Every save from this class passes forceSave as true, so callers have no way to ask
			// for an unforced save.
			dratenixSerializationHelper.Instance.SaveModel(serializationResult, typedRoot, fileName, encoding, /* forceSave */true);
		}
		#endregion
		
		/// <exclude/>
		/// <summary>
		/// Calculates a default diagram file from a model file name.
		/// </summary>
		/// <param name="modelFileName">The full path to the model file.</param>
		/// <returns>The full path to the diagram file.</returns>
		public virtual string CalculateDiagramFileName(string modelFileName)
		{
			if (global::System.String.IsNullOrEmpty(modelFileName))
			{
				throw new global::System.ArgumentNullException("modelFileName");
			}
			// The extension is appended, not replaced, so "C:\m\a.dratenix" maps to
			// "C:\m\a.dratenix.diagram" and each model keeps its own diagram file next to it.
			return string.Concat(modelFileName, ".diagram");
		}
		#region Multi-file Serialization
		/// <summary>
		/// Loads a model and its view and returns the root element.
		/// </summary>
		/// <param name="serializationResult">The <see cref="DslModeling::SerializationResult"/> for storing errors
		/// and warnings.
		/// </param>
		/// <param name="modelPartition">The <see cref="DslModeling::Partition"/> containing the model.</param>
		/// <param name="modelFileName">The name of the file containing the model.</param>
		/// <param name="diagramPartition">The partition containing the diagram.</param>
		/// <param name="diagramFileName">The name of the file containing the diagram.</param>
		/// <param name="serializerLocator">Used to find the serializers for additional domains this file format understands.</param>
		/// <returns>The element that is loaded from the model. It will be a mixture of new,
		/// existing and modified elements.
		/// </returns>
		public DslModeling::ModelElement LoadModelAndDiagram(DslModeling::SerializationResult serializationResult, DslModeling::Partition modelPartition, global::System.String modelFileName, DslModeling::Partition diagramPartition, global::System.String diagramFileName, DslModeling::ISerializerLocator serializerLocator)
		{
			if(serializationResult == null)
			{
				throw new global::System.ArgumentNullException("serializationResult");
			}
			if (modelPartition == null)
			{
				throw new global::System.ArgumentNullException("modelPartition");
			}
			if (global::System.String.IsNullOrEmpty(modelFileName))
			{
				throw new global::System.ArgumentNullException("modelFileName");
			}
			if (diagramPartition == null)
			{
				throw new global::System.ArgumentNullException("diagramPartition");
			}
			// Every argument is checked before the helper is called, so a bad file name or
			// partition fails before either partition is touched.
			if (global::System.String.IsNullOrEmpty(diagramFileName))
			{
				throw new global::System.ArgumentNullException("diagramFileName");
			}
			// The two nulls are passed for helper parameters that this method does not expose. The
			// serializer locator is forwarded unchanged.
			return dratenixSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, modelPartition, modelFileName, diagramPartition, diagramFileName, null, null, serializerLocator);
		}
		/// <summary>
		/// Saves a model and diagram file from the given roots. Creates the files if they don't
		/// already exist. Overwrites if they do.
		/// </summary>
		/// <param name="serializationResult">The serialization results. Stores the errors and
		/// warnings that occurred during the save.</param>
		/// <param name="modelRoot">The root element of the model. It must be the owner of
		/// the diagram.</param>
		/// <param name="modelFileName">The file name to save the model into.</param>
		/// <param name="diagram">The diagram to save. Should not be null.</param>
		/// <param name="diagramFileName">The file name to save the diagram into.</param>
		/// <param name="encoding">The encoding used to save files.</param>
		public void SaveModelAndDiagram(DslModeling::SerializationResult serializationResult, DslModeling::ModelElement modelRoot, global::System.String modelFileName, DslModeling::ModelElement diagram, global::System.String diagramFileName, global::System.Text.Encoding encoding)
		{
			if(serializationResult == null)
			{
				throw new global::System.ArgumentNullException("serializationResult");
			}
			if(modelRoot == null)
			{
				throw new global::System.ArgumentNullException("modelRoot");
			}
			if (global::System.String.IsNullOrEmpty("modelFileName"))
			{
				throw new global::System.ArgumentNullException("modelFileName");
			}
			if (diagram == null)
			{
				throw new global::System.ArgumentNullException("diagram");
			}
			if (global::System.String.IsNullOrEmpty("diagramFileName"))
			{
				throw new global::System.ArgumentNullException("diagramFileName");
			}
			PersistentObjectModel typedRootElement = modelRoot as PersistentObjectModel;
			if (typedRootElement == null)
			{
				string exceptionMessage = global::System.String.Format(global::System.Globalization.CultureInfo.CurrentCulture, dratenixDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType"), modelRoot.GetType().ToString());
				throw new global::System.ArgumentException(exceptionMessage, "modelRoot");
			}
			// A diagram that is not a dratenixDiagram is refused even when the model root is
			// valid, so a mixed pair never reaches the helper.
			dratenixDiagram typedDiagram = diagram as dratenixDiagram;
			if (typedDiagram == null)
			{
				string exceptionMessage = global::System.String.Format(global::System.Globalization.CultureInfo.CurrentCulture, dratenixDomainModel.SingletonResourceManager.GetString("InvalidSaveDiagramType"), diagram.GetType().ToString());
				throw new global::System.ArgumentException(exceptionMessage, "diagram");
			}

			// As in SaveModel, forceSave is always true. Both roots have been type-checked by now,
			// so the helper only ever receives a PersistentObjectModel and a dratenixDiagram.
			dratenixSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, typedRootElement, modelFileName, typedDiagram, diagramFileName, encoding, /* forceSave */true);
		}
		#endregion
	}

	/// <summary>
	/// Serializer for the dratenixDomainModel.
	/// </summary>
	[global::System.ComponentModel.Composition.Export(typeof(global::Microsoft.VisualStudio.Modeling.IDomainModelSerializer))]
	[global::Microsoft.VisualStudio.Modeling.DomainModelSerializerAttribute(typeof(dratenixDomainModel), dratenixSerializationBehaviorBase.DomainModelXmlNamespace, "dratenix")]
	public class dratenixDomainModelSerializer : dratenixDomainModelSerializerBase
	{
		#region Constructor
		/// <summary>
		/// default constructor for dratenixDomainModelSerializer.
		/// </summary>
		public dratenixDomainModelSerializer()
		{
		}
		#endregion
	}

}
