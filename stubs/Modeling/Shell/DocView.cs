// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Shell): window panes with a selection, the document views and the diagram control they hold, plain.
// The shell layer sits on the MPF and the interop assemblies, which are not CLS-compliant.
#pragma warning disable CS3001, CS3002, CS3003, CS3009
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Shell;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	// A pane whose selection the commands and the Properties window read.
	public abstract class ModelingWindowPane : WindowPane
	{
		private ICollection selection = new object[0];

		protected ModelingWindowPane(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}

		public object PrimarySelection => selection.Cast<object>().FirstOrDefault();

		protected IHelpService SelectionHelpService => GetService(typeof(IHelpService)) as IHelpService;

		public ICollection GetSelectedComponents() => selection;

		// ISelectionContainer.SelectObjects: what is picked in the pane (a click on shapes, the host's --select) becomes its selection.
		public void SelectObjects(uint count, object[] objects, uint flags)
		{
			SetSelectedComponents(objects.Take((int)count).ToArray());
		}

		protected void SetSelectedComponents(ICollection components)
		{
			selection = components ?? new object[0];
			OnSelectionChanged(EventArgs.Empty);
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
		}
	}

	// The view of a document: it loads its view once the host has sited it (the document is loaded by then).
	public abstract class ModelingDocView : ModelingWindowPane
	{
		protected ModelingDocView(ModelingDocData docData, IServiceProvider serviceProvider) : base(serviceProvider)
		{
			DocData = docData;
		}

		public ModelingDocData DocData { get; }

		protected override void Initialize()
		{
			base.Initialize();
			LoadView();
		}

		protected virtual bool LoadView() => DocData.Store != null;
	}

	// A view that shows a diagram in the plain diagram control; the diagram is its selection until shapes are picked.
	public abstract class DiagramDocView : ModelingDocView
	{
		private DiagramView designer;

		protected DiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider) : base(docData, serviceProvider)
		{
		}

		public DiagramView CurrentDesigner => designer ?? (designer = new DiagramView { Dock = DockStyle.Fill });

		public Diagram CurrentDiagram => CurrentDesigner.Diagram;

		public override IWin32Window Window => CurrentDesigner;

		// The designer's toolbox tab and context menu: the plain control has neither.
		protected virtual string DefaultToolboxTabName => string.Empty;

		protected virtual int DefaultToolboxTabToolboxItemsCount => 0;

		protected virtual CommandID ContextMenuId => null;
	}

	public abstract class SingleDiagramDocView : DiagramDocView
	{
		protected SingleDiagramDocView(ModelingDocData docData, IServiceProvider serviceProvider) : base(docData, serviceProvider)
		{
		}

		public Diagram Diagram
		{
			get => CurrentDiagram;
			set
			{
				CurrentDesigner.Diagram = value;
				SetSelectedComponents(value == null ? new object[0] : new object[] { value });
			}
		}
	}
}
