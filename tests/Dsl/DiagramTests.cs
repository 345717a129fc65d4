/*
 * Checks the diagram side of the DSL on the sample model that DslTestModel builds with a diagram:
 * each element and link gets its shape, decorators and compartments show current model values, a
 * connector follows its link's new role player, and the toolbox connection tools connect only
 * pairs their builders accept. Shapes are found through PresentationViewsSubject, and every change
 * runs in its own committed transaction through m.Do before the asserts look at the shapes.
 */
using System.Drawing.Design;
using System.Linq;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class DiagramTests
	{
		/// <summary>
		/// Single throws when an element has no shape or more than one, so a missing or doubled
		/// shape fails the test at this call.
		/// </summary>
		internal static ShapeElement ShapeOf(ModelElement element) => (ShapeElement)PresentationViewsSubject.GetPresentation(element).Single();

		private static dratenixDiagram DiagramOf(DslTestModel m) => (dratenixDiagram)ShapeOf(m.Model);

		[Fact]
		public void AddedElementsGetTheirShapesAndConnectorsShowingTheirNames()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: true))
			{
				Association associates = PersistentRelation.GetLinksToTargets(m.Employee).OfType<Association>().Single();
				ShapeElement connector = ShapeOf(associates);

				m.Do(() => m.Department.Name = "Division");

				// Ten shapes: five for Company, Department, Employee, Manager and the comment, and
				// five connectors for Build's two containments, generalization, association and
				// comment link.
				Assert.Equal(10, DiagramOf(m).NestedChildShapes.Count);
				Assert.IsType<PersistentRootObjectShape>(ShapeOf(m.Company));
				Assert.IsType<AssociationConnector>(connector);
				Assert.Equal("Division", PersistentObjectShape.FindPersistentObjectShapeDecorator("Name").Field.GetDisplayText(ShapeOf(m.Department)));
				Assert.Equal("Paid monthly", CommentBoxShape.FindCommentBoxShapeDecorator("MyComment").Field.GetDisplayText(ShapeOf(m.Note)));
				// The automatic target role name follows the rename of Department to Division and
				// takes the plural, giving Divisions.
				Assert.Equal("Divisions", AssociationConnector.FindAssociationConnectorDecorator("TargetRoleName").Field.GetDisplayText(connector));
				Assert.Equal("One", AssociationConnector.FindAssociationConnectorDecorator("SourceMultiplicity").Field.GetDisplayText(connector));
			}
		}

		[Fact]
		public void CompartmentsListTheMembersAndGrowWithThem()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: true))
			{
				CompartmentShape shape = (CompartmentShape)ShapeOf(m.Employee);
				double height = shape.AbsoluteBounds.Height;
				DiagramOf(m).SubscribeCompartmentItemsEvents();

				m.Do(() =>
				{
					m.Employee.Properties.Add(new Property(m.Store) { Name = "Bonus", Type = SupportedType.Decimal });
					m.Employee.Properties.Add(new Property(m.Store) { Name = "Grade", Type = SupportedType.Int32 });
					m.Company.Methods.Add(new Method(m.Store) { Name = "Hire" });
				});
				// Deletes Name, Build's first Employee property, in a later transaction, so the
				// list starts at Salary.
				m.Do(() => m.Employee.Properties[0].Delete());

				Assert.Equal(new[] { "Salary : Decimal", "Bonus : Decimal", "Grade : Int32" }, shape.FindCompartment("PropertiesCompartment").ItemTexts);
				Assert.Equal(new[] { "Promote" }, shape.FindCompartment("MethodsCompartment").ItemTexts);
				Assert.Equal(new[] { "Hire" }, ((CompartmentShape)ShapeOf(m.Company)).FindCompartment("MethodsCompartment").ItemTexts);
				// Employee now shows three properties where it showed two (Name and Salary), so
				// its shape is taller.
				Assert.True(shape.AbsoluteBounds.Height > height);
			}
		}

		[Fact]
		public void ConnectorMovesWithItsLinksNewRolePlayer()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: true))
			{
				Association associates = PersistentRelation.GetLinksToTargets(m.Employee).OfType<Association>().Single();
				BinaryLinkShape connector = (BinaryLinkShape)ShapeOf(associates);

				m.Do(() => associates.Target = m.Manager);

				Assert.Same(ShapeOf(m.Manager), connector.ToShape);
				Assert.Same(ShapeOf(m.Employee), connector.FromShape);
			}
		}

		[Fact]
		public void EachConnectionToolConnectsWhatItsBuilderAcceptsAndRefusesTheRest()
		{
			// Tools are taken by their place in the list ToolboxTests.Tools returns, so a change
			// in the toolbox's order moves these indexes.
			ToolboxItem[] tools = ToolboxTests.Tools();
			ToolboxItem association = tools[4], containment = tools[5], generalization = tools[6], commentLink = tools[8];
			using (DslTestModel m = new DslTestModel().Build(withDiagram: true))
			using (DiagramView view = new DiagramView { Diagram = DiagramOf(m) })
			{
				Assert.True(view.Connect(association, ShapeOf(m.Manager), ShapeOf(m.Department)));
				Assert.False(view.Connect(association, ShapeOf(m.Company), ShapeOf(m.Department)));
				Assert.True(view.Connect(containment, ShapeOf(m.Company), ShapeOf(m.Manager)));
				Assert.False(view.Connect(containment, ShapeOf(m.Manager), ShapeOf(m.Company)));
				Assert.True(view.Connect(generalization, ShapeOf(m.Department), ShapeOf(m.Manager)));
				// Follows the drag above that gave Department the superclass Manager, which the
				// assert on Department.Superclass below confirms.
				Assert.False(view.Connect(generalization, ShapeOf(m.Department), ShapeOf(m.Employee)));
				Assert.True(view.Connect(commentLink, ShapeOf(m.Note), ShapeOf(m.Company)));
				Assert.False(view.Connect(commentLink, ShapeOf(m.Note), ShapeOf(m.Employee)));

				Assert.Same(m.Manager, m.Department.Superclass);
				Assert.Contains(m.Manager, m.Company.ContainedTargets);
				Assert.Equal(new PersistentObjectBase[] { m.Employee, m.Company }, m.Note.Subjects);
				Assert.Equal("Manager_associates_Departments", PersistentRelation.GetLinksToTargets(m.Manager).OfType<Association>().Single().Name);
				// Nine connectors: Build's five and the four drags that were accepted.
				Assert.Equal(9, DiagramOf(m).NestedChildShapes.OfType<BinaryLinkShape>().Count());
			}
		}
	}
}
