/*
 * Opens models in a designer host and works it as a user would, through commands, drops,
 * connections, selections and saves, then checks the model, the diagram, the files written and the
 * error list. Each test has its own DesignerSitting, so its files live in a fresh folder that is
 * removed afterwards. Test models are built from DesignerSitting.ModelFile by replacing parts of
 * its text. Tests that save set the static PackageUtility.Answer to answer the save question, and
 * they reset it to null in finally so that later tests get no scripted answer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Xunit;

namespace dratenix.Tests.DslPackage
{
	public class DesignerTests
	{
		/// <summary>
		/// Names each node shape by its element, a comment by its text and any other element by its
		/// name. The names are sorted so the checks do not depend on shape order.
		/// </summary>
		private static string[] Subjects(Diagram diagram) => diagram.NestedChildShapes.OfType<NodeShape>().Select(s => s.ModelElement is Comment c ? c.Text : ((NamedElement)s.ModelElement).Name).OrderBy(n => n).ToArray();

		[Fact]
		public void OpensAModelWithoutItsDiagramAndThenWithTheDiagramItSaved()
		{
			string savedDiagram;
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(false)))
			{
				// Only the model file exists, so the designer builds a new diagram for it.
				sitting.Open("Staff.dratenix");
				Assert.Equal(new[] { "Company", "Department", "Paid monthly" }, Subjects(sitting.Diagram));
				// The new diagram joins the shapes of each link's role players with the link's connector.
				ContainmentConnector connector = sitting.Diagram.NestedChildShapes.OfType<ContainmentConnector>().Single();
				Assert.Equal(new[] { "Company", "Department" }, new[] { connector.FromShape, connector.ToShape }.Select(s => ((NamedElement)s.ModelElement).Name));
				// Saving writes the new diagram next to the model as Staff.dratenix.diagram, and
				// its text is kept for the second sitting.
				sitting.Host.Save();
				savedDiagram = File.ReadAllText(sitting.Path("Staff.dratenix.diagram"));
			}
			// The second sitting gets the saved diagram with the shape that was at 0.5, 0.5 moved
			// to 9, 9. A shape found at 9, 9 after opening then shows that the diagram file was
			// read and not rebuilt.
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(false), "Staff.dratenix.diagram", savedDiagram.Replace("absoluteBounds=\"0.5, 0.5,", "absoluteBounds=\"9, 9,")))
			{
				sitting.Open("Staff.dratenix");

				Assert.Equal(new[] { "Company", "Department", "Paid monthly" }, Subjects(sitting.Diagram));
				// Location is checked in the same units as the absoluteBounds text that was
				// edited.
				Assert.Contains(sitting.Diagram.NestedChildShapes.OfType<NodeShape>(), s => s.Location.X == 9 && s.Location.Y == 9);
				// The shape past the window is in reach of the scroll bars as soon as the diagram shows.
				DiagramView designer = ((DiagramDocView)sitting.Host.DocView).CurrentDesigner;
				Assert.True(designer.HorizontalScroll.Visible && designer.VerticalScroll.Visible);
				// The diagram file is held in the running document table as the model's subordinate document.
				var documents = (IVsRunningDocumentTable)Package.GetGlobalService(typeof(SVsRunningDocumentTable));
				// FindAndLockDocument with RDT_NoLock looks the diagram file up without taking a
				// lock; S_OK means the file is in the table.
				Assert.Equal(Microsoft.VisualStudio.VSConstants.S_OK, documents.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_NoLock, sitting.Path("Staff.dratenix.diagram"), out _, out uint itemId, out IntPtr docData, out _));
				// docData comes back as an IUnknown pointer, and Marshal turns it into the managed
				// object so its type can be checked.
				Assert.IsType<SubordinateDocData>(Marshal.GetObjectForIUnknown(docData));
				// A real item id shows the file is tied to a project item.
				Assert.NotEqual(Microsoft.VisualStudio.VSConstants.VSITEMID_NIL, itemId);
			}
		}

		[Theory]
		[InlineData("<PersistentObjectModel name=\"Broken\"><persistentObjects>")]
		[InlineData("<SomethingElse />")]
		[InlineData("<PersistentObjectModel dslVersion=\"9.0.0.0\" name=\"Later\" />")]
		public void AModelThatDoesNotLoadIsNotOpenedAndItsErrorsAreListed(string content)
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", content))
			{
				// Open throws, so no designer is left open on the broken model.
				var e = Assert.Throws<InvalidOperationException>(() => sitting.Open("Staff.dratenix"));

				Assert.Equal("The document cannot be opened: it holds errors.", e.Message);
				Assert.NotEmpty(sitting.Host.ErrorList);
				// The first error gives the model's full path as its document.
				sitting.Host.ErrorList[0].Document(out string document);
				Assert.Equal(sitting.Path("Staff.dratenix"), document);
			}
		}

		[Fact]
		public void SavesModelAndDiagramAndAsksFirstWhenTheModelHasErrors()
		{
			// With the orphan in the model validation fails, so saving has to ask the question
			// first.
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(true)))
			{
				sitting.Open("Staff.dratenix");
				string question = null;
				try
				{
					// Answering No records the question and cancels the save. The missing diagram
					// file shows that nothing was written.
					PackageUtility.Answer = message => { question = message; return DialogResult.No; };
					sitting.Host.Save();
					Assert.Equal("The model has errors that will keep the saved file from loading again. Save anyway?", question);
					Assert.False(File.Exists(sitting.Path("Staff.dratenix.diagram")));

					// Answering Yes saves despite the errors, and afterwards both files hold the
					// orphan.
					PackageUtility.Answer = message => DialogResult.Yes;
					sitting.Host.Save();
				}
				finally
				{
					PackageUtility.Answer = null;
				}
				Assert.Contains("Name=\"Orphan\"", File.ReadAllText(sitting.Path("Staff.dratenix")));
				Assert.Contains("persistentObjectShape", File.ReadAllText(sitting.Path("Staff.dratenix.diagram")));
			}
		}

		// Department is associated with itself: its connector loops over the shape's corner.
		private static readonly string DepartmentWithASelfAssociation = DesignerSitting.ModelFile(false).Replace("Name=\"Department\" />", "Name=\"Department\">\n      <AssociationTargets>\n"
			+ "        <Association Id=\"a0000000-0000-0000-0000-000000000006\" name=\"Sequence\" sourceRoleName=\"Next\" targetRoleName=\"Previous\">\n"
			+ "          <PersistentObjectMoniker Name=\"/Staff/Department\" />\n        </Association>\n      </AssociationTargets>\n    </PersistentObject>");

		[Fact]
		public void AModelWithASelfAssociationSavesTheLinkOnceAndOpensAgain()
		{
			string saved;
			using (var sitting = new DesignerSitting("Staff.dratenix", DepartmentWithASelfAssociation))
			{
				sitting.Open("Staff.dratenix");
				string question = null;
				try
				{
					// The answer is No so that any question would stop the save. A question that
					// stays null shows none was asked.
					PackageUtility.Answer = message => { question = message; return DialogResult.No; };
					sitting.Host.Save();
				}
				finally
				{
					PackageUtility.Answer = null;
				}
				// The link's two ends are not two relation ends of the same name.
				Assert.Null(question);
				Assert.Empty(sitting.Errors);
				saved = File.ReadAllText(sitting.Path("Staff.dratenix"));
			}
			// The link's id appears once in the saved text, so the self-association is written a
			// single time.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(saved, "a0000000-0000-0000-0000-000000000006"));
			// Reopening the saved text checks that the single written link loads back.
			using (var sitting = new DesignerSitting("Staff.dratenix", saved))
			{
				sitting.Open("Staff.dratenix");

				PersistentObject department = sitting.Model.PersistentObjects.Single();
				// GetLinksToTargets finds the association from Department's side, and its target
				// is Department again, with the role name from the file.
				Association association = PersistentRelation.GetLinksToTargets(department).OfType<Association>().Single();
				Assert.Same(department, association.Target);
				Assert.Equal("Previous", association.TargetRoleName);
				// One connector draws the loop on the reloaded diagram.
				Assert.Single(sitting.Diagram.NestedChildShapes.OfType<AssociationConnector>());
			}
		}

		[Fact]
		public void ValidateAndValidateAllPutTheModelsErrorsInTheErrorList()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(true)))
			{
				sitting.Open("Staff.dratenix");
				// Opening does not validate, so the list starts empty.
				Assert.Empty(sitting.Errors);

				Assert.True(sitting.Host.Exec(DesignerSitting.ModelingCommands, DesignerSitting.ValidateModel));
				// The error list holds only the orphan message, so the run reported nothing else.
				Assert.Equal(new[] { "The class 'Orphan' is not reachable via containment relationships via the PersistentRootObject." }, sitting.Errors);

				// Validate takes the selection (the diagram, hence its model and all it embeds); each run replaces the last one's messages.
				Assert.True(sitting.Host.Exec(DesignerSitting.ModelingCommands, DesignerSitting.Validate));
				// The same single message after the second run shows that the first run's message
				// was replaced, not added to.
				Assert.Equal(new[] { "The class 'Orphan' is not reachable via containment relationships via the PersistentRootObject." }, sitting.Errors);
			}
		}

		[Fact]
		public void LayoutDiagramMovesTheShapesOnlyWhileADiagramIsOpen()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(true)))
			{
				// With no document open, the layout command is refused.
				Assert.False(sitting.Host.Exec(DesignerSitting.CommandSet, DesignerSitting.LayoutDiagram));
				sitting.Open("Staff.dratenix");
				RectangleD[] before = sitting.Diagram.NestedChildShapes.OfType<NodeShape>().Select(s => s.AbsoluteBounds).ToArray();

				Assert.True(sitting.Host.Exec(DesignerSitting.CommandSet, DesignerSitting.LayoutDiagram));

				RectangleD[] after = sitting.Diagram.NestedChildShapes.OfType<NodeShape>().Select(s => s.AbsoluteBounds).ToArray();
				// NotEqual compares the arrays element by element, so at least one shape moved.
				Assert.NotEqual(before, after);
				// Each shape in after intersects only itself, so no two shapes overlap once the
				// layout is done.
				Assert.All(after, a => Assert.Single(after, b => b.IntersectsWith(a)));
			}
		}

		[Fact]
		public void ExportImageWritesTheDiagramWithTheEvaluationWatermark()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DepartmentWithASelfAssociation))
			{
				sitting.Open("Staff.dratenix");
				// offered records the file name the dialog suggests, and file is the name typed
				// over it.
				string offered = null, file = sitting.Path("Exported.bmp");
				// The person at the Save dialog: types the file name over the one offered and presses Save.
				var person = new Timer { Interval = 50 };
				person.Tick += (sender, e) =>
				{
					// Each tick looks for a modal form and, inside it, a combo box whose text ends
					// in .bmp. Until both exist the tick does nothing and waits for the next one.
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
					ComboBox name = dialog == null ? null : Controls(dialog).OfType<ComboBox>().FirstOrDefault(c => c.Text.EndsWith(".bmp"));
					if (name != null)
					{
						// The timer is stopped before the click so it cannot act on any later
						// dialog.
						person.Stop();
						offered = name.Text;
						name.Text = file;
						dialog.AcceptButton.PerformClick();
					}
				};
				person.Start();

				// Exec returns only after the dialog closes, and the timer's ticks fill the dialog
				// in and close it.
				Assert.True(sitting.Host.Exec(DesignerSitting.CommandSet, DesignerSitting.ExportImage));

				person.Dispose();
				// The suggested name is the model's name with a .bmp extension.
				Assert.Equal("Staff.bmp", offered);
				using (var exported = new Bitmap(file))
				using (Bitmap plain = sitting.Diagram.CreateBitmap(sitting.Diagram.NestedChildShapes, Diagram.CreateBitmapPreference.FavorSmallSizeOverClarity))
				{
					// Equal sizes show that the watermark is drawn over the diagram's image rather
					// than added beside it.
					Assert.Equal(plain.Size, exported.Size);
					Assert.False(HasWatermarkColor(plain));
					Assert.True(HasWatermarkColor(exported));
					// The bitmap holds the connector's loop over its shape and its labels: nothing drawn reaches its top edge.
					Assert.All(Enumerable.Range(0, exported.Width), x => Assert.Equal(Color.White.ToArgb(), exported.GetPixel(x, 0).ToArgb()));
				}
			}
		}

		// "Evaluation" in light steel blue at alpha 200 over the white background.
		private static bool HasWatermarkColor(Bitmap bitmap)
		{
			// The scan goes column by column and returns at the first match, so a bitmap without
			// the colour costs a look at every pixel.
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					Color c = bitmap.GetPixel(x, y);
					// A pixel counts when each channel is within 2 of the blended colour.
					if (Math.Abs(c.R - 193) <= 2 && Math.Abs(c.G - 209) <= 2 && Math.Abs(c.B - 229) <= 2)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Flattens the control tree depth first, giving each child followed by all of its
		/// descendants.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

		[Fact]
		public void DroppedToolboxItemsBecomeElementsWhereTheDiagramTakesThem()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(false)))
			{
				sitting.Open("Staff.dratenix");

				// A drop with no element name goes onto the diagram, and one with a name goes onto
				// that element's shape.
				sitting.Host.Drop("dratenix.DslPackage.PersistentObjectToolToolboxItem");
				// The diagram refuses this property drop, which the host logs and which leaves the
				// model unchanged.
				sitting.Host.Drop("dratenix.DslPackage.PropertyToolboxItem");
				sitting.Host.Drop("dratenix.DslPackage.PropertyToolboxItem", "Department");

				// The dropped object gets the generated name PersistentObject1 and comes after
				// Department.
				Assert.Equal(new[] { "Department", "PersistentObject1" }, sitting.Model.PersistentObjects.Select(o => o.Name));
				Assert.Contains("PersistentObject1", Subjects(sitting.Diagram));
				// A property belongs in a persistent object: the diagram's merge does not take it, the object's shape does.
				Assert.Contains("--drop dratenix.DslPackage.PropertyToolboxItem: no diagram takes it", sitting.Host.Log);
				// Only the drop on Department's shape added a property.
				Assert.Equal(new[] { "Property1" }, sitting.Model.PersistentObjects[0].Properties.Select(p => p.Name));
			}
		}

		// Department has two properties and a method, is contained by Company, noted by the comment and generalizes Orphan.
		private static readonly string DepartmentWithMembersAndRelations = DesignerSitting.ModelFile(true)
			.Replace("Text=\"Paid monthly\" />", "Text=\"Paid monthly\"><Subjects><PersistentObjectMoniker Name=\"/Staff/Department\" /></Subjects></Comment>")
			.Replace("Name=\"Department\" />", "Name=\"Department\"><Properties><Property Id=\"a0000000-0000-0000-0000-000000000006\" Name=\"Name\" />"
				+ "<Property Id=\"a0000000-0000-0000-0000-000000000007\" Name=\"Salary\" type=\"Decimal\" /></Properties><Methods><method Name=\"Promote\" /></Methods>"
				+ "<Subclasses><PersistentObjectMoniker Name=\"/Staff/Orphan\" /></Subclasses></PersistentObject>");

		[Fact]
		public void CopyPasteAndDeleteTakeWhatTheClosuresTakeFromTheSelectedShapes()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DepartmentWithMembersAndRelations))
			{
				sitting.Open("Staff.dratenix");
				// Objects keep the order of the file, Department first and then Orphan.
				PersistentObject department = sitting.Model.PersistentObjects[0], orphan = sitting.Model.PersistentObjects[1];
				// The members are captured before the delete so their IsDeleted flags can be
				// checked afterwards.
				ModelElement[] members = department.Properties.Concat<ModelElement>(department.Methods).ToArray();
				// The three connectors are the containment from Company, the comment link and the
				// generalization to Orphan.
				Assert.Equal(3, sitting.Diagram.NestedChildShapes.OfType<LinkShape>().Count());

				// Copy takes the object with its properties and methods, not its relations; pasted into the diagram, they are a new object.
				sitting.Host.Select("Department");
				Assert.True(sitting.Host.Exec(DesignerSitting.StandardCommands, DesignerSitting.Copy));
				// An empty selection leaves the diagram as the paste target.
				sitting.Host.Select();
				Assert.True(sitting.Host.Exec(DesignerSitting.StandardCommands, DesignerSitting.Paste));

				PersistentObject copy = sitting.Model.PersistentObjects.Last();
				// The pasted object gets a generated name instead of a second "Department".
				Assert.Equal(new[] { "Department", "Orphan", "PersistentObject1" }, sitting.Model.PersistentObjects.Select(o => o.Name));
				// NameAndType shows the type after the name, so "Name", saved without a type,
				// reads as String.
				Assert.Equal(new[] { "Name : String", "Salary : Decimal" }, copy.Properties.Select(p => p.NameAndType));
				Assert.Equal(new[] { "Promote" }, copy.Methods.Select(m => m.Name));
				// The copy has no container, subclass or comment, so no relation went with it.
				Assert.Empty(copy.ContainedSources.Concat<ModelElement>(copy.Subclasses).Concat(copy.MyComments));
				Assert.Contains("PersistentObject1", Subjects(sitting.Diagram));

				// Delete takes the members and the relations along, with their shapes and connectors; the others stay.
				ShapeElement shape = PresentationViewsSubject.GetPresentation(department).OfType<ShapeElement>().Single();
				sitting.Host.Select("Department");
				Assert.True(sitting.Host.Exec(DesignerSitting.StandardCommands, DesignerSitting.Delete));

				Assert.True(department.IsDeleted && shape.IsDeleted && members.All(m => m.IsDeleted));
				Assert.Empty(sitting.Diagram.NestedChildShapes.OfType<LinkShape>());
				Assert.Empty(sitting.Model.Comments.Single().Subjects);
				Assert.Null(orphan.Superclass);
				Assert.Empty(sitting.Model.PersistentRootObject.ContainedTargets);
				Assert.Equal(new[] { "Company", "Orphan", "Paid monthly", "PersistentObject1" }, Subjects(sitting.Diagram));
				// A second Delete is refused.
				Assert.False(sitting.Host.Exec(DesignerSitting.StandardCommands, DesignerSitting.Delete));
			}
		}

		[Fact]
		public void CutRootObjectPastesBackOnceAndASecondRootObjectIsRefused()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(false)))
			{
				sitting.Open("Staff.dratenix");

				sitting.Host.Select("Company");
				// Cut removes the root object from the model.
				Assert.True(sitting.Host.Exec(DesignerSitting.StandardCommands, DesignerSitting.Cut));
				Assert.Null(sitting.Model.PersistentRootObject);
				Assert.True(sitting.Host.Exec(DesignerSitting.StandardCommands, DesignerSitting.Paste));
				// Pasting puts back the same root object by name.
				Assert.Equal("Company", sitting.Model.PersistentRootObject.Name);

				// A second paste would add a second root object, so the command is disabled, and
				// the host logs it with the Paste id 0x1A.
				Assert.False(sitting.Host.Exec(DesignerSitting.StandardCommands, DesignerSitting.Paste));
				Assert.Contains("Command {5efc7975-14bc-11cf-9b2b-00aa00573819}:0x1A is disabled", sitting.Host.Log);
				// The diagram shows the same shapes as before the cut, with no duplicate.
				Assert.Equal(new[] { "Company", "Department", "Paid monthly" }, Subjects(sitting.Diagram));
			}
		}

		[Fact]
		public void ConnectDrawsTheToolsConnectionBetweenTheNamedElementsShapes()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(true)))
			{
				sitting.Open("Staff.dratenix");

				// Connect takes the tool's id, then the source's and the target's names, and draws
				// from the source's shape to the target's.
				sitting.Host.Connect("dratenix.DslPackage.ContainmentToolboxItem", "Company", "Orphan");
				sitting.Host.Connect("dratenix.DslPackage.CommentLinkToolboxItem", "Paid monthly", "Department");
				// The reverse direction starts at an object, which the comment link tool does not
				// take.
				sitting.Host.Connect("dratenix.DslPackage.CommentLinkToolboxItem", "Department", "Paid monthly");
				// Nobody is not in the model, so there is no shape to start from.
				sitting.Host.Connect("dratenix.DslPackage.GeneralizationToolboxItem", "Nobody", "Department");

				// Department comes from the file and Orphan from the new containment.
				Assert.Equal(new[] { "Department", "Orphan" }, sitting.Model.PersistentRootObject.ContainedTargets.Select(o => o.Name));
				Assert.Equal(new[] { "Department" }, sitting.Model.Comments.Single().Subjects.Select(o => o.Name));
				// The two containment connectors are the one from the file and the new one.
				Assert.Equal(2, sitting.Diagram.NestedChildShapes.OfType<ContainmentConnector>().Count());
				Assert.Single(sitting.Diagram.NestedChildShapes.OfType<CommentConnector>());
				// A comment link starts at the comment; an element that is not there has no shape to start at.
				Assert.Contains("--connect dratenix.DslPackage.CommentLinkToolboxItem: no diagram takes it", sitting.Host.Log);
				Assert.Contains("--connect: the diagram shows no element named Nobody", sitting.Host.Log);
			}
		}

		[Fact]
		public void ViewModelExplorerShowsTheModelsTree()
		{
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(true)))
			{
				sitting.Open("Staff.dratenix");

				Assert.True(sitting.Host.Exec(DesignerSitting.CommandSet, DesignerSitting.ViewModelExplorer));

				ModelingPackage package = sitting.Host.Packages.OfType<ModelingPackage>().Single();
				// The explorer window's type is looked up by name in the package's assembly. false
				// asks for the window the command already opened, not a new one.
				var explorer = (ModelExplorerToolWindow)package.GetToolWindow(package.GetType().Assembly.GetType("dratenix.DslPackage.dratenixExplorerToolWindow"), false);
				TreeNode root = explorer.TreeContainer.ObjectModelBrowser.Nodes.Cast<TreeNode>().Single();
				Assert.Equal("Staff (PersistentObjectModel)", root.Text);
				// The model's children are listed as comments, then persistent objects, then the
				// root object.
				Assert.Equal(new[] { "Comment", "Department (PersistentObject)", "Orphan (PersistentObject)", "Company (PersistentRootObject)" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.True(explorer.TreeContainer.FindForm().Visible);
			}
		}

		[Fact]
		public void ATemplateReadsTheModelThroughTheDirectiveProcessorThePackageRegisters()
		{
			// The template asks the directive processor to read Staff.dratenix and expose it as
			// this.Staff, writing one class line per persistent object.
			using (var sitting = new DesignerSitting("Staff.dratenix", DesignerSitting.ModelFile(true), "Classes.tt", "<#@ template language=\"C#\" #>\n<#@ output extension=\".txt\" #>\n"
				+ "<#@ TangiblePersistentObjectDiagram processor=\"TangiblePersistentObjectDiagramDirectiveProcessor\" requires=\"fileName='Staff.dratenix'\" provides=\"PersistentObjectModel=Staff\" #>\n"
				+ "<# foreach (var type in this.Staff.PersistentObjects) { #>class <#= type.Name #> {}\n<# } #>"))
			{
				// Transform writes its output next to the template, with the extension the output
				// directive names.
				Assert.True(sitting.Host.Transform(sitting.Path("Classes.tt")));

				// The output lists Department and Orphan in model order.
				Assert.Equal("class Department {}\nclass Orphan {}\n", File.ReadAllText(sitting.Path("Classes.txt")));
			}
		}
	}
}
