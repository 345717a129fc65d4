using System;
using System.ComponentModel.Design; // CommandID
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell; // GuidString
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace dratenix.DslPackage
{
	/// <summary>
	/// Base class of the DocView, which handles the visualization of the file's contents
	/// </summary>
	internal abstract class dratenixDocViewBase : SingleDiagramDocView
	{
		/// <summary>
		/// Document view constructor
		/// </summary>
		/// <param name="docData">The DocData being displayed in this view</param>
		protected dratenixDocViewBase(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}

		#region Diagram loading

		/// <summary>
		/// Loads the view of the designer
		/// </summary>
		/// <returns>True if loading succeeded</returns>
		/// <remarks>
		/// The View is only expected to contain one diagram.
		/// </remarks>
		protected override bool LoadView()
		{
			base.LoadView();

			if (this.DocData.RootElement == null)
			{
				return false;
			}

			dratenixDocDataBase doc = this.DocData as dratenixDocDataBase;

			if (doc.GetDiagramPartition() != null)
			{
				// In our case, there is only one diagram per file
				var elements = doc.GetDiagramPartition().ElementDirectory.FindElements<global::dratenix.Dsl.dratenixDiagram>();
				if (elements.Count > 0)
				{
					this.Diagram = elements[0];
				}
				else
				{
					// There are no diagrams to visualize
					return false;
				}
			}
			else
			{
				return false;
			}

			return true;
		}
		#endregion

		#region Toolbox and context menu

		/// <summary>
		/// Name of the default toolbox tab
		/// </summary>
		protected override string DefaultToolboxTabName
		{
			get { return global::dratenix.Dsl.dratenixToolboxHelperBase.DefaultToolboxTabName; }
		}

		/// <summary>
		/// Number of items on the default toolbox tab
		/// </summary>
		protected override int DefaultToolboxTabToolboxItemsCount
		{
			get { return global::dratenix.Dsl.dratenixToolboxHelperBase.DefaultToolboxTabToolboxItemsCount; }
		}

		/// <summary>
		/// Command identifier of the diagram's context menu
		/// </summary>
		protected override CommandID ContextMenuId
		{
			get { return Constants.dratenixDiagramMenu; }
		}
		#endregion

		#region Help keywords

		/// <summary>
		/// Handler for the selection change
		/// </summary>
		/// <remarks>
		/// If a single ModelElement is selected, set a Help F1 keyword based on the ModelElement's help keyword value.
		/// For a selected shape, the keyword of the underlying element is used as well.
		/// </remarks>
		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);

			if (global::dratenix.Dsl.dratenixHelpKeywordHelper.Instance != null)
			{
				ModelElement selectedElement = this.PrimarySelection as ModelElement;

				if (selectedElement != null)
				{
					string helpKeyword = global::dratenix.Dsl.dratenixHelpKeywordHelper.Instance.GetHelpKeyword(selectedElement);

					PresentationElement presentationElement = this.PrimarySelection as PresentationElement;
					if (presentationElement != null)
					{
						selectedElement = presentationElement.ModelElement;
						if (selectedElement != null)
						{
							string elementKeyword = global::dratenix.Dsl.dratenixHelpKeywordHelper.Instance.GetHelpKeyword(selectedElement);
							if (string.IsNullOrEmpty(helpKeyword))
							{
								helpKeyword = elementKeyword;
							}
							else if (!string.IsNullOrEmpty(elementKeyword) && this.SelectionHelpService != null)
							{
								this.SelectionHelpService.AddContextAttribute(string.Empty, elementKeyword, HelpKeywordType.GeneralKeyword);
							}
						}
					}

					if (!string.IsNullOrEmpty(helpKeyword) && this.SelectionHelpService != null)
					{
						this.SelectionHelpService.AddContextAttribute(string.Empty, helpKeyword, HelpKeywordType.F1Keyword);
					}
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Defines the DocView class, which handles the visualization of the file's contents
	/// </summary>
	internal class dratenixDocView : dratenixDocViewBase
	{
		/// <summary>
		/// Document view constructor
		/// </summary>
		/// <param name="docData">The DocData being displayed in this view</param>
		public dratenixDocView(ModelingDocData docData, IServiceProvider serviceProvider)
			: base(docData, serviceProvider)
		{
		}
	}
}
