// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Shell): the designer's command set (its own and the standard Delete, Cut, Copy and Paste) and its menu commands, plain.
// The shell layer sits on the MPF and the interop assemblies, which are not CLS-compliant.
#pragma warning disable CS3001, CS3002, CS3003, CS3009
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	// The commands of a designer: Initialize adds them to the menu command service of its service provider (the package's
	// own, which the host's command routing reaches). The standard Delete, Cut, Copy and Paste act on the doc view's
	// selection through the DSL's closures and merge.
	public abstract class CommandSet
	{
		protected CommandSet(IServiceProvider serviceProvider)
		{
			ServiceProvider = serviceProvider;
		}

		protected IServiceProvider ServiceProvider { get; }

		protected MonitorSelectionService MonitorSelection => new MonitorSelectionService(ServiceProvider);

		protected ICollection CurrentSelection => (MonitorSelection.CurrentDocumentView as ModelingWindowPane)?.GetSelectedComponents() ?? new object[0];

		protected DiagramDocView CurrentDocView => MonitorSelection.CurrentDocumentView as DiagramDocView;

		public void Initialize()
		{
			var menuCommandService = (IMenuCommandService)ServiceProvider.GetService(typeof(IMenuCommandService));
			foreach (MenuCommand command in GetMenuCommands())
			{
				menuCommandService.AddCommand(command);
			}
		}

		protected virtual IList<MenuCommand> GetMenuCommands() => new List<MenuCommand>
		{
			new DynamicStatusMenuCommand(OnStatusSelection, OnMenuDelete, StandardCommands.Delete),
			new DynamicStatusMenuCommand(OnStatusSelection, OnMenuCut, StandardCommands.Cut),
			new DynamicStatusMenuCommand(OnStatusSelection, OnMenuCopy, StandardCommands.Copy),
			new DynamicStatusMenuCommand(OnStatusPaste, OnMenuPaste, StandardCommands.Paste)
		};

		// The model elements of the selected shapes, the diagram's own aside.
		private List<ModelElement> SelectedElements => CurrentSelection.Cast<object>().Where(o => !(o is Diagram))
			.Select(o => o is PresentationElement shape ? shape.ModelElement : o as ModelElement).Where(e => e != null && !e.IsDeleted).Distinct().ToList();

		// Paste merges into the selected element (the diagram's, when the diagram is selected).
		private ModelElement PasteTarget => (CurrentDocView?.PrimarySelection as PresentationElement)?.ModelElement ?? CurrentDocView?.PrimarySelection as ModelElement;

		private static ElementGroupPrototype ClipboardPrototype => Clipboard.GetDataObject()?.GetData(typeof(ElementGroupPrototype)) as ElementGroupPrototype;

		private void OnStatusSelection(object sender, EventArgs e)
		{
			var command = (MenuCommand)sender;
			command.Visible = CurrentDocView != null;
			command.Enabled = command.Visible && SelectedElements.Count > 0;
		}

		private void OnStatusPaste(object sender, EventArgs e)
		{
			var command = (MenuCommand)sender;
			command.Visible = CurrentDocView != null;
			ModelElement target = PasteTarget;
			command.Enabled = target != null && !target.IsDeleted && ClipboardPrototype?.CanMerge(target) == true;
		}

		// Delete takes what the delete closure takes along; the diagram is selected afterwards.
		private void OnMenuDelete(object sender, EventArgs e)
		{
			DiagramDocView view = CurrentDocView;
			using (Transaction transaction = view.CurrentDiagram.Store.TransactionManager.BeginTransaction("Delete"))
			{
				SelectedElements.ForEach(element => element.Delete());
				transaction.Commit();
			}
			view.SelectObjects(1, new object[] { view.CurrentDiagram }, 0);
			view.CurrentDesigner.DiagramClientView.Invalidate();
		}

		private void OnMenuCut(object sender, EventArgs e)
		{
			OnMenuCopy(sender, e);
			OnMenuDelete(sender, e);
		}

		// Copy puts the prototype of what the copy closure takes into the clipboard.
		private void OnMenuCopy(object sender, EventArgs e)
		{
			var group = new ElementGroup(CurrentDocView.CurrentDiagram.Partition);
			SelectedElements.ForEach(element => group.AddGraph(element, true));
			var data = new DataObject();
			data.SetData(group.CreatePrototype());
			Clipboard.SetDataObject(data, false);
		}

		private void OnMenuPaste(object sender, EventArgs e)
		{
			DiagramDocView view = CurrentDocView;
			using (Transaction transaction = view.CurrentDiagram.Store.TransactionManager.BeginTransaction("Paste"))
			{
				ClipboardPrototype.Merge(PasteTarget);
				transaction.Commit();
			}
			view.CurrentDesigner.DiagramClientView.Invalidate();
		}
	}

	// The shell's active document window (IVsMonitorSelection): its view and its document.
	public sealed class MonitorSelectionService
	{
		private const uint SEID_DocumentFrame = 2;
		private readonly IServiceProvider serviceProvider;

		internal MonitorSelectionService(IServiceProvider serviceProvider)
		{
			this.serviceProvider = serviceProvider;
		}

		public object CurrentDocumentView => FrameProperty(__VSFPROPID.VSFPROPID_DocView);

		public object CurrentDocument => FrameProperty(__VSFPROPID.VSFPROPID_DocData);

		private object FrameProperty(__VSFPROPID property)
		{
			var monitorSelection = serviceProvider.GetService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
			object frame = null;
			monitorSelection?.GetCurrentElementValue(SEID_DocumentFrame, out frame);
			object value = null;
			(frame as IVsWindowFrame)?.GetProperty((int)property, out value);
			return value;
		}
	}

	// A command whose status handler runs each time the shell asks for its status.
	public class DynamicStatusMenuCommand : OleMenuCommand
	{
		public DynamicStatusMenuCommand(EventHandler statusHandler, EventHandler invokeHandler, CommandID id) : base(invokeHandler, null, statusHandler, id)
		{
		}
	}

	// A command that is visible and enabled only while a document of its editor is the active one.
	public class CommandContextBoundMenuCommand : OleMenuCommand
	{
		public CommandContextBoundMenuCommand(IServiceProvider serviceProvider, EventHandler invokeHandler, CommandID id, Guid editorGuid) : base(invokeHandler, id)
		{
			BeforeQueryStatus += (sender, e) => Visible = Enabled = new MonitorSelectionService(serviceProvider).CurrentDocument is DocData document && document.EditorFactoryId == editorGuid;
		}
	}

	// The commands that every DSL designer's menus hold (their group is the DSL Tools' own).
	public static class CommonModelingCommands
	{
		private static readonly Guid CommonModelingCommandSet = new Guid("166f9488-c855-4a3e-b517-299ae3d3bd35");

		public static readonly CommandID Validate = new CommandID(CommonModelingCommandSet, 0x0001);

		public static readonly CommandID ValidateModel = new CommandID(CommonModelingCommandSet, 0x0002);
	}
}

namespace Microsoft.VisualStudio.Modeling.Shell.ExtensionEnablement
{
	// Registers the commands of the DSL's MEF command extensions; the host has no MEF exports (ModelingCompositionContainer),
	// so there are none to register.
	public abstract class CommandExtensionRegistrar
	{
		protected abstract Guid CommandSetGuid { get; }

		protected abstract int CommandExtensionDefaultStartId { get; }

		protected abstract string MetadataFilter { get; }

		public void Initialize(IServiceProvider serviceProvider)
		{
		}
	}
}
