using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Shell.ExtensionEnablement;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating.VSHost;

namespace dratenix.DslPackage
{
    [RegisterAsDslToolsEditor]
    [ProvideRelatedFile(".dratenix", ".diagram", ProjectSystem = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", FileOptions = RelatedFileType.FileName)]
    [ProvideRelatedFile(".dratenix", ".diagram", ProjectSystem = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", FileOptions = RelatedFileType.FileName)]
    [PackageRegistration(RegisterUsing = RegistrationMethod.Assembly, UseManagedResourcesOnly = true)]
    [ComVisible(true)]
    [ProvideBindingPath]
    [ProvideXmlEditorChooserBlockSxSWithXmlEditor("dratenix", typeof(dratenixEditorFactory))]
    [DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\10.0")]
    [ProvideToolWindow(typeof(dratenixExplorerToolWindow), MultiInstances = false, Style = VsDockStyle.Tabbed, Orientation = ToolWindowOrientation.Right, Window = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}")]
    [ProvideToolWindowVisibility(typeof(dratenixExplorerToolWindow), "1417b8fd-c9dc-48cd-85b1-b7ffd81eebb9")]
    [ProvideStaticToolboxGroup("@Persistent Object ModelToolboxTab;dratenix.Dsl.10.dll", "dratenix.DslPackage.Persistent Object ModelToolboxTab")]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@PersistentRootObjectToolToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.PersistentRootObjectToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "PersistentRootObjectF1Keyword", "@PersistentRootObjectToolToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@PersistentObjectToolToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.PersistentObjectToolToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "PersistentObjectF1Keyword", "@PersistentObjectToolToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@PropertyToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.PropertyToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "PropertyF1Keyword", "@PropertyToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@MethodToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.MethodToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "MethodF1Keyword", "@MethodToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@AssociationToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.AssociationToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "ConnectAssociationF1Keyword", "@AssociationToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@ContainmentToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.ContainmentToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "ContainmentF1Keyword", "@ContainmentToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@GeneralizationToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.GeneralizationToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "GeneralizationF1Keyword", "@GeneralizationToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@CommentToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.CommentToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "CommentF1Keyword", "@CommentToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideStaticToolboxItem("dratenix.DslPackage.Persistent Object ModelToolboxTab", "@CommentLinkToolboxItem;dratenix.Dsl.10.dll", "dratenix.DslPackage.CommentLinkToolboxItem", "CF_TOOLBOXITEMCONTAINER,CF_TOOLBOXITEMCONTAINER_HASH,CF_TOOLBOXITEMCONTAINER_CONTENTS", "CommentsReferenceTypesF1Keyword", "@CommentLinkToolboxBitmap;dratenix.Dsl.10.dll", 0xff00ff)]
    [ProvideEditorFactory(typeof(dratenixEditorFactory), 103, TrustLevel = __VSEDITORTRUSTLEVEL.ETL_AlwaysTrusted)]
    [ProvideEditorExtension(typeof(dratenixEditorFactory), ".dratenix", 50)]
    internal abstract class dratenixPackageBase : ModelingPackage
    {
        #region Fields
        /// <summary>
        /// Helper that creates the toolbox items of this package.
        /// </summary>
        protected global::dratenix.Dsl.dratenixToolboxHelper toolboxHelper;

        /// <summary>
        /// CommandExtensionRegistrar is responsible for registering the command set.
        /// The command set will be automatically added to the Editing Context menu.
        /// </summary>
        private CommandExtensionRegistrar commandExtensionRegistrar;
        #endregion

        #region Constructors
        protected dratenixPackageBase()
        {
        }
        #endregion

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            // We have to call the base Initialize()
            base.Initialize();

            // Register the editor factory; note that your package will not be able to save persisted data unless you register
            // an editor factory for your file type.
            RegisterEditorFactory(new dratenixEditorFactory(this));

            // Initialize the toolbox helper
            toolboxHelper = new global::dratenix.Dsl.dratenixToolboxHelper(this);

            dratenixCommandSet commandSet = new dratenixCommandSet(this);
            commandSet.Initialize();

            // Add in our explorer tool window
            AddToolWindow(typeof(dratenixExplorerToolWindow));

            // Initialize any Custom Extensions
            InitializeExtensions();

            // Set up the DynamicToolbox, if it exists. Not all scenarios/SKUs use this.
            SetupDynamicToolbox();
        }

        /// <summary>
        /// This method is called when the tool registers itself with the DynamicToolbox service,
        /// so we have the opportunity to initialize the DynamicToolbox. Not all environments use the
        /// DynamicToolbox.
        /// The return value is the toolbox items.
        /// </summary>
        protected override IList<ModelingToolboxItem> CreateToolboxItems()
        {
            try
            {
                return this.toolboxHelper.CreateToolboxItems();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Default implementation of method that creates the data object for the passed-in item ID.
        /// </summary>
        protected override object GetToolboxItemData(string itemId, DataFormats.Format format)
        {
            return this.toolboxHelper.GetToolboxItemData(itemId, format);
        }
        #endregion
        #region Extension Initialization
        /// <summary>
        /// Performs IoC to collect extension modules (if any).
        /// </summary>
        private void InitializeExtensions()
        {
            var containerService = global::Microsoft.VisualStudio.Modeling.Shell.ModelingCompositionContainer.CompositionService;
            if (containerService != null && this.CommandExtensionRegistrar != null)
            {
                containerService.SatisfyImportsOnce(System.ComponentModel.Composition.AttributedModelServices.CreatePart(this.CommandExtensionRegistrar));
                this.CommandExtensionRegistrar.Initialize(this);
            }
        }

        /// <summary>
        /// Gets the CommandExtensionRegistrar for this package. If you want to change which
        /// extension enablement class is instantiated, override this method to create the appropriate one.
        /// </summary>
        protected virtual CommandExtensionRegistrar CommandExtensionRegistrar
        {
            get
            {
                if (this.commandExtensionRegistrar == null)
                {
                    this.commandExtensionRegistrar = new global::dratenix.DslPackage.ExtensionEnablement.dratenixCommandExtensionRegistrar();
                }
                return this.commandExtensionRegistrar;
            }
        }
        #endregion
    }

    /// <summary>
    /// The package that hosts the persistent object model designer.
    /// </summary>
    [ProvideLoadKey("Standard", "1.0", "Contoso modelling tools persistent object diagrams", "Contoso Ltd", 1)]
    [ProvideMenuResource("1000.ctmenu", 1)]
    [ProvideDirectiveProcessor(typeof(global::dratenix.Dsl.TangiblePersistentObjectDiagramDirectiveProcessor), "TangiblePersistentObjectDiagramDirectiveProcessor", "A directive processor that provides access to TangiblePersistentObjectDiagram files")]
    [Guid("ef60546c-c562-44bf-b1dd-623385858975")]
    [ProvideToolboxItems(2)]
    internal sealed class dratenixPackage : dratenixPackageBase
    {
        public dratenixPackage()
        {
        }
    }

}
