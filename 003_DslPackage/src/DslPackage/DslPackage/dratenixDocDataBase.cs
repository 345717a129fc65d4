using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;

namespace dratenix.DslPackage
{
    internal abstract class dratenixDocDataBase : ModelingDocData
    {

        #region Validation extension methods registration

        private void SetValidationExtensionRegistrar(ValidationController validationController)
        {
            // Without a controller or a composition service, no registrar is set, and validation
            // runs without extension-provided methods.
            if (validationController == null) return;

            var containerService = this.CompositionService;

            if(containerService == null)
            {
                return;
            }

            // Add validation callback methods.
            validationController.ValidationExtensionRegistrar = new global::dratenix.DslPackage.ExtensionEnablement.dratenixValidationExtensionRegistrar();
            // Fills the registrar's imports from the composition container, so extension
            // validation methods are available to the controller.
            containerService.SatisfyImportsOnce(System.ComponentModel.Composition.AttributedModelServices.CreatePart(validationController.ValidationExtensionRegistrar));
        }

        #endregion

        #region DocData Store/save/load code

        /// <summary>
        /// When opening persistent object model documents it will automatically load a diagram along with it.
        /// </summary>
        protected Guid diagramPartitionId = Guid.Empty;

        /// <summary>
        /// Holds a lock on the diagram sub-document while this document is loaded.
        /// </summary>
        protected SubordinateDocumentLockHolder diagramDocumentLockHolder;

        /// <summary>
        /// Constructs a new DocData for the given editor factory.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="editorFactoryId">The id of the editor factory that creates this DocData.</param>
        protected dratenixDocDataBase(IServiceProvider serviceProvider, Guid editorFactoryId)
            : base(serviceProvider, editorFactoryId)
        {
        }

        /// <summary>
        /// Gets the format string used to display the Save File dialog.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        protected override string FormatList
        {
            get { return global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString("FormatList"); }
        }

        /// <summary>
        /// Create the Store for this DocData
        /// </summary>
        protected override Store CreateStore()
        {
            Store store = base.CreateStore();
            var containerService = this.CompositionService;

            // Register the ID for the container with the store so it is
            // available to anyone with a store.
            store.PropertyBag.Add("Microsoft.VisualStudio.Modeling.ExtensionEnablement.ContainerId", containerService);

            return store;
        }

        /// <summary>
        /// Initialize the DocData with the given Store and Composition Container
        /// </summary>
        /// <param name="sharedStore">The store to use</param>
        public override void Initialize(Store sharedStore)
        {
            // Imports are satisfied before base initialization runs, so imported extensions are in
            // place for anything the base triggers.
            InitializeComposition();
            base.Initialize(sharedStore);
        }

        #region Composition
        /// <summary>
        /// Gets the composition service and performs IoC to see what extensions are out there for our
        /// DSL.
        /// </summary>
        protected virtual System.ComponentModel.Composition.ICompositionService CompositionService
        {
            get
            {
                // Both the composition service and the export provider come from the shared
                // modeling container. Overrides can substitute others.
                return global::Microsoft.VisualStudio.Modeling.Shell.ModelingCompositionContainer.CompositionService;
            }
        }
        /// <summary>
        /// Performs IoC to ccollect the exports for the extensions.
        /// </summary>
        protected virtual System.ComponentModel.Composition.Hosting.ExportProvider ExportProvider
        {
            get
            {
                return global::Microsoft.VisualStudio.Modeling.Shell.ModelingCompositionContainer.ExportProvider;
            }
        }

        /// <summary>
        /// Performs IoC to import extensions values into this DocData
        /// If we want to handle a binding failure then we override HandleBindingFailure
        /// </summary>
        protected virtual void InitializeComposition()
        {
            var containerService = this.CompositionService;
            if (containerService != null)
            {
                try
                {
                    containerService.SatisfyImportsOnce(System.ComponentModel.Composition.AttributedModelServices.CreatePart(this));
                }
                catch (Exception e)
                {
                    // A false return rethrows the original exception with its stack. The default
                    // handler returns true, so binding failures do not abort initialization.
                    if (!HandleBindingFailure(e)) { throw; }
                    // Binding errors occurring here are TypeLoad exceptions that can occur if On-demand
                    // plugins are not setup properly.
                }
            }
        }

