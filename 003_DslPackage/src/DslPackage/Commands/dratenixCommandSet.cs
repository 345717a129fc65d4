// Description: The class for the command set of dratenix.

namespace dratenix.DslPackage
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using Microsoft.VisualStudio.Shell;
	using dratenix.Dsl;
    using tangible.Common;

	/// <summary>
	/// Provides a set of commands for dratenix models.
	/// </summary>
	/// <remarks>
	/// The command set connects new menu entries to code, and specifies in which
	/// context the menu item should appear. Coding this manually would be tedious,
	/// and error-prone. CommandSets are this Visualization and Modeling SDK's way of
	/// simplifying this.
	/// 
	/// Most derivatives of this class override the GetMenuCommands method, and ask
	/// the DSL explorer to connect a Visual Studio command ID to a method in
	/// the generated command set class. For every command ID, there is also a .CTC
	/// file entry to specify how you want your command to appear in the menus and
	/// toolbox. The CTC file is many pages of boilerplate, but almost all of the content
	/// in the file is required, so that Visual Studio hooks your menus up correctly.
	/// </remarks>
	internal class dratenixCommandSet : dratenixCommandSetBase
	{
		#region Constants

		/// <summary>
		/// Supports CommandID instance creation.
		/// </summary>
		private System.ComponentModel.Design.CommandID CustomCommandId(int command)
		{
			return new System.ComponentModel.Design.CommandID( new Guid(Constants.dratenixCommandSetId), command );
		}

		private const int AssociationSortComposite = 0x801; // High number to put at end of menu
		private const int AssociationSortAggregation = 0x802; // High number to put at end of menu

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor for dratenixCommandSet.
		/// </summary>
		/// <param name="serviceProvider">A service provider from the host.</param>
		public dratenixCommandSet(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
		#endregion

		#region IMenuCommandService

		/// <summary>
		/// Called by Visual Studio to insert menu items into a context menu.
		/// </summary>
		protected override IList<MenuCommand> GetMenuCommands()
		{
			IList<MenuCommand> menuCommandList = base.GetMenuCommands();

			// Diagram Export to .bmp
			menuCommandList.Add(
				new Microsoft.VisualStudio.Modeling.Shell.CommandContextBoundMenuCommand(
				ServiceProvider,
				new EventHandler(OnExportImage),
				Constants.ExportImageCommandId,
                typeof(dratenixEditorFactory).GUID));

			// Diagram Layout
			menuCommandList.Add(
				new Microsoft.VisualStudio.Modeling.Shell.CommandContextBoundMenuCommand(
				ServiceProvider,
				new EventHandler(OnLayoutDiagram),
				Constants.LayoutDiagramCommandId,
                typeof(dratenixEditorFactory).GUID));

			return menuCommandList; // return the base's menuCommand list to add the menu commands.
		}
        #endregion

        #region Command definitions

        /// <summary>
        /// Handler for LayoutDiagram command
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event args</param>
        internal void OnLayoutDiagram(object sender, EventArgs e)
        {
            if (null != CurrentDocView.CurrentDiagram)
            {
                using (Microsoft.VisualStudio.Modeling.Transaction t =
                    CurrentDocView.CurrentDiagram.Store.TransactionManager.BeginTransaction("Layout diagram"))
                {
                    CurrentDocView.CurrentDiagram.AutoLayoutShapeElements(CurrentDocView.CurrentDiagram.NestedChildShapes);
                    if (t.HasPendingChanges)
                    {
                        t.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Handler for Export Image command
        /// </summary>
        /// <param name="sender">Sending object</param>
        /// <param name="e">Event args</param>
        internal void OnExportImage(object sender, EventArgs e)
        {
            if (null != CurrentDocView.CurrentDiagram)
            {
                Bitmap graphImage = null;

                // Check if we have limited selection.
                if (0 < CurrentSelection.Count)
                {
                    graphImage = CurrentDocView.CurrentDiagram.CreateBitmap(CurrentSelection, Diagram.CreateBitmapPreference.FavorSmallSizeOverClarity);
                }
                else
                // No selection: use overload to export all shapes (nested shapes received recursively inside)
                {
                    graphImage = CurrentDocView.CurrentDiagram.CreateBitmap(CurrentDocView.CurrentDiagram.NestedChildShapes, Diagram.CreateBitmapPreference.FavorSmallSizeOverClarity);
                }

                // show evaluation watermark in Free version
                if (!VisualStudioChecks.IsProVersion())
                {
                    Graphics gr = System.Drawing.Graphics.FromImage(graphImage);

                    //draw multiple watermarks over the image
                    for (int x = 20; x < graphImage.Width; x = x + 300)
                    {
                        for (int y = 20; y < graphImage.Height; y = y + 80)
                        {
                            gr.DrawString("Evaluation", new Font(FontFamily.GenericSansSerif, 28, FontStyle.Bold), new SolidBrush(Color.FromArgb(200, 176, 196, 222)), x, y);
                        };
                    };
                };

                // save image to file
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Save Bitmap under...";
                string tempName = CurrentDocView.CurrentDiagram.Name;
                saveFileDialog.FileName = tempName + ".bmp";
                saveFileDialog.AddExtension = true;
                saveFileDialog.DefaultExt = "bmp";
                saveFileDialog.OverwritePrompt = true;
                if(saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    graphImage.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                }
            }
        }

        #endregion
    }
}
