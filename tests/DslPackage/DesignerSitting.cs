/*
 * Sets up a temporary C# project for one designer test and drives the host through it. The
 * constructor writes each name and text pair to the folder, lists the files as None items in
 * Demo.csproj, and only then starts the host on that project. Open opens one file and hands back
 * its doc data. Model, Diagram and Errors read the host's current document, view and error list,
 * so they mean something only after Open. Dispose shuts the host down and then deletes the folder
 * with everything in it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using dratenix.Dsl;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using VisualStudio;

namespace dratenix.Tests.DslPackage
{
	// One sitting of the Visual Studio stand-in with the designer, over a C# project in a temporary folder that holds the
	// given files (a .diagram file depends on its model, as the designer nests it).
	sealed class DesignerSitting : IDisposable
	{
		/// <summary>
		/// Command groups that the tests run commands in. ViewModelExplorer, ExportImage and
		/// LayoutDiagram are used with CommandSet, and Validate and ValidateModel with
		/// ModelingCommands, which is how ViewModelExplorer and Validate can share the value 1.
		/// </summary>
		public static readonly Guid CommandSet = new Guid("c747ff4d-d857-4d9f-bf65-1436bb161e2f"), ModelingCommands = new Guid("166f9488-c855-4a3e-b517-299ae3d3bd35");
		public const uint ViewModelExplorer = 0x1, ExportImage = 0x200, LayoutDiagram = 0x300, Validate = 0x1, ValidateModel = 0x2;
		// Visual Studio's standard commands (VSStd97).
		public static readonly Guid StandardCommands = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
		/// <summary>
		/// Ids in the StandardCommands group. Paste is 26, which the host's log writes as 0x1A.
		/// </summary>
		public const uint Copy = 15, Cut = 16, Delete = 17, Paste = 26;

		// Company (the root object) contains Department; Orphan is contained by no one, which validation reports as an error.
		public static string ModelFile(bool withOrphan) => "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
			+ "<PersistentObjectModel dslVersion=\"1.0.0.0\" Name=\"Staff\" xmlns=\"http://www.brasatix.com/dsltools/PersistentObjects\">\n"
			+ "  <Comments>\n    <Comment Id=\"a0000000-0000-0000-0000-000000000001\" Text=\"Paid monthly\" />\n  </Comments>\n"
			+ "  <persistentObjects>\n    <PersistentObject Id=\"a0000000-0000-0000-0000-000000000002\" Name=\"Department\" />\n"
			+ (withOrphan ? "    <PersistentObject Id=\"a0000000-0000-0000-0000-000000000003\" Name=\"Orphan\" />\n" : "")
			+ "  </persistentObjects>\n  <persistentRootObject>\n    <persistentRootObject Id=\"a0000000-0000-0000-0000-000000000004\" Name=\"Company\">\n"
			+ "      <ContainedTargets>\n        <Containment Id=\"a0000000-0000-0000-0000-000000000005\">\n          <PersistentObjectMoniker Name=\"/Staff/Department\" />\n"
			+ "        </Containment>\n      </ContainedTargets>\n    </persistentRootObject>\n  </persistentRootObject>\n</PersistentObjectModel>\n";

		/// <summary>
		/// A new Guid in the folder name gives each sitting a folder of its own.
		/// </summary>
		public readonly string Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "designer-" + Guid.NewGuid().ToString("N"));
		public readonly Host Host = new Host();

		/// <summary>
		/// The arguments alternate between a file name and its text, for example ("Staff.dratenix",
		/// model, "Staff.dratenix.diagram", diagram), so the count must be even.
		/// </summary>
		public DesignerSitting(params string[] nameAndText)
		{
			Directory.CreateDirectory(Folder);
			var items = new StringBuilder();
			for (int i = 0; i < nameAndText.Length; i += 2)
			{
				File.WriteAllText(Path(nameAndText[i]), nameAndText[i + 1]);
				// For "Staff.dratenix.diagram" the owner is "Staff.dratenix", so the diagram is
				// nested under its model. Any other file gets no DependentUpon element.
				string owner = nameAndText[i].EndsWith(".diagram") ? "<DependentUpon>" + System.IO.Path.GetFileNameWithoutExtension(nameAndText[i]) + "</DependentUpon>" : "";
				items.AppendFormat("    <None Include=\"{0}\">{1}</None>\n", nameAndText[i], owner);
			}
			File.WriteAllText(Path("Demo.csproj"), "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\n  <ItemGroup>\n" + items + "  </ItemGroup>\n</Project>\n");
			// The project file is written before the host starts, because the host starts on it.
			Host.Start(Path("Demo.csproj"));
		}

		public string Path(string name) => System.IO.Path.Combine(Folder, name);

		public ModelingDocData Open(string name)
		{
			Host.Open(Path(name));
			// The cast expects the opened file to give modeling doc data.
			return (ModelingDocData)Host.DocData;
		}

		public PersistentObjectModel Model => (PersistentObjectModel)((ModelingDocData)Host.DocData).RootElement;

		public Diagram Diagram => ((DiagramDocView)Host.DocView).CurrentDiagram;

		/// <summary>
		/// get_Text returns the text through an out parameter, so a block lambda reads it for each
		/// item.
		/// </summary>
		public string[] Errors => Host.ErrorList.Select(item => { item.get_Text(out string text); return text; }).ToArray();

		public void Dispose()
		{
			// The host is disposed first, and after that the folder is deleted recursively.
			Host.Dispose();
			Directory.Delete(Folder, true);
		}
	}
}