        /// <summary>
        /// This method checks for failures that may occur while binding parts, e.g. loader load errors.
        /// By default the binding error is added to the error list of the VS instance.
        /// </summary>
        /// <param name="exception">The exception that occured while binding</param>
        /// <returns>Returns true if the exception was handled and no rethrow is required</returns>
        /// See <see cref="SatisfyImportsOnce"/>.
        protected virtual bool HandleBindingFailure(Exception exception)
        {
            // This message is shown when binding Versioning parts fails (TypeLoad exception).
            string loaderFailureText = String.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString("BindingErrorOccurred"),
                exception.ToString()
            );
            // Reported as a warning against this file, and the document keeps opening.
            AddErrorListItem(new SimpleErrorListItem(loaderFailureText, this.FileName, global::Microsoft.VisualStudio.Shell.TaskPriority.Normal, global::Microsoft.VisualStudio.Shell.TaskErrorCategory.Warning));
            return true;
        }
        #endregion
        #region Serialization locator

        /// <summary>
        /// Provide a set of serializers for our dsl
        /// </summary>
        protected ISerializerLocator SerializerLocator
        {
            get
            {
                // A null result is not cached, so creation is retried on every access while no
                // export provider exists.
                if (this.serializerLocator == null)
                {
                    this.serializerLocator = CreateSerializerLocator();
                }
                return this.serializerLocator;
            }
        }

        /// <summary>
        /// Hook to provide the set of serializers
        /// </summary>
        protected virtual ISerializerLocator CreateSerializerLocator()
        {
            // Callers, including the serialization helper in Load, receive null when there is no
            // export provider.
            if (ExportProvider == null)
            {
                return null;
            }
            return new global::Microsoft.VisualStudio.Modeling.StandardSerializerLocator(ExportProvider);
        }

        private ISerializerLocator serializerLocator = null;

        #endregion
        #region Extension locator

        /// <summary>
        /// Provides a set of extensions to the store
        /// </summary>
        protected IExtensionLocator ExtensionLocator
        {
            get
            {
                // Same lazy rule as SerializerLocator: a null locator is retried on each access.
                if (this.extensionLocator == null)
                {
                    this.extensionLocator = CreateExtensionLocator();
                }
                return this.extensionLocator;
            }
        }
        /// <summary>
        /// Hook to provide the set of extensions
        /// </summary>
        protected virtual IExtensionLocator CreateExtensionLocator()
        {
            if (ExportProvider == null)
            {
                return null;
            }
            return new global::Microsoft.VisualStudio.Modeling.StandardExtensionLocator(ExportProvider);
        }

        private IExtensionLocator extensionLocator = null;
        #endregion

        /// <summary>
        /// Gets the ValidationController to use with this DocData
        /// </summary>
        /// <value>The validation controller</value>
        public VsValidationController ValidationController
        {
            get
            {
                // Built once per document. The registrar is set and the error list observer
                // attached before the controller is first returned, so every validation run
                // reports to the error list.
                if (this.validationController == null)
                {
                    this.validationController = CreateValidationController();
                    SetValidationExtensionRegistrar(this.validationController);
                    this.errorListObserver = new ErrorListObserver(this.ServiceProvider);
                    this.validationController.AddObserver(this.errorListObserver);
                }
                return this.validationController;
            }
        }


        /// <summary>
        /// Creates a new Validation controller for this document instance.
        /// </summary>
        protected virtual VsValidationController CreateValidationController()
        {
            // Ties the controller to the explorer tool window type.
            return new VsValidationController(this.ServiceProvider, typeof(global::dratenix.DslPackage.dratenixExplorerToolWindow));
        }

        private VsValidationController validationController;
        private ErrorListObserver errorListObserver;

        /// <summary>
        /// Clean up everything attached to the DocData (should be no references to store)
        /// </summary>
        /// <param name="disposing">whether we're being disposed</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Messages are cleared and the observer detached before the observer is disposed.
                // The observer only exists when the controller was created through the property.
                if (this.validationController != null)
                {
                    this.validationController.ClearMessages();
                    this.validationController.RemoveObserver(this.errorListObserver);
                    this.validationController = null;
                    if (this.errorListObserver != null)
                    {
                        this.errorListObserver.Dispose();
                        this.errorListObserver = null;
                    }
                }

