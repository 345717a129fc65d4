using System.Linq;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class ClosureTests
	{
		[Fact]
		public void DeletingAnObjectTakesItsMembersLinksAndShapesAlong()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: true))
			{
				Property name = m.Employee.Properties[0];
				Method promote = m.Employee.Methods[0];
				ShapeElement shape = (ShapeElement)PresentationViewsSubject.GetPresentation(m.Employee).Single();

				m.Do(() => m.Employee.Delete());

				Assert.True(name.IsDeleted && promote.IsDeleted && shape.IsDeleted);
				Assert.Empty(m.Note.Subjects);
				Assert.Null(m.Manager.Superclass);
				Assert.Empty(m.Department.ContainedTargets);
				Assert.False(m.Department.IsDeleted || m.Manager.IsDeleted || m.Note.IsDeleted);
			}
		}

		[Fact]
		public void CopyingAnObjectTakesItsPropertiesAndMethods()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				ElementGroup group = new ElementGroup(m.Store.DefaultPartition);
				group.AddGraph(m.Employee, true);

				Assert.Contains(m.Employee.Properties[0], group.Elements);
				Assert.Contains(m.Employee.Properties[1], group.Elements);
				Assert.Contains(m.Employee.Methods[0], group.Elements);
				Assert.DoesNotContain(m.Department, group.Elements);
				Assert.DoesNotContain(m.Manager, group.Elements);
			}
		}
	}
}
