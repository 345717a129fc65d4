// Plain stand-in for Visual Studio: what the mouse does on an open diagram, clicking shapes, dragging a toolbox item onto it and drawing a connection tool between two shapes.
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

		// Clicks the shapes of the named elements (with Ctrl after the first); no name clicks the diagram.
		partial void SelectShapes(string[] elements, ref bool done)
		{
			var view = DocView as DiagramDocView;
			if (view?.CurrentDiagram == null)
			{
				return;
			}
			done = true;
			ShapeElement[] shapes = elements.Select(name => ShapeOf(view.CurrentDiagram, name)).ToArray();
			string missing = elements.Where((name, i) => shapes[i] == null).FirstOrDefault();
			if (missing != null)
			{
				Print("--select: the diagram shows no element named " + missing);
				return;
			}
			object[] picked = shapes.Length == 0 ? new object[] { view.CurrentDiagram } : shapes;
			view.SelectObjects((uint)picked.Length, picked, 0);
			Print("Selected " + (elements.Length == 0 ? view.CurrentDiagram.Name : string.Join(", ", elements)));
		}

		// The Toolbox drags the item's data (the container the package hands out) onto the named element's shape, or else
		// onto a free spot below the diagram's shapes; the shape's own merge (or its parent's) decides whether it takes it.
		partial void DropToolboxItem(string toolboxItemId, string element, ref bool done)
		{
			DiagramView view = OpenDiagramView;
			if (view?.Diagram == null || !(ToolboxItemData(toolboxItemId) is ToolboxItemContainer container))
			{
				return;
			}
			ShapeElement onto = element == null ? null : ShapeOf(view.Diagram, element);
			if (element != null && onto == null)
			{
				Print("--drop: the diagram shows no element named " + element);
				done = true;
				return;
			}
			double bottom = view.Diagram.NestedChildShapes.Select(s => s.AbsoluteBounds.Bottom).DefaultIfEmpty(0).Max();
			done = view.Drop(container.ToolboxData, onto?.AbsoluteBounds.Center ?? new PointD(0.5, bottom + 0.5));
			if (done)
			{
				Print("Dropped " + toolboxItemId + " on " + (element ?? view.Diagram.Name));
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
