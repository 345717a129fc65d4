// Description: The base class of the dratenixCommandSet class.

namespace dratenix.DslPackage
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Shell;
	using Microsoft.VisualStudio.Shell;
	using dratenix.Dsl;

	/// <summary>
	/// Provides a set of commands for dratenix models. This is the base class, and only
	/// contains methods that you shouldn't need to modify. To add new commands,
	/// edit the derivative dratenixCommandSet class.
	/// </summary>
	/// <remarks>
	/// The command set connects new menu entries to code, and specifies in which
	/// context the menu item should appear. Coding this manually would be tedious,
	/// and error-prone. CommandSets are this Visualization and Modeling SDK's way of
	/// simplifying this.
	/// 
	/// Most derivatives of this class override the GetMenuCommands method, and ask
	/// the DSL explorer toolbox to connect a Visual Studio command ID to a method in
	/// the generated command set class. For every command ID, there is also a .CTC
	/// file entry to specify how you want your command to appear in the menus and
	/// toolbox. The CTC file is many pages of boilerplate, but almost all of the content
	/// in the file is required, so that Visual Studio hooks your menus up correctly.
	/// </remarks>
	internal abstract class dratenixCommandSetBase : CommandSet
	{
		#region Constructor

		/// <summary>
		/// Constructor for dratenixCommandSetBase.
		/// </summary>
		/// <param name="serviceProvider">A service provider from the host.</param>
		protected dratenixCommandSetBase(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		#endregion

		#region Base menu command proxies

		/// <summary>
		/// Implements IMenuCommandService.GetMenuCommands.
		/// </summary>
		protected override IList<MenuCommand> GetMenuCommands()
		{
			IList<MenuCommand> menuCommandList = base.GetMenuCommands();

			// Show the model explorer
			menuCommandList.Add(new CommandContextBoundMenuCommand(ServiceProvider, OnMenuViewModelExplorer, Constants.ViewtaslExplorerCommand, typeof(dratenixEditorFactory).GUID));

			// Enable the Validate Model command
			DynamicStatusMenuCommand validateCommand =
				new DynamicStatusMenuCommand(
					new EventHandler(OnStatusValidateModel),
					new EventHandler(OnMenuValidateModel),
					CommonModelingCommands.ValidateModel);
			menuCommandList.Add(validateCommand);

			// Enable the Validate command
			validateCommand =
				new DynamicStatusMenuCommand(
					new EventHandler(OnStatusValidate),
					new EventHandler(OnMenuValidate),
					CommonModelingCommands.Validate);
			menuCommandList.Add(validateCommand);

			return menuCommandList;
		}

		#endregion

		#region Command definitions

		/// <summary>
		/// Show the model exploration toolwindow. 
		/// Use this to demonstrate reimplementation of the handling of a common command.
		/// In this case, it is implemented to show the explorer if it is not
		/// visible.
		/// Basic toolbar functionality.
		/// </summary>
		internal virtual void OnMenuViewModelExplorer(object sender, EventArgs e)
		{
			dratenixExplorerToolWindow tw = dratenixExplorerToolWindow;
			if (null != tw)
			{
				tw.Show();
			}
		}

		/// <summary>
		/// OnStatus handler for the Validate Model command
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event args</param>
		internal virtual void OnStatusValidateModel(object sender, EventArgs e)
		{
			MenuCommand command = sender as MenuCommand;
			command.Visible = command.Enabled = true;
		}

		/// <summary>
		/// OnMenu handler for the Validate Model command
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event args</param>
		internal virtual void OnMenuValidateModel(object sender, EventArgs e)
		{
			if (CurrenttaslDocData != null && CurrenttaslDocData.Store != null)
			{
				CurrenttaslDocData.ValidationController.Validate(CurrenttaslDocData.GetAllElementsForValidation(), Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu);
			}
		}

		/// <summary>
		/// OnStatus handler for the Validate command
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event args</param>
		internal virtual void OnStatusValidate(object sender, EventArgs e)
		{
            MenuCommand command = sender as MenuCommand;
            command.Visible = command.Enabled = false;
			foreach (object selectedObject in CurrentSelection)
			{
				ModelElement targetElement = GetValidationTarget(selectedObject);
				if (targetElement != null)
				{
					command.Visible = command.Enabled = true;
					break;
				}
			}
		}

		/// <summary>
		/// OnMenu handler for the Validate command
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event args</param>
		internal virtual void OnMenuValidate(object sender, EventArgs e)
		{
			if (CurrenttaslDocData != null && CurrenttaslDocData.Store != null)
			{
				// Collect all elements, doing a top-level traverse across embeddings.
				List<ModelElement> validationList = new List<ModelElement>();
				DepthFirstElementWalker elementWalker = new DepthFirstElementWalker(
					new ValidateCommandVisitor(validationList),
					new Microsoft.VisualStudio.Modeling.EmbeddingVisitorFilter(),
					true);
				foreach (object selectedObject in CurrentSelection)
				{
					ModelElement targetElement = GetValidationTarget(selectedObject);
					if (targetElement != null && !validationList.Contains(targetElement))
					{
						elementWalker.DoTraverse(targetElement);
					}
				}

				// Call validate
				CurrenttaslDocData.ValidationController.Validate(validationList, Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu);
			}
		}

		/// <summary>
		/// Returns a model element corresponding to the selected object that can be used
		/// for validation
		/// </summary>
		/// <param name="selectedObject">An object in the active selection</param>
		/// <returns>A ModelElement that can be used for validation, or null
		/// if the current selection cannot be used to select model elements</returns>
		protected static ModelElement GetValidationTarget(object selectedObject)
		{
			ModelElement element = null;
			PresentationElement pel = selectedObject as PresentationElement;
			if (pel != null)
			{
				if (pel.Subject != null)
				{
					element = pel.Subject;
				}
			}
			else
			{
				element = selectedObject as ModelElement;
			}
			return element;
		}

		/// <summary>
		/// Command implementation behavior for visiting every element in a plex, to seed quick validation.
		/// </summary>
		protected sealed class ValidateCommandVisitor : IElementVisitor
		{
			/// <summary>
			/// The list that visited elements are added to.
			/// </summary>
			private IList<ModelElement> validationList;

			/// <summary>
			/// Constructor for ValidateCommandVisitor.
			/// </summary>
			/// <param name="elementList">A list.</param>
			public ValidateCommandVisitor(IList<ModelElement> elementList)
			{
				this.validationList = elementList;
			}

			#region IElementVisitor Members
			/// <summary>
			/// Supports IElementVisitor.StartTraverse. Does nothing. Fulfills requirement.
			/// </summary>
			/// <param name="walker"></param>
			public void StartTraverse(ElementWalker walker)
			{ }
			/// <summary>
			/// Supports IElementVisitor.EndTraverse. Does nothing. Fulfills requirement.
			/// </summary>
			/// <param name="walker"></param>
			public void EndTraverse(ElementWalker walker)
			{ }
			/// <summary>
			/// Adds visited element to this.validationList as per this, trusting the walker to make valid choices.
			/// </summary>
			/// <param name="walker"></param>
			/// <param name="element"></param>
			/// <returns></returns>
			public bool Visit(ElementWalker walker, ModelElement element)
			{
				this.validationList.Add(element);
				return true;
			}
			#endregion
		}
		#endregion

		#region Convenience properties and methods

		/// <summary>
		/// Returns the .dratenix DocData for the current selection.
		/// Used to syncronize selection if needed. Also useful
		/// if you want to display domain-model-wide properties in a toolwindow
		/// </summary>
		protected dratenixDocData CurrenttaslDocData
		{
			get { return MonitorSelection.CurrentDocument as dratenixDocData; }
		}

		/// <summary>
		/// Returns the .dratenix DocView for the current selection.
		/// Used to syncronize selection if needed. Also useful
		/// if you want to display domain-model-wide properties in a toolwindow
		/// </summary>
		protected dratenixDocView CurrenttaslDocView
		{
			get { return MonitorSelection.CurrentDocumentView as dratenixDocView; }
		}

		/// <summary>
		/// Return the toolwindow, creating it if needed
		/// </summary>
		protected dratenixExplorerToolWindow dratenixExplorerToolWindow
		{
			get
			{
				dratenixExplorerToolWindow window = null;
				ModelingPackage package = ServiceProvider.GetService(typeof(Package)) as ModelingPackage;
				if (null != package)
				{
					window = package.GetToolWindow(typeof(dratenixExplorerToolWindow), true) as dratenixExplorerToolWindow;
				}
				return window;
			}
		}

		/// <summary>
		/// Return the active selection in the model explorer, if the explorer has been
		/// activated. 
		/// </summary>
		protected object ExplorerSelection
		{
			get
			{
				object selectedObject = null;
				dratenixExplorerToolWindow window = dratenixExplorerToolWindow;
				if(null != window)
				{
					foreach(object o in window.GetSelectedComponents())
					{
						selectedObject = o;
						break;
					}
				}
				return selectedObject;
			}
		}
		#endregion
	}
}
