/*
 * Saves the sample model through the DSL's generated serialization helper and loads it into a
 * second, fresh store. The round-trip test writes the model and its diagram, then checks the
 * loaded model field by field against what Build made and checks that every connector is joined to
 * its link's two role players. The validation test saves, without a diagram, a model holding two
 * objects of one name and expects the load to report an error naming /Twins/Twin.
 */
using System.IO;
using System.Linq;
using System.Text;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Xunit;

namespace dratenix.Tests.Dsl
{
	[Collection(DslTestModel.Collection)]
	public class SerializationTests
	{
		// As the designer's document data loads: the helper runs its own serializing transactions.
		private static PersistentObjectModel Load(DslTestModel target, string modelFile, SerializationResult result)
		{
			// Both model and diagram go to the target's default partition, the diagram read from
			// the model file's name plus .diagram, the name SaveModelAndDiagram writes in the
			// round-trip test.
			return dratenixSerializationHelper.Instance.LoadModelAndDiagram(result, target.Store.DefaultPartition, modelFile, target.Store.DefaultPartition, modelFile + ".diagram", null, new ValidationController(), null);
		}

		/// <summary>
		/// Finds each object by name because the loaded model is made of new elements in another
		/// store; Single also fails if a name was loaded twice.
		/// </summary>
		private static void AssertSampleModel(PersistentObjectModel model)
		{
			Assert.Equal("Staff", model.Name);
			Assert.Equal("Company", model.PersistentRootObject.Name);
			PersistentObject department = model.PersistentObjects.Single(o => o.Name == "Department");
			PersistentObject employee = model.PersistentObjects.Single(o => o.Name == "Employee");
			PersistentObject manager = model.PersistentObjects.Single(o => o.Name == "Manager");
			Assert.Equal(new[] { "Name", "Salary" }, employee.Properties.Select(p => p.Name));
			Assert.True(employee.Properties[0].ObjectName);
			Assert.Equal(SupportedType.Decimal, employee.Properties[1].Type);
			Assert.Equal("Promote", employee.Methods.Single().Name);
			Assert.Same(employee, manager.Superclass);
			Assert.Equal(new PersistentObjectBase[] { department }, model.PersistentRootObject.ContainedTargets);
			Containment containment = Containment.GetLinksToContainedTargets(department).Single();
			Assert.Same(employee, containment.Target);
			Assert.Equal("Department_contains_Employees", containment.Name);
			Association association = PersistentRelation.GetLinksToTargets(employee).OfType<Association>().Single();
			Assert.Same(department, association.Target);
			Assert.Equal("Employee_associates_Departments", association.Name);
			Assert.Equal("Employee", association.SourceRoleName);
			Comment note = model.Comments.Single();
			Assert.Equal("Paid monthly", note.Text);
			Assert.Equal(new PersistentObjectBase[] { employee }, note.Subjects);
		}

		[Fact]
		public void ModelAndDiagramSaveAndLoadBack()
		{
			using (DslTestModel source = new DslTestModel().Build(withDiagram: true))
			using (DslTestModel target = new DslTestModel())
			{
				string file = source.File("Staff.dratenix");
				dratenixDiagram diagram = (dratenixDiagram)PresentationViewsSubject.GetPresentation(source.Model).Single();
				SerializationResult saved = new SerializationResult();
				dratenixSerializationHelper.Instance.SaveModelAndDiagram(saved, source.Model, file, diagram, file + ".diagram", Encoding.UTF8, true);
				Assert.False(saved.Failed, string.Join("\n", saved));
				// The saved text carries the DSL's XML namespace, so the file was written in the
				// DSL's own format.
				Assert.Contains(dratenixSerializationBehavior.DomainModelXmlNamespace, File.ReadAllText(file));

				SerializationResult loaded = new SerializationResult();
				PersistentObjectModel model = Load(target, file, loaded);

				Assert.False(loaded.Failed, string.Join("\n", loaded));
				AssertSampleModel(model);
				dratenixDiagram loadedDiagram = (dratenixDiagram)PresentationViewsSubject.GetPresentation(model).Single();
				// The loaded diagram has as many nested shapes as the saved one, ten for the
				// sample model.
				Assert.Equal(diagram.NestedChildShapes.Count, loadedDiagram.NestedChildShapes.Count);
				AssertConnected(loadedDiagram);
			}
		}

		// Each relationship kind has its connector, joined to the shapes of its two role players.
		private static void AssertConnected(dratenixDiagram diagram)
		{
			BinaryLinkShape[] connectors = diagram.NestedChildShapes.OfType<BinaryLinkShape>().ToArray();
			Assert.Equal(5, connectors.Length);
			Assert.Single(connectors.OfType<AssociationConnector>());
			Assert.Equal(2, connectors.OfType<ContainmentConnector>().Count());
			Assert.Single(connectors.OfType<GeneralizationConnector>());
			Assert.Single(connectors.OfType<CommentConnector>());
			foreach (BinaryLinkShape connector in connectors)
			{
				ElementLink link = (ElementLink)connector.ModelElement;
				// LinkedElements holds source then target, so a connector drawn the right way
				// starts at the source's shape.
				Assert.Same(link.LinkedElements[0], connector.FromShape.ModelElement);
				Assert.Same(link.LinkedElements[1], connector.ToShape.ModelElement);
			}
		}

		[Fact]
		public void LoadTimeValidationReportsTypesWithTheSameName()
		{
			using (DslTestModel source = new DslTestModel())
			using (DslTestModel target = new DslTestModel())
			{
				source.Do(() =>
				{
					// Without Build this store has no model or diagram, so Model is set here for
					// AddObject, which adds to it.
					source.Model = new PersistentObjectModel(source.Store) { Name = "Twins" };
					source.AddObject("Twin");
					source.AddObject("Twin");
				});
				string file = source.File("Twins.dratenix");
				dratenixSerializationHelper.Instance.SaveModel(new SerializationResult(), source.Model, file, Encoding.UTF8, false);
				SerializationResult result = new SerializationResult();

				// Load gives null when load-time validation finds an error, and the error names
				// the duplicated type by its path.
				Assert.Null(Load(target, file, result));
				Assert.Contains(result, m => m.Kind == SerializationMessageKind.Error && m.Message.Contains("/Twins/Twin"));
			}
		}
	}
}
