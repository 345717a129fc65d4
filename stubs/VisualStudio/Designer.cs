// Plain stand-in for Visual Studio: what the mouse does on an open diagram, dragging a toolbox item onto it and drawing a connection tool between two shapes.
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;

namespace VisualStudio
{
	public sealed partial class Host
	{
		DiagramView OpenDiagramView => (DocView as DiagramDocView)?.CurrentDesigner;

		// The Toolbox drags the item's data (the container the package hands out) onto a free spot below the diagram's
		// shapes; the diagram's own merge decides whether it takes it.
		partial void DropToolboxItem(string toolboxItemId, ref bool done)
		{
			DiagramView view = OpenDiagramView;
			if (view?.Diagram == null || !(ToolboxItemData(toolboxItemId) is ToolboxItemContainer container))
			{
				return;
			}
			double bottom = view.Diagram.NestedChildShapes.Select(s => s.AbsoluteBounds.Bottom).DefaultIfEmpty(0).Max();
			done = view.Drop(container.ToolboxData, new PointD(0.5, bottom + 0.5));
			if (done)
			{
				Print("Dropped " + toolboxItemId + " on " + view.Diagram.Name);
			}
		}

		// The connection tool is picked in the Toolbox and drawn from one shape to the other; the diagram's connect action
		// and its connection types decide.
		partial void ConnectShapes(string toolboxItemId, string source, string target, ref bool done)
		{
			DiagramView view = OpenDiagramView;
			if (view?.Diagram == null || !(ToolboxItemData(toolboxItemId) is ToolboxItemContainer container))
			{
				return;
			}
			ShapeElement from = ShapeOf(view.Diagram, source), to = ShapeOf(view.Diagram, target);
			done = from != null && to != null && view.Connect(container.GetToolboxItem(null), from, to);
			if (done)
			{
				Print("Connected " + source + " to " + target + " with " + toolboxItemId);
			}
			else if (from == null || to == null)
			{
				Print("--connect: the diagram shows no element named " + (from == null ? source : target));
				done = true;
			}
		}

		// The diagram's shape of the model element with that name (an element without a name property: with that text).
		static ShapeElement ShapeOf(Diagram diagram, string name)
		{
			foreach (ModelElement element in diagram.Store.ElementDirectory.AllElements.Where(e => !(e is ElementLink) && !(e is PresentationElement)))
			{
				DomainClassInfo domainClass = element.GetDomainClass();
				IEnumerable<DomainPropertyInfo> names = domainClass.NameDomainProperty != null ? new[] { domainClass.NameDomainProperty } : domainClass.AllDomainProperties;
				ShapeElement shape = names.Any(p => Equals(p.GetValue(element), name)) ? PresentationViewsSubject.GetPresentation(element).OfType<ShapeElement>().FirstOrDefault(s => s.Diagram == diagram) : null;
				if (shape != null)
				{
					return shape;
				}
			}
			return null;
		}
	}
}
