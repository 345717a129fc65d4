// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Diagrams): the diagram view, its mouse actions, connect actions and drops, plain.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Design;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>
	/// Shows a diagram in a scrolling view and carries out drops and connections on it. DiagramView
	/// hosts a DiagramClientView, which paints every shape except compartments and, on each
	/// invalidation, sizes the scrolled area to reach the node shapes plus half an inch. Drop
	/// hit-tests the position and passes a DiagramDragEventArgs to the shape hit, or to the diagram
	/// if none is hit. The args' Prototype reads an ElementGroupPrototype from the data, either
	/// directly or from a modeling toolbox item. Connect selects a tool and raises mouse enter on
	/// the diagram at the source shape's centre. If that leaves a ConnectAction active, the action
	/// creates the link in a transaction with the first connection type that accepts the pair. The
	/// tool and the action are cleared afterwards, even on failure.
	/// </summary>
	public class DiagramItem
	{
		public DiagramItem(ShapeElement shape)
		{
			Shape = shape;
		}

		public ShapeElement Shape { get; }
	}

	public class DiagramHitTestInfo
	{
		public DiagramHitTestInfo(DiagramClientView view)
		{
		}

		public DiagramItem HitDiagramItem { get; set; } = new DiagramItem(null);
	}

	public class PaintFeedbackArgs : EventArgs
	{
		internal PaintFeedbackArgs()
		{
		}
	}

	public class DiagramEventArgs : EventArgs
	{
		public DiagramEventArgs(DiagramClientView clientView)
		{
			DiagramClientView = clientView;
		}

		public DiagramClientView DiagramClientView { get; }
		public bool Handled { get; set; }
	}

	public class DiagramPointEventArgs : DiagramEventArgs
	{
		public DiagramPointEventArgs(PointD mousePosition, DiagramClientView clientView) : base(clientView)
		{
			MousePosition = mousePosition;
		}

		public PointD MousePosition { get; }
	}

	public class DiagramDragEventArgs : DiagramPointEventArgs
	{
		public DiagramDragEventArgs(IDataObject data, PointD mousePosition, DiagramClientView clientView) : base(mousePosition, clientView)
		{
			Data = data;
		}

		public IDataObject Data { get; }

		public ElementGroupPrototype Prototype
		{
			get
			{
				if (Data == null)
				{
					return null;
				}
				if (Data.GetDataPresent(typeof(ElementGroupPrototype)))
				{
					return Data.GetData(typeof(ElementGroupPrototype)) as ElementGroupPrototype;
				}
				var item = Data.GetData(typeof(ModelingToolboxItem)) as ModelingToolboxItem
					?? (Data.GetData(ToolboxItemContainer.Format) as ToolboxItemContainer)?.GetToolboxItem(null) as ModelingToolboxItem;
				return item?.Prototype;
			}
		}
	}

	public abstract class MouseAction
	{
		protected MouseAction(Diagram diagram)
		{
			Diagram = diagram;
		}

		public Diagram Diagram { get; }

		public virtual Cursor GetCursor(Cursor currentCursor, DiagramClientView diagramClientView, PointD mousePosition) => currentCursor;
	}

	public abstract class ConnectAction : MouseAction
	{
		protected ConnectAction(Diagram diagram, bool requiresTransaction) : base(diagram)
		{
		}

		public ShapeElement MouseDownHitShape { get; private set; }

		protected virtual ConnectionType[] GetConnectionTypes(ShapeElement sourceShapeElement, ShapeElement targetShapeElement) => new ConnectionType[0];

		public bool Connect(ShapeElement sourceShape, ShapeElement targetShape)
		{
			MouseDownHitShape = sourceShape;
			try
			{
				foreach (ConnectionType type in GetConnectionTypes(sourceShape, targetShape))
				{
					string warning = string.Empty;
					if (type.IsValidSourceAndTarget(sourceShape, targetShape) && type.CanCreateConnection(sourceShape, targetShape, ref warning))
					{
						using (Transaction transaction = Diagram.Store.TransactionManager.BeginTransaction("Create connection"))
						{
							type.CreateConnection(sourceShape, targetShape, new PaintFeedbackArgs());
							transaction.Commit();
						}
						return true;
					}
				}
				return false;
			}
			finally
			{
				MouseDownHitShape = null;
			}
		}
	}

	public abstract class ConnectionType
	{
		public virtual bool CanCreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, ref string connectionWarning)
		{
			return sourceShapeElement != null;
		}

		public virtual bool IsValidSourceAndTarget(ShapeElement sourceShapeElement, ShapeElement targetShapeElement) => true;

		public abstract void CreateConnection(ShapeElement sourceShapeElement, ShapeElement targetShapeElement, PaintFeedbackArgs paintFeedbackArgs);
	}

	public class DiagramClientView : Control
	{
		internal DiagramClientView(DiagramView view)
		{
			DiagramView = view;
			BackColor = Color.White;
			DoubleBuffered = true;
		}

		public DiagramView DiagramView { get; }
		public MouseAction ActiveMouseAction { get; set; }

		// What changes the shapes invalidates the view: it may have to grow or shrink with them.
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			DiagramView.FitClientView();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Diagram diagram = DiagramView.Diagram;
			if (diagram != null && !diagram.IsDeleted)
			{
				diagram.Draw(e.Graphics, Diagram.AllShapes(diagram).Where(s => !(s is Compartment)), 0, 0, Diagram.PixelsPerInch);
			}
		}
	}

	public class DiagramView : UserControl
	{
		private Diagram diagram;

		// The client view fills the view and draws the diagram from its top left corner; where the shapes reach beyond the window, the view scrolls over it.
		public DiagramView()
		{
			AutoScroll = true;
			DiagramClientView = new DiagramClientView(this) { Dock = DockStyle.Fill };
			Controls.Add(DiagramClientView);
		}

		public DiagramClientView DiagramClientView { get; }

		public Diagram Diagram
		{
			get => diagram;
			set
			{
				if (diagram != null && diagram.ActiveDiagramView == this)
				{
					diagram.ActiveDiagramView = null;
				}
				diagram = value;
				if (diagram != null)
				{
					diagram.ActiveDiagramView = this;
				}
				// A view that does not show yet takes no invalidation: the scrolled area fits the new diagram here.
				FitClientView();
				DiagramClientView.Invalidate();
			}
		}

		// The scrolled area reaches as far as the shapes do, with a margin of half an inch.
		internal void FitClientView()
		{
			var shapes = diagram == null || diagram.IsDeleted ? new NodeShape[0] : Diagram.AllShapes(diagram).OfType<NodeShape>().ToArray();
			double right = shapes.Select(s => s.AbsoluteBounds.Right).DefaultIfEmpty(0).Max() + 0.5, bottom = shapes.Select(s => s.AbsoluteBounds.Bottom).DefaultIfEmpty(0).Max() + 0.5;
			var size = new Size((int)Math.Ceiling(right * Diagram.PixelsPerInch), (int)Math.Ceiling(bottom * Diagram.PixelsPerInch));
			if (AutoScrollMinSize != size)
			{
				AutoScrollMinSize = size;
			}
		}

		public ToolboxItem SelectedToolboxItem { get; set; }

		public bool SelectedToolboxItemSupportsFilterString(string filter)
		{
			return SelectedToolboxItem?.Filter?.OfType<ToolboxItemFilterAttribute>().Any(f => f.FilterString == filter) == true;
		}

		public bool Drop(IDataObject data, PointD position)
		{
			if (diagram == null)
			{
				return false;
			}
			var hit = new DiagramHitTestInfo(DiagramClientView);
			diagram.DoHitTest(position, hit);
			var args = new DiagramDragEventArgs(data, position, DiagramClientView);
			(hit.HitDiagramItem.Shape ?? diagram).OnDragDrop(args);
			DiagramClientView.Invalidate();
			return args.Handled;
		}

		public bool Connect(ToolboxItem tool, ShapeElement sourceShape, ShapeElement targetShape)
		{
			if (diagram == null)
			{
				return false;
			}
			SelectedToolboxItem = tool;
			try
			{
				diagram.OnViewMouseEnter(new DiagramPointEventArgs(sourceShape.AbsoluteBounds.Center, DiagramClientView));
				var action = DiagramClientView.ActiveMouseAction as ConnectAction;
				bool connected = action != null && action.Connect(sourceShape, targetShape);
				DiagramClientView.Invalidate();
				return connected;
			}
			finally
			{
				SelectedToolboxItem = null;
				DiagramClientView.ActiveMouseAction = null;
			}
		}
	}

	public static class ImageHelper
	{
		public static Image GetImage(object imageObject)
		{
			var image = imageObject as Image;
			var bytes = imageObject as byte[];
			return image ?? (bytes != null ? Image.FromStream(new MemoryStream(bytes)) : null);
		}
	}

	namespace ExtensionEnablement
	{
		public abstract class GestureExtensionController
		{
			protected abstract string MetadataFilter { get; }
		}
	}
}
