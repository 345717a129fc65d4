using System;
using System.IO;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Xunit;

namespace dratenix.Tests.Dsl
{
	// The DSL's generated code keeps lazy static tables (as in Visual Studio, where it runs on one thread): its tests run one at a time.
	[CollectionDefinition(DslTestModel.Collection)]
	public sealed class DslTestCollection
	{
	}

	// A store as the designer makes it (the dratenix domain model with the core and diagram models it depends on,
	// the diagram rules on) and a sample model built through the DSL's own connection builders.
	internal sealed class DslTestModel : IDisposable
	{
		/// <summary>
		/// The collection definition and every [Collection] attribute share this name. Tests under
		/// a different name would run in parallel with these.
		/// </summary>
		public const string Collection = "dratenix DSL";
		public readonly Store Store = new Store(null, typeof(dratenixDomainModel));
		/// <summary>
		/// A unique folder per instance keeps saved files apart; Dispose deletes it.
		/// </summary>
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "dratenix-tests-" + Guid.NewGuid().ToString("N"));
		public PersistentObjectModel Model;
		public PersistentRootObject Company;
		public PersistentObject Department, Employee, Manager;
		public Comment Note;

		public DslTestModel()
		{
			Directory.CreateDirectory(Folder);
			// The rules are on before Build adds anything, so elements added later get shapes once
			// a diagram is associated.
			dratenixDomainModel.EnableDiagramRules(Store);
		}

		public string File(string name) => Path.Combine(Folder, name);

		/// <summary>
		/// Every store change needs a transaction. An exception in action skips Commit, and the
		/// transaction is disposed uncommitted.
		/// </summary>
		public void Do(Action action)
		{
			using (Transaction t = Store.TransactionManager.BeginTransaction("test"))
			{
				action();
				t.Commit();
			}
		}

		// Company (root) contains Departments, a Department contains Employees, Manager is an Employee,
		// an Employee associates with a Department, a comment notes the Employee.
		public DslTestModel Build(bool withDiagram)
		{
			Do(() =>
			{
				Model = new PersistentObjectModel(Store) { Name = "Staff" };
				if (withDiagram)
				{
					// Without this association the elements get no presentation, and ShapeOf
					// throws on them.
					new dratenixDiagram(Store).Associate(Model);
				}
				Company = new PersistentRootObject(Store) { Name = "Company" };
				Model.PersistentRootObject = Company;
				Department = AddObject("Department");
				Employee = AddObject("Employee");
				Manager = AddObject("Manager");
				Employee.Properties.Add(new Property(Store) { Name = "Name", ObjectName = true });
				Employee.Properties.Add(new Property(Store) { Name = "Salary", Type = SupportedType.Decimal });
				Employee.Methods.Add(new Method(Store) { Name = "Promote" });
				Note = new Comment(Store) { Text = "Paid monthly" };
				Model.Comments.Add(Note);
			});
			Do(() =>
			{
				ConnectContainment.Connect(Company, Department);
				ConnectContainment.Connect(Department, Employee);
				ConnectGeneralization.Connect(Employee, Manager);
				ConnectAssociation.Connect(Employee, Department);
				ConnectCommentsReferenceTypes.Connect(Note, Employee);
			});
			return this;
		}

		public PersistentObject AddObject(string name)
		{
			PersistentObject persistentObject = new PersistentObject(Store) { Name = name };
			Model.PersistentObjects.Add(persistentObject);
			return persistentObject;
		}

		public void Dispose()
		{
			Store.Dispose();
			// Recursive delete also removes the model and diagram files the tests saved.
			Directory.Delete(Folder, true);
		}
	}
}
