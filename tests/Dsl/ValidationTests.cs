/*
 * Runs the model's validation over a sample model and checks the error texts it reports. Errors
 * validates every element in the store under the Menu category and returns the descriptions of the
 * error messages. Each test builds the sample model without a diagram, changes it inside a store
 * transaction through Do, and validates again, so any new message comes from that change.
 */
using System.Linq;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling.Validation;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class ValidationTests
	{
		private static string[] Errors(DslTestModel m)
		{
			// A new controller on each call keeps the messages of earlier runs out of the result.
			ValidationController controller = new ValidationController();
			controller.Validate(m.Store.ElementDirectory.AllElements, ValidationCategories.Menu);
			return controller.ErrorMessages.Select(message => message.Description).ToArray();
		}

		[Fact]
		public void SampleModelIsValidUntilAClassIsNotReachable()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				// The unchanged sample is valid, which makes every later message the result of the
				// edit.
				Assert.Empty(Errors(m));

				// The added object is not reached by any containment from the root object.
				m.Do(() => m.AddObject("Orphan"));

				// Equal rather than Contains: the orphan must be the only error.
				Assert.Equal(new[] { "The class 'Orphan' is not reachable via containment relationships via the PersistentRootObject." }, Errors(m));
			}
		}

		[Fact]
		public void DuplicateAndEmptyNamesAreErrors()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				m.Do(() =>
				{
					// Renaming Manager to Employee gives two types the same name.
					m.Manager.Name = "Employee";
					m.Department.Properties.Add(new Property(m.Store) { Name = "Code" });
					m.Department.Properties.Add(new Property(m.Store) { Name = "Code" });
					// A method that shares a property's name is reported apart from the duplicate
					// properties.
					m.Department.Methods.Add(new Method(m.Store) { Name = "Code" });
					// A name of one space counts as no name, just as the empty type name added
					// below does.
					m.Employee.Properties.Add(new Property(m.Store) { Name = " " });
					m.AddObject("");
				});

				string[] errors = Errors(m);

				// Contains is used because the test checks only these messages among whatever else
				// the edits raise.
				Assert.Contains("The type name 'Employee' is used more than once.", errors);
				Assert.Contains("The type 'Department' has more than one property named 'Code'.", errors);
				Assert.Contains("The type 'Department' has a method and a property both named 'Code'.", errors);
				Assert.Contains("A property of type 'Employee' has no name.", errors);
				Assert.Contains("A type has no name.", errors);
			}
		}

		[Fact]
		public void GeneralizationLoopIsAnError()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				// The new generalization between Manager and Employee, together with the sample's
				// own links, forms a loop.
				m.Do(() => ConnectGeneralization.Connect(m.Manager, m.Employee));

				// Only the start of the message is checked, and the names that follow it are not.
				Assert.Contains(Errors(m), e => e.StartsWith("The Generalization relationships of "));
			}
		}

		[Fact]
		public void MissingRootObjectIsAnError()
		{
			using (DslTestModel m = new DslTestModel().Build(withDiagram: false))
			{
				// Deleting Company leaves the model without its root object, and two separate
				// messages report it.
				m.Do(() => m.Company.Delete());

				string[] errors = Errors(m);

				Assert.Contains(errors, e => e.StartsWith("There is no PersistentRootObject defined in the model."));
				// The model-level message names the model by its Name, Staff.
				Assert.Contains("The PersistentObjectModel 'Staff' needs a PersistentRootObject.", errors);
			}
		}
	}
}
