/*
 * Checks the designer's toolbox items: Tools builds one item per id in ToolIds through the toolbox
 * helper, the first test checks their names, bitmaps and prototypes, and the second drops them on
 * a diagram view to see which drops the model accepts. The tests pick tools by position in the
 * array, so tools[0], tools[1] and so on follow the order of ToolIds. The tests run in the shared
 * DslTestModel collection.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class ToolboxTests
	{
		/// <summary>
		/// The order matters: index 0 is the root object tool, 1 the persistent object, 2 Property,
		/// 3 Method and 7 Comment, and both the display-name check and the drop test rely on it.
		/// </summary>
		private static readonly string[] ToolIds = { "PersistentRootObjectTool", "PersistentObjectTool", "Property", "Method", "Association", "Containment", "Generalization", "Comment", "CommentLink" };

		// The tools as the package hands them to the toolbox (Package.GetToolboxItemData through the toolbox helper).
		internal static ModelingToolboxItem[] Tools()
		{
			dratenixToolboxHelper helper = new dratenixToolboxHelper(new ServiceContainer());
			// GetToolboxItemData is asked for its data in this clipboard format, and that data is
			// then read back as a ToolboxItemContainer.
			DataFormats.Format format = DataFormats.GetFormat("CF_TOOLBOXITEMCONTAINER");
			// Each id becomes a full item id, for example "Property" gives
			// "dratenix.DslPackage.PropertyToolboxItem". GetToolboxItem(null) unpacks the item,
			// and a cast fails if the data or the item is not of the expected type.
			return ToolIds.Select(id => (ModelingToolboxItem)((ToolboxItemContainer)helper.GetToolboxItemData("dratenix.DslPackage." + id + "ToolboxItem", format)).GetToolboxItem(null)).ToArray();
		}

		[Fact]
		public void ToolboxOffersNineToolsWithNamesAndBitmaps()
		{
			ModelingToolboxItem[] tools = Tools();

			// The count is checked against the helper's own constant for the default tab, so the
			// nine ids must match what the helper declares.
			Assert.Equal(dratenixToolboxHelper.DefaultToolboxTabToolboxItemsCount, tools.Length);
			Assert.Equal("Persistent Object Model", dratenixToolboxHelper.DefaultToolboxTabName);
			Assert.Equal(new[] { "Persistent Root Object", "Persistent Object", "Property", "Method", "Association", "Containment", "Generalization", "Comment", "Comment Link" }, tools.Select(t => t.DisplayName));
			Assert.All(tools, t => Assert.Equal(16, t.Bitmap.Width));
			// Only five of the tools carry a prototype element for a drop to merge into the model.
			Assert.Equal(5, tools.Count(t => t.Prototype != null));
		}

		[Fact]
		public void DroppedToolsMergeIntoTheModelWithOneRootObjectOnly()
		{
			ModelingToolboxItem[] tools = Tools();
			using (DslTestModel m = new DslTestModel())
			{
				// The diagram is created and associated with a new model inside the store
				// transaction that Do opens, and the model is kept in m.Model for the lookups
				// below.
				m.Do(() => new dratenixDiagram(m.Store).Associate(m.Model = new PersistentObjectModel(m.Store)));
				// The view is given the model's shape, which is the diagram, so drops are merged
				// against it.
				using (DiagramView view = new DiagramView { Diagram = (Diagram)DiagramTests.ShapeOf(m.Model) })
				{
					PointD free = new PointD(20, 20);
					Assert.True(view.Drop(Data(tools[1]), free));
					PersistentObject dropped = m.Model.PersistentObjects.Single();
					// The property is dropped at the centre of the object's shape, so that shape
					// is the merge target.
					Assert.True(view.Drop(Data(tools[2]), DiagramTests.ShapeOf(dropped).AbsoluteBounds.Center));
					Assert.True(view.Drop(Data(tools[0]), free));
					// The method goes onto the root object's shape in the same way.
					Assert.True(view.Drop(Data(tools[3]), DiagramTests.ShapeOf(m.Model.PersistentRootObject).AbsoluteBounds.Center));
					Assert.True(view.Drop(Data(tools[7]), free));

					// A second root object is refused, so the model keeps a single root object.
					Assert.False(view.Drop(Data(tools[0]), free));
					// A property dropped at the free point has no object shape to take it and is
					// refused.
					Assert.False(view.Drop(Data(tools[2]), free));
					Assert.Single(dropped.Properties);
					Assert.Single(m.Model.PersistentRootObject.Methods);
					Assert.Single(m.Model.Comments);
					// The three top-level shapes are the object, the root object and the comment.
					Assert.Equal(3, DiagramTests.ShapeOf(m.Model).NestedChildShapes.Count);
				}
			}
		}

		/// <summary>
		/// Packs the tool as drop data, keyed by the ModelingToolboxItem type.
		/// </summary>
		private static DataObject Data(ModelingToolboxItem tool)
		{
			DataObject data = new DataObject();
			data.SetData(typeof(ModelingToolboxItem), tool);
			return data;
		}
	}
}
