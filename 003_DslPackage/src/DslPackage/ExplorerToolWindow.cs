using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling;
using dratenix.Dsl;

namespace dratenix.DslPackage
{
    /// <summary>
    /// The Guid attribute sits on the derived class below; this abstract base holds the title,
    /// icon, tree and help-keyword behaviour.
    /// </summary>
    internal abstract class dratenixExplorerToolWindowBase : ModelExplorerToolWindow
    {
        #region Constructor
        protected dratenixExplorerToolWindowBase(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #region Abstract functions

        // Summary:
        //     Gets the tool window's title.
        public override string WindowTitle
        {
            // The title comes from the domain model's resources by the "ModelExplorerTitle" key;
            // if that key is absent, GetString returns null.
            get { return global::dratenix.Dsl.dratenixDomainModel.SingletonResourceManager.GetString("ModelExplorerTitle"); }
        }

        // Summary:
        //     When overridden in a derived class, gets the identification number of the
        //     resource containing the tool window's icon bitmap.
        protected override int BitmapResource
        {
            get { return 104; }
        }

        // Summary:
        //     When overridden in a derived class, gets the index of the tool window's
        //     icon within its icon list.
        protected override int BitmapIndex
        {
            // Zero picks the first icon in the list that BitmapResource identifies.
            get { return 0; }
        }

        // Summary:
        //     Creates a model explorer container.
        //
        // Returns:
        //     The new model explorer container.
        protected override ModelExplorerTreeContainer CreateTreeContainer()
        {
            // Each call builds a fresh explorer tree bound to this window.
            return new dratenixExplorer(this);
        }

        #endregion

        #endregion

        #region Tool Window Highlights

        /// <summary>
        /// Raises the VisualStudio.Modeling.ModelExplorerToolWindow.SelectionChanged event
        /// </summary>
        /// <param name="e">An  object that contains event data</param>
        protected override void OnSelectionChanged(EventArgs e)
        {
            // The base event is always raised, even when no help keyword can be set.
            base.OnSelectionChanged(e);

            // With no help helper instance, selection changes leave the F1 context untouched.
            if( global::dratenix.Dsl.dratenixHelpKeywordHelper.Instance != null )
            {
                // Set Help Keyword based on selection
                var primary = this.PrimarySelection as ModelElement;

                // A selection that is empty or not a ModelElement gets no help keyword.
                if( primary != null )
                {
                    string helpKeyword = global::dratenix.Dsl.dratenixHelpKeywordHelper.Instance.GetHelpKeyword(primary);

                    // helpKeyword can't be null or empty, nor can the helpService be null
                    if( !string.IsNullOrEmpty(helpKeyword) && SelectionHelpService != null )
                    {
                        // Add the help keyword to the help service
                        SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, System.ComponentModel.Design.HelpKeywordType.F1Keyword);
                    }
                }
            }
        }                
        #endregion
    }

    /// <summary>
    /// Tool window showing the model explorer
    /// </summary>
    [Guid(Constants.dratenixModelExplorerToolWindowId)]
    internal class dratenixExplorerToolWindow : dratenixExplorerToolWindowBase
    {
        public dratenixExplorerToolWindow(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
    }
}