                // Releasing the lock lets the diagram sub-document be closed or reloaded
                // independently.
                if (this.diagramDocumentLockHolder != null)
                {
                    this.diagramDocumentLockHolder.Dispose();
                    this.diagramDocumentLockHolder = null;
                }
                // Resetting the id makes GetDiagramPartition create a fresh partition next time.
                diagramPartitionId = Guid.Empty;
            }
            finally
            {
                // The base is always disposed, even if the cleanup above throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Returns the domain models that this DocData loads, including any
        /// extension models.
        /// </summary>
        protected override IList<Type> GetDomainModels()
        {
            var models = new List<Type>();

            // The package's own domain model always comes first; extension models follow it.
            models.Add(typeof(global::dratenix.Dsl.dratenixDomainModel));
            var extensionModels = GetExtensionDomainModels();

            if (extensionModels != null && extensionModels.Count() > 0)
            {
                models.AddRange(extensionModels);
            }
            return models;
        }
        /// <summary>
        /// Returns the domain models that this DocData loads from extensions.
        /// </summary>
        protected virtual IEnumerable<Type> GetExtensionDomainModels()
        {
            // A null locator yields null, which GetDomainModels treats as having no extensions.
            if (this.ExtensionLocator == null)
            {
                return null;
            }
            var models = this.ExtensionLocator.GetExtendingDomainModels(typeof (global::dratenix.Dsl.dratenixDomainModel));
            return models;
        }
        /// <summary>
        /// Load a file.
        /// </summary>
        /// <param name="fileName">The name of the file to load. May be null.</param>
        /// <param name="isReload">true if this is a reload.</param>
        /// <remarks>If the filename is null, the load was called via
        /// IVsPersistDocData.LoadDocData. In the normal case, the ElementLoad callback will populate the
        /// design surface, and changes will update the
        /// Store using the drawing rules. But in the LoadDocData case, another component will manage the Store.</remarks>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
        protected override void Load(string fileName, bool isReload)
        {

            var result = new SerializationResult();
            global::dratenix.Dsl.PersistentObjectModel newRootElement = null;

            ISchemaResolver schemaResolver = new global::Microsoft.VisualStudio.Modeling.Shell.ModelingSchemaResolver(this.ServiceProvider);
            // Clears the root first. If loading fails, the exception below is thrown before the
            // new root is set, so the root stays null.
            SetRootElement(null);

            global::dratenix.Dsl.dratenixDomainModel.EnableDiagramRules(this.Store);  // Ensure diagram rules are enabled
                                                                                // before loading.
            string diagramFileName = fileName + this.DiagramExtension;
            // fileName may be null (see remarks). String concatenation with null gives just the
            // extension as the diagram file name.
            newRootElement = global::dratenix.Dsl.dratenixSerializationHelper.Instance.LoadModelAndDiagram(result, this.GetModelPartition(), fileName, this.GetDiagramPartition(), diagramFileName, schemaResolver, this.ValidationController, this.SerializerLocator);

            // Hold off error list updates until after we load
            SuspendErrorListRefresh();
            // Suspend and resume are paired through finally, so refresh is resumed even if adding
            // an item throws.
            try
            {
                // Replay the serialization messages
                foreach (var message in result)
                {
                    this.AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }

            // If there was a failure then throw an exception
            if (result.Failed)
            {
                throw new InvalidOperationException(global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString("CannotOpenDocument"));
            }

            SetRootElement(newRootElement);

            // The encoding found while reading is kept so a later save writes the same encoding.
            // Passing 0 clears the dirty flag that setting it may raise, so a freshly loaded
            // document is not shown as modified. ThrowOnFailure turns a failing HRESULT into an
            // exception.
            if (result.Encoding != null)
            {
                this.ModelingDocStore.SetEncoding(result.Encoding);
                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(this.SetDocDataDirty(0));
            }
            // Keep a lock on the sub-documents.  We will release it when we are
            // disposed.
            if (this.Hierarchy != null && File.Exists(diagramFileName) && this.diagramDocumentLockHolder == null)
            {
                uint subordinateItemId = SubordinateFileHelper.GetChildProjectItemId(this.Hierarchy, this.ItemId, DiagramExtension);
                // VSITEMID_NIL means the diagram file is not a child item of this document in the
                // project. In that case no lock is taken and Load still succeeds.
                if (subordinateItemId != VSConstants.VSITEMID_NIL)
                {
                    // Note that failure here is bad, if we lose our lock
                    // while we are loaded, the document will be reloaded
                    // while we are using it.  Therefore we fail the Load.
                    this.diagramDocumentLockHolder = SubordinateFileHelper.LockSubordinateDocument(this.ServiceProvider, this, diagramFileName, subordinateItemId);
                    // A null lock holder fails the whole Load instead of continuing unlocked.
                    if (diagramDocumentLockHolder == null)
                    {
                        var culture = global::System.Globalization.CultureInfo.CurrentCulture;
                        throw new InvalidOperationException(string.Format(culture, global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString("CannotCloseExistingDiagramDocument"), diagramFileName));
                    }
                }
            }
        }

        /// <inheritdoc />
        protected override void OnDocumentLoaded(EventArgs e)
        {
            // Validation runs after the base handler has completed the load.
            base.OnDocumentLoaded(e);

            // The document has been loaded -- perform validation
            OnDocumentLoaded();
        }

        /// <inheritdoc />
        protected override void OnDocumentReloaded(EventArgs e)
        {
            // A reload gets the same validation and event subscription as a first load.
            base.OnDocumentReloaded(e);

            // The document has been re-loaded -- perform validation
            OnDocumentLoaded();
        }
        /// <summary>
        /// This method is called when the document is first loaded and also after reload.
        /// </summary>
        /// <remarks>Override this method to customize validation behavior.</remarks>
        protected virtual void OnDocumentLoaded()
        {
            // Validate the model elements we just loaded
            ValidationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Load);

            // Subscribe to events for compartment items
            var rootElement = this.RootElement as global::dratenix.Dsl.PersistentObjectModel;
            if(rootElement != null)
            {
                var presentations = Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(rootElement);
                // Only the first presentation of the root is used, and only if it is this
                // package's diagram type.
                if (presentations.Count > 0)
                {
                    var diagram = presentations[0] as global::dratenix.Dsl.dratenixDiagram;
                    if(diagram != null)
                    {
                        diagram.SubscribeCompartmentItemsEvents();
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Gets whether this document can be saved.
        /// </summary>
        /// <param name="allowUserInterface">Whether to allow UI is provided when determing
        /// if the document can be saved.</param>
        /// <returns>true if the document can be saved.</returns>
        protected override bool CanSave(bool allowUserInterface)
        {
            // Without UI, a fresh controller is used. It has no error list observer, so this check
            // does not touch the shared controller's messages or the error list.
            var validationController = allowUserInterface ? ValidationController : CreateValidationController();
            if (validationController == null)
            {
                return true;
            }

            // A save counts as unloadable only when Save validation fails and at least one error
            // message exists. Warnings alone never block a save.
            bool unloadableSave = !validationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Save) && (validationController.ErrorMessages.Count != 0);

            // If we have a UI let's do some more validation and check with the user.
            if (allowUserInterface)
            {
                // Now we validate menus. These are errors the user can fix easily, e.g. the name of diagram elements.
                // Therefore we do the validation here.
                validationController.Validate(this.GetAllElementsForValidation(), ValidationCategories.Menu);
                if (validationController.ErrorMessages.Count != 0)
                {

                    // The wording depends on whether the Save-category validation already found
                    // errors.
                    string messageKey = (unloadableSave) ? "UnloadableSaveValidationFailed" : "SaveValidationFailed";

                    System.Windows.Forms.DialogResult answer = Microsoft.VisualStudio.Modeling.Shell.PackageUtility.ShowMessageBox(
                        this.ServiceProvider,
                        global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString(messageKey),
                        OLEMSGBUTTON.OLEMSGBUTTON_YESNO,
                        OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_SECOND,
                        OLEMSGICON.OLEMSGICON_WARNING);

                    // If the user said yes, save the file.
                    return answer == System.Windows.Forms.DialogResult.Yes;
                }
            }

            // Reached when there is no UI, or when Menu validation produced no errors. Only
            // Save-category errors refuse the save here.
            return (!unloadableSave);

        }
        /// <inheritdoc />
        protected override void OnDocumentSaved(EventArgs e)
        {
            base.OnDocumentSaved(e);

            var savedArgs = e as DocumentSavedEventArgs;
            if (savedArgs != null && ServiceProvider != null)
            {
                this.NotifySubordinateDocumentSaved(savedArgs.OldFileName, savedArgs.NewFileName);
            }
        }

        /// <summary>
        /// Notifies the running document table that the diagram sub-document has been saved
        /// when the old and new file names are the same.
        /// </summary>
        /// <param name="oldFileName">The old name for the primary document file.</param>
        /// <param name="newFileName">The new name for the primary document file.</param>
        protected virtual void NotifySubordinateDocumentSaved(string oldFileName, string newFileName)
        {
            // Notifies only for a plain save. A case-insensitive name difference means Save As,
            // and then nothing is sent.
            if (ServiceProvider != null &&
                StringComparer.OrdinalIgnoreCase.Compare(oldFileName, newFileName) == 0)
            {
                // Tell the running document table that the diagram sub-document was saved.
                var vsRunningDocumentTable = (IVsRunningDocumentTable)ServiceProvider.GetService(typeof(SVsRunningDocumentTable));
                // Without a held lock, or without a subordinate DocData, there is no cookie to
                // notify, so nothing happens.
                if (vsRunningDocumentTable != null &&
                    this.diagramDocumentLockHolder != null &&
                    this.diagramDocumentLockHolder.SubordinateDocData != null)
                {
                    ErrorHandler.ThrowOnFailure(vsRunningDocumentTable.NotifyOnAfterSave(this.diagramDocumentLockHolder.SubordinateDocData.Cookie));
                }
            }
        }

        /// <summary>
        /// Save the Store to the given file.
        /// </summary>
        /// <param name="fileName">The name of the file to save.</param>
        ///
        protected override void Save(string fileName)
        {

            var result = new SerializationResult();
            // A root of another type throws InvalidCastException here.
            global::dratenix.Dsl.PersistentObjectModel root = (global::dratenix.Dsl.PersistentObjectModel)this.RootElement;

            // File names are compared case-insensitively.
            var isSameName = StringComparer.OrdinalIgnoreCase.Compare(fileName, this.FileName) == 0;
            var presentations = Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(this.RootElement);
            // The diagram is written together with the model only when there is a presentation and
            // either the name is unchanged or no diagram lock is held. A Save As to a new name
            // while the lock is held, or a root with no presentation, goes to the model-only
            // branch below.
            if (presentations.Count > 0 && (isSameName || this.diagramDocumentLockHolder == null))
            {
                if (presentations[0] is global::dratenix.Dsl.dratenixDiagram diagram)
                {
                    string diagramFileName = fileName + this.DiagramExtension;
                    try
                    {
                        // Change notification for the diagram file is suspended, so this write is
                        // not reported back as an external change. It is resumed in finally even
                        // if saving throws. The model file itself is not suspended here.
                        SuspendFileChangeNotification(diagramFileName);
                        global::dratenix.Dsl.dratenixSerializationHelper.Instance.SaveModelAndDiagram(result, root, fileName, diagram, diagramFileName, this.Encoding, true);
                    }
                    finally
                    {
                        ResumeFileChangeNotification(diagramFileName);
                    }
                }
            }
            else
            {
                global::dratenix.Dsl.dratenixSerializationHelper.Instance.SaveModel(result, root, fileName, this.Encoding, true);
            }

            // Hold off error list updates until after we save
            SuspendErrorListRefresh();
            try
            {
                // Replay the serialization messages
                foreach (var message in result)
                {
                    this.AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }

            // If there was a failure then throw an exception
            if (result.Failed)
            {
                throw new InvalidOperationException(global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));

            }
        }

        /// <summary>
        /// Moniker has changed, so we need to notify our sub-documents.
        /// </summary>
        public override void MarkDocumentChangedForBackup()
        {
            base.MarkDocumentChangedForBackup();
            // Forwards the backup marking to the diagram sub-document when it is locked and
            // loaded.
            if (this.diagramDocumentLockHolder != null && this.diagramDocumentLockHolder.SubordinateDocData != null)
            {
                this.diagramDocumentLockHolder.SubordinateDocData.MarkDocumentChangedForBackup();
            }
        }

        /// <summary>
        /// Save the store into the given file for the given sub-document.
        /// </summary>
        /// <param name="subordinateDocument">Subordinate document to save</param>
        /// <param name="fileName">The name of the file to load.</param>
        protected override void SaveSubordinateFile(DocData subordinateDocument, string fileName)
        {

            // Messages and the failure check apply even when there was no diagram to write.
            var result = new SerializationResult();

            // Note that the DiagramDocument is always based on this data, independent
            // of the actual subordinateDocument passed in.
            var presentations = Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(this.RootElement);
            // When the root has no diagram presentation, nothing is written and the save still
            // counts as successful.
            if (presentations.Count > 0 && presentations[0] is global::dratenix.Dsl.dratenixDiagram diagram)
            {
                try
                {
                    SuspendFileChangeNotification(fileName);
                    global::dratenix.Dsl.dratenixSerializationHelper.Instance.SaveDiagram(result, diagram, fileName, this.Encoding, true);
                }
                finally
                {
                    ResumeFileChangeNotification(fileName);
                }
            }

            // Hold off error list updates until after we save
            SuspendErrorListRefresh();
            try
            {
                // Replay the serialization messages
                foreach (var message in result)
                {
                    this.AddErrorListItem(new SerializationErrorListItem(this.ServiceProvider, message));
                }
            }
            finally
            {
                ResumeErrorListRefresh();
            }
            // If there was a failure then throw an exception
            if (result.Failed)
            {
                throw new InvalidOperationException(global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString("CannotSaveDocument"));

            }
            else
            {
                // Normally a subordinate document notifies us when it has
                // saved itself, but since we are saving ourself, we have to
                // notify them.
                this.NotifySubordinateDocumentSaved(subordinateDocument.FileName, fileName);
            }
        }


        /// <summary>
        /// Gets the extension used by the diagram sub-document.
        /// </summary>
        protected virtual string DiagramExtension
        {
            get
            {
                return Constants.DefaultDiagramExtension;
            }
        }

        /// <summary>
        /// Provide a string that will be incorporated in the diagram file if a relationship with the
        /// root element is established. This string will be added to the top level element of the diagram,
        /// and 'ALinkedElementId' will be filled in with the URI value of the root element.
        /// </summary>
        protected override string SerializedModel
        {
            get
            {
                var root = this.RootElement as global::dratenix.Dsl.PersistentObjectModel;
                // Empty when there is no root or it is not the expected type.
                string serializedModel = string.Empty;
                if (root != null)
                {
                    serializedModel = global::dratenix.Dsl.dratenixSerializationHelper.Instance.GetSerializedModelString(root, this.Encoding);
                }
                return serializedModel;
            }
        }

        /// <summary>
        /// Gets the Partition where the model data for this document should be stored.
        /// </summary>
        protected internal virtual Partition GetModelPartition()
        {
            // Null when no store exists yet; GetDiagramPartition behaves the same.
            if (this.Store != null)
            {
                return this.Store.DefaultPartition;
            }
            return null;
        }

        /// <summary>
        /// Gets the Partition where the diagram data for this document should be stored.
        /// </summary>
        protected internal virtual Partition GetDiagramPartition()
        {
            Partition diagramPartition = null;
            if (this.Store != null)
            {
                // Reuses the diagram partition only while its id is still registered in the
                // current store. Otherwise, for example on first use or after Dispose reset the id
                // to Guid.Empty, a new partition is created and its id remembered, so every later
                // call returns that same partition.
                if (diagramPartitionId == Guid.Empty || !this.Store.Partitions.TryGetValue(diagramPartitionId, out diagramPartition))
                {
                    diagramPartition = new Partition(this.Store);
                    diagramPartitionId = diagramPartition.Id;
                }
            }
            return diagramPartition;
        }
    }
}
