// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Shell): tool windows and the model explorer, a WinForms TreeView of the model, plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	// A tool window of a modeling package; the package creates it and the host frames it (ModelingPackage.GetToolWindow).
	public abstract class ToolWindow : ModelingWindowPane
	{
		protected ToolWindow(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}

		public abstract string WindowTitle { get; }

		// The icon of the window's tab; the host's frames show none.
		protected virtual int BitmapResource => 0;

		protected virtual int BitmapIndex => 0;

		internal IVsWindowFrame Frame { get; set; }

		public virtual void Show()
		{
			ErrorHandler.ThrowOnFailure(Frame.Show());
		}
	}

	// The model explorer: shown, it fills its tree from the active document's store; the element picked in the tree is its selection.
	public abstract class ModelExplorerToolWindow : ToolWindow
	{
		private ModelExplorerTreeContainer treeContainer;

		protected ModelExplorerToolWindow(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}

		public ModelExplorerTreeContainer TreeContainer
		{
			get
			{
				if (treeContainer == null)
				{
					treeContainer = CreateTreeContainer();
					treeContainer.ObjectModelBrowser.AfterSelect += (sender, e) => SetSelectedComponents(new[] { e.Node.Tag });
				}
				return treeContainer;
			}
		}

		public override IWin32Window Window => TreeContainer;

		protected abstract ModelExplorerTreeContainer CreateTreeContainer();

		public override void Show()
		{
			TreeContainer.Fill((new MonitorSelectionService(this).CurrentDocument as ModelingDocData)?.Store);
			base.Show();
		}
	}

	public abstract class ModelExplorerTreeContainer : UserControl
	{
		private Store store;

		protected ModelExplorerTreeContainer(IServiceProvider serviceProvider)
		{
			ObjectModelBrowser = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
			Controls.Add(ObjectModelBrowser);
		}

		public TreeView ObjectModelBrowser { get; }

		protected abstract Guid RootElementDomainClassId { get; }

		// The explorer's context menu; the plain tree shows none.
		protected virtual CommandID ContextMenuCommandId => null;

		protected abstract IElementVisitor CreateElementVisitor();

		protected abstract IList FindRootElements(Store store);

		// The tree of each root element and what it embeds, walked by the explorer's visitor. It follows the store's changes
		// as each transaction raises them: an element embedded or moved, one shown deleted or renamed, walks the tree again.
		internal void Fill(Store store)
		{
			if (store != null && store != this.store)
			{
				EventManagerDirectory events = store.EventManagerDirectory;
				events.ElementAdded.Add((sender, e) => Follow(e.ModelElement, e.ModelElement is ElementLink link && link.GetDomainRelationship().IsEmbedding && !Shows(link.Target)));
				events.ElementDeleted.Add((sender, e) => Follow(e.ModelElement, Shows(e.ModelElement is ElementLink link && link.GetDomainRelationship().IsEmbedding ? link.Target : e.ModelElement)));
				events.RolePlayerChanged.Add((sender, e) => Follow(e.ElementLink, e.DomainRelationship.IsEmbedding));
				events.ElementPropertyChanged.Add((sender, e) => Follow(e.ModelElement, e.DomainProperty == e.ModelElement.GetDomainClass().NameDomainProperty && Shows(e.ModelElement)));
			}
			this.store = store;
			object selected = ObjectModelBrowser.SelectedNode?.Tag;
			ObjectModelBrowser.BeginUpdate();
			ObjectModelBrowser.Nodes.Clear();
			if (store != null)
			{
				var walker = new DepthFirstElementWalker(CreateElementVisitor(), new EmbeddingVisitorFilter(), false);
				foreach (ModelElement root in FindRootElements(store))
				{
					walker.DoTraverse(root);
				}
			}
			ObjectModelBrowser.ExpandAll();
			ObjectModelBrowser.SelectedNode = Nodes(ObjectModelBrowser.Nodes).FirstOrDefault(n => n.Tag == selected);
			ObjectModelBrowser.EndUpdate();
		}

		private void Follow(ModelElement element, bool changesTree)
		{
			if (changesTree && element.Store == store && !IsDisposed)
			{
				Fill(store);
			}
		}

		private bool Shows(ModelElement element) => Nodes(ObjectModelBrowser.Nodes).Any(n => n.Tag == element);

		private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
	}

	// Adds a node for each element it visits, under the node of the element that embeds it; the node shows the element's name.
	public class ExplorerElementVisitor : IElementVisitor
	{
		private readonly ModelExplorerTreeContainer container;
		private readonly Dictionary<ModelElement, TreeNode> nodes = new Dictionary<ModelElement, TreeNode>();

		public ExplorerElementVisitor(ModelExplorerTreeContainer container)
		{
			this.container = container;
		}

		public void StartTraverse(ElementWalker walker)
		{
		}

		public void EndTraverse(ElementWalker walker)
		{
		}

		public bool Visit(ElementWalker walker, ModelElement element)
		{
			DomainClassInfo domainClass = element.GetDomainClass();
			string name = domainClass.NameDomainProperty?.GetValue(element) as string;
			var node = new TreeNode(string.IsNullOrEmpty(name) ? domainClass.Name : name + " (" + domainClass.Name + ")") { Tag = element };
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(element);
			(parent != null && nodes.TryGetValue(parent, out TreeNode parentNode) ? parentNode.Nodes : container.ObjectModelBrowser.Nodes).Add(node);
			nodes[element] = node;
			return true;
		}
	}
}
