using System;
using System.Linq;
using System.ComponentModel.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.TextTemplating.VSHost;

namespace dratenix.DslPackage
{
    /// <summary>
    /// Abstract base that the concrete dratenixEditorFactory derives from.
    /// </summary>
    internal abstract class dratenixEditorFactoryBase : Microsoft.VisualStudio.Modeling.Shell.ModelingEditorFactory
    {
        #region Constructors
        protected dratenixEditorFactoryBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        #endregion

        #region ModelingEditorFactory Overrides
        /// <summary>
        /// Creates a new document data instance that is used to manage a file on disk and the primary and diagram view.
        /// </summary>
        /// <param name="fileName">The path to the new file.</param>
        /// <param name="hierarchy">The parent hierarchy containing the new file.</param>
        /// <param name="itemId">The item ID in the parent hierarchy.</param>
        /// <returns>A ModelingDocData instance.</returns>
        public override ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId)
        {
            // The GUID comes from the concrete dratenixEditorFactory type rather than from
            // GetType(), so every subclass reports that same editor identity. The file name,
            // hierarchy and item ID are not used here; the doc data is created with only the
            // service provider and that GUID.
            return new dratenixDocData(this.ServiceProvider,typeof(dratenixEditorFactory).GUID);
        }

        /// <summary>
        /// Creates a view that is used to edit a model file loaded into memory by a DocData instance.
        /// </summary>
        /// <param name="docData">The document data that loads/saves information to/from a model file into memory.</param>
        /// <param name="physicalView">The string from the VsEditorFactory constructor, unused in the default implementation.</param>
        /// <param name="editorCaption">The caption string for the view, unused in the default implementationaps.</param>
        /// <returns>A ModelingDocView instance.</returns>
        protected override Microsoft.VisualStudio.Modeling.Shell.ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption)
        {
            // The out parameter must be assigned on every path. An empty caption adds no text to
            // the view caption.
            editorCaption = string.Empty;
            return new dratenixDocView(docData, this.ServiceProvider);
        }

        #endregion
    }
}
