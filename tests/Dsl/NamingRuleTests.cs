/*
 * Checks the automatic names of relationships and their role ends, such as
 * Employee_associates_Departments, and how they follow renames, manual edits and multiplicity
 * changes; each test builds the sample model without a diagram and makes each change in its own
 * transaction.
 */
using System.Linq;
using dratenix.Dsl;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class NamingRuleTests
	{
		[Fact]
		public void ConnectedRelationsGetUniqueAutomaticNames()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Association second = null;
				m.Do(() => second = (Association)ConnectAssociation.Connect(m.Employee, m.Department));

				// Same pair as Build's association, so the name and both role names take the
				// suffix 1 to stay unique.
				Assert.Equal("Employee_associates_Departments1", second.Name);
				Assert.Equal("Employee1", second.SourceRoleName);
				Assert.Equal("Departments1", second.TargetRoleName);
			}
		}

		[Fact]
		public void RenamingAnObjectRenamesItsAutoNamedRelationEnds()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Containment contains = Containment.GetLinksToContainedTargets(m.Department).Single();
				Association associates = PersistentRelation.GetLinksToTargets(m.Employee).OfType<Association>().Single();

				m.Do(() => m.Department.Name = "Division");
				m.Do(() => m.Department.Name = "Unit");

				// After two renames the automatic names follow the latest one, Unit, and keep
				// their auto flag.
				Assert.Equal("Unit_contains_Employees", contains.Name);
				Assert.Equal("Unit", contains.SourceRoleName);
				Assert.Equal("Employee_associates_Units", associates.Name);
				Assert.Equal("Units", associates.TargetRoleName);
				Assert.True(contains.AutoName);
			}
		}

		[Fact]
		public void ManualRenameClearsTheAutoFlagAndKeepsTheName()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Containment contains = Containment.GetLinksToContainedTargets(m.Department).Single();

				m.Do(() => contains.Name = "Staffing");
				m.Do(() => contains.TargetRoleName = "Staff");
				// Renaming Department changes only the source role, the one end still auto-named.
				m.Do(() => m.Department.Name = "Division");

				Assert.False(contains.AutoName);
				Assert.False(contains.AutoTargetRoleName);
				Assert.True(contains.AutoSourceRoleName);
				Assert.Equal("Staffing", contains.Name);
				Assert.Equal("Staff", contains.TargetRoleName);
				Assert.Equal("Division", contains.SourceRoleName);
			}
		}

		[Fact]
		public void MultiplicityChangeRenamesTheRelationAndThatEnd()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				Containment contains = Containment.GetLinksToContainedTargets(m.Company).Single();

				m.Do(() => contains.SourceMultiplicity = Multiplicity.ZeroMany);
				m.Do(() => contains.TargetMultiplicity = Multiplicity.One);

				// A many source multiplicity pluralizes the source end with an s (Companys), and
				// One on the target makes Department singular.
				Assert.Equal("Companys_contains_Department", contains.Name);
				Assert.Equal("Companys", contains.SourceRoleName);
				Assert.Equal("Department", contains.TargetRoleName);
			}
		}
	}
}
