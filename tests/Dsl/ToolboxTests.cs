using System.ComponentModel.Design;
using System.Linq;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class ToolboxTests
	{
		private static readonly string[] ToolIds = { "PersistentRootObjectTool", "PersistentObjectTool", "Property", "Method", "Association", "Containment", "Generalization", "Comment", "CommentLink" };

		// The tools as the package's toolbox gets them: made in a store of their own.
		private static ModelingToolboxItem[] Tools()
		{
			dratenixToolboxHelper helper = new dratenixToolboxHelper(new ServiceContainer());
			Store toolboxStore = new Store(null, typeof(dratenixDomainModel));
			using (Transaction t = toolboxStore.TransactionManager.BeginTransaction("tools"))
			{
				return ToolIds.Select(id => helper.GetToolboxItem("dratenix.DslPackage." + id + "ToolboxItem", toolboxStore)).ToArray();
			}
		}

		[Fact]
		public void ToolboxOffersNineToolsWithNamesAndBitmaps()
		{
			ModelingToolboxItem[] tools = Tools();

			Assert.Equal(dratenixToolboxHelper.DefaultToolboxTabToolboxItemsCount, tools.Length);
			Assert.Equal("Persistent Object Model", dratenixToolboxHelper.DefaultToolboxTabName);
			Assert.Equal(new[] { "Persistent Root Object", "Persistent Object", "Property", "Method", "Association", "Containment", "Generalization", "Comment", "Comment Link" }, tools.Select(t => t.DisplayName));
			Assert.All(tools, t => Assert.Equal(16, t.Bitmap.Width));
			Assert.Equal(5, tools.Count(t => t.Prototype != null));
		}

		[Fact]
		public void DroppedPrototypesMergeIntoTheModelWithOneRootObjectOnly()
		{
			ModelingToolboxItem[] tools = Tools();
			ElementGroupPrototype root = tools[0].Prototype, type = tools[1].Prototype, property = tools[2].Prototype, method = tools[3].Prototype, comment = tools[7].Prototype;
			using (DslTestModel m = new DslTestModel())
			{
				m.Do(() => m.Model = new PersistentObjectModel(m.Store));
				ElementOperations operations = m.Store.ElementOperations;

				m.Do(() => operations.Merge(m.Model, type));
				m.Do(() => operations.Merge(m.Model, comment));
				m.Do(() => operations.Merge(m.Model, root));
				PersistentObject added = m.Model.PersistentObjects.Single();
				m.Do(() => operations.Merge(added, property));
				m.Do(() => operations.Merge(m.Model.PersistentRootObject, method));

				Assert.Single(m.Model.Comments);
				Assert.Single(added.Properties);
				Assert.Single(m.Model.PersistentRootObject.Methods);
				Assert.False(operations.CanMerge(m.Model, root));
				Assert.False(operations.CanMerge(m.Model, property));
				Assert.False(operations.CanMerge(added, type));
			}
		}
	}
}
