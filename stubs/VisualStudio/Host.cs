// Plain stand-in for Visual Studio: loads the parts' packages, sites them and does what a user does in one sitting.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextTemplating;
using Microsoft.VisualStudio.TextTemplating.VSHost;
using Mono.TextTemplating;

namespace VisualStudio
{
	// The host: one instance is one sitting. Run takes the command line's verbs; each verb is a public method as well, and
	// what the panes and the error list show is kept (Log, OutputPane, ErrorList) beside being printed.
	public sealed partial class Host : IDisposable
	{
		static readonly string[] parts = { "T4Editor", "dratenix.Dsl.10", "dratenix.DslPackage" };
		static readonly Guid buildPane = new Guid("1BD8A850-02D1-11d1-BEE7-00A0C913D1F8");
		readonly TextWriter writer;
		readonly StringBuilder log = new StringBuilder();
		readonly List<(Type Type, IVsPackage Instance)> packages = new List<(Type, IVsPackage)>();
		readonly OutputWindowModel outputWindow;
		readonly ErrorListModel errorList;
		Dte dte;
		Form mainWindow;

		public Host(TextWriter output = null)
		{
			writer = output;
			outputWindow = new OutputWindowModel(this);
			errorList = new ErrorListModel(this);
			Documents = new RunningDocumentTableModel();
			Guid build = buildPane;
			outputWindow.CreatePane(ref build, "Build", 1, 0);
			Site.Add(ComProxy.Create<IVsShell>(new ShellModel()), typeof(SVsShell), typeof(IVsShell));
			Site.Add(ComProxy.Create<IVsRegisterEditors>(new RegisterEditorsModel(this)), typeof(SVsRegisterEditors), typeof(IVsRegisterEditors));
			Site.Add(ComProxy.Create<IVsOutputWindow>(outputWindow), typeof(SVsOutputWindow), typeof(IVsOutputWindow));
			Site.Add(ComProxy.Create<IVsTaskList>(errorList), typeof(SVsErrorList), typeof(IVsTaskList));
			Site.Add(ComProxy.Create<IVsUIShell>(new UIShellModel(this)), typeof(SVsUIShell), typeof(IVsUIShell));
			Site.Add(ComProxy.Create<IVsUIShellOpenDocument>(new OpenDocumentModel(this)), typeof(SVsUIShellOpenDocument), typeof(IVsUIShellOpenDocument));
			Site.Add(ComProxy.Create<IVsRunningDocumentTable>(Documents), typeof(SVsRunningDocumentTable), typeof(IVsRunningDocumentTable));
			Site.Add(ComProxy.Create<IVsMonitorSelection>(new MonitorSelectionModel(this)), typeof(SVsShellMonitorSelection), typeof(IVsMonitorSelection));
			Site.Add(ComProxy.Create<IVsSolution>(new SolutionServiceModel(this)), typeof(SVsSolution), typeof(IVsSolution));
		}

		internal ServiceSite Site { get; } = new ServiceSite();
		internal ProjectFile Project { get; private set; }
		internal Dictionary<Guid, IVsEditorFactory> EditorFactories { get; } = new Dictionary<Guid, IVsEditorFactory>();
		internal List<WindowFrame> Frames { get; } = new List<WindowFrame>();
		internal RunningDocumentTableModel Documents { get; }
		internal WindowFrame ActiveFrame { get; set; }

		public bool ExitRequested { get; private set; }
		public string Log => log.ToString();
		public IEnumerable<object> Packages => packages.Select(p => p.Instance);
		public IReadOnlyList<IVsTaskItem> ErrorList => errorList.Items;
		public DTE DTE { get; private set; }
		public object DocData => ActiveFrame?.DocData;
		public object DocView => ActiveFrame?.DocView;
		public Form MainWindow => ActiveFrame?.Form ?? (mainWindow = mainWindow ?? new Form { Text = "Visual Studio (stand-in)" });

		public string OutputPane(string name) => outputWindow.Pane(name)?.Text.ToString();

		internal void Print(string line)
		{
			Write(line + Environment.NewLine);
		}

		internal void Write(string text)
		{
			lock (log)
			{
				log.Append(text);
				writer?.Write(text);
			}
		}

		// Runs the command line: the project and the packages, the file, then the verbs in their order.
		public int Run(params string[] args)
		{
			string project = null, file = null;
			var verbs = new List<Action>();
			// An element name runs up to the next option or the file.
			bool IsName(int at) => at < args.Length && !args[at].StartsWith("--") && !File.Exists(args[at]);
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					string arg = args[i];
					switch (arg)
					{
						case "--project": project = args[++i]; break;
						case "--set":
							string set = args[++i];
							int colon = set.IndexOf(':'), equals = set.IndexOf('=', colon + 1);
							if (colon < 0 || equals < 0)
							{
								throw new ArgumentException("--set wants <item>:<property>=<value>, not " + set);
							}
							verbs.Add(() => Set(set.Substring(0, colon), set.Substring(colon + 1, equals - colon - 1), set.Substring(equals + 1)));
							break;
						case "--build": verbs.Add(Build); break;
						case "--select": var names = new List<string>(); while (IsName(i + 1)) { names.Add(args[++i]); } verbs.Add(() => Select(names.ToArray())); break;
						case "--drop": string item = args[++i], onto = IsName(i + 1) ? args[++i] : null; verbs.Add(() => Drop(item, onto)); break;
						case "--connect": string tool = args[++i], source = args[++i], target = args[++i]; verbs.Add(() => Connect(tool, source, target)); break;
						case "--exec":
							string[] command = args[++i].Split(':');
							Guid group = new Guid(command[0]);
							uint id = command[1].StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToUInt32(command[1].Substring(2), 16) : uint.Parse(command[1]);
							verbs.Add(() => Exec(group, id));
							break;
						case "--navigate": int number = int.Parse(args[++i]); verbs.Add(() => Navigate(number)); break;
						case "--save": verbs.Add(Save); break;
						case "--transform": string template = args[++i]; verbs.Add(() => Transform(template)); break;
						case "--exit": ExitRequested = true; break;
						default:
							if (arg.StartsWith("--") || file != null)
							{
								throw new ArgumentException("unknown argument " + arg);
							}
							file = arg;
							break;
					}
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
			{
				Print("Usage: VisualStudio.exe [--project <file.csproj>] [--set <item>:<property>=<value>]... [--build] [--select <element>...]... [--drop <toolboxItemId> [<element>]]... [--connect <toolboxItemId> <source> <target>]... [--exec <guid>:<id>]... [--navigate <n>] [--save] [--transform <template.tt>] [--exit] [<file>]");
				Print(e.Message);
				return 2;
			}
			Start(project);
			int result = 0;
			foreach (Action verb in (file == null ? new Action[0] : new Action[] { () => Open(file) }).Concat(verbs))
			{
				if (!Try(() => { verb(); return true; }))
				{
					result = 1;
				}
			}
			return result;
		}

		// Runs a verb, or what a key or the window does: a failure is printed, and the answer is false.
		internal bool Try(Func<bool> command)
		{
			try
			{
				return command();
			}
			catch (Exception e)
			{
				Print("Error: " + e.Message);
				return false;
			}
		}

		// Opens the solution (the one project, if any), loads the parts that are built and sites their packages.
		public void Start(string projectFile = null)
		{
			if (projectFile != null)
			{
				Project = new ProjectFile(projectFile);
				Print("Solution: " + Project.FullName);
			}
			dte = new Dte(this);
			DTE = ComProxy.Create<DTE>(dte, typeof(_DTE), typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider), typeof(System.IServiceProvider));
			Site.Add(DTE, typeof(DTE), typeof(_DTE));
			Site.Add(dte.ObjectExtenders, typeof(ObjectExtenders));
			// Every package found is created and sited here at start; Visual Studio loads a
			// package only on demand or by its autoload rules.
			foreach (string part in parts)
			{
				string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, part + ".dll");
				if (!File.Exists(path))
				{
					Print(part + ": not built, skipped");
					continue;
				}
				Assembly assembly = Assembly.Load(AssemblyName.GetAssemblyName(path));
				Print(part + ": loaded");
				foreach (Type type in assembly.GetTypes().Where(t => typeof(Package).IsAssignableFrom(t) && !t.IsAbstract))
				{
					StartPackage(type);
				}
			}
		}

		// Reads the package's registration, as Visual Studio reads its pkgdef, then creates and sites it.
		void StartPackage(Type type)
		{
			Print("Package " + type.FullName + " " + type.GUID.ToString("B"));
			foreach (var editor in type.GetCustomAttributes<ProvideEditorExtensionAttribute>(true).GroupBy(a => a.FactoryType))
			{
				Print("  editor " + editor.Key.FullName + " " + editor.Key.GUID.ToString("B") + ": " + string.Join(" ", editor.Select(a => a.Extension)));
			}
			foreach (ProvideToolWindowAttribute toolWindow in type.GetCustomAttributes<ProvideToolWindowAttribute>(true))
			{
				Print("  tool window " + toolWindow.ToolType.FullName);
			}
			foreach (ProvideStaticToolboxItemAttribute toolboxItem in type.GetCustomAttributes<ProvideStaticToolboxItemAttribute>(true))
			{
				Print("  toolbox item " + toolboxItem.Id);
			}
			foreach (ProvideDirectiveProcessorAttribute processor in type.GetCustomAttributes<ProvideDirectiveProcessorAttribute>(true))
			{
				Print("  directive processor " + processor.ProcessorName + ": " + processor.ProcessorType.FullName);
			}
			foreach (ProvideMenuResourceAttribute menu in type.GetCustomAttributes<ProvideMenuResourceAttribute>(true))
			{
				PrintCommandTable(new System.Resources.ResourceManager("VSPackage", type.Assembly).GetString(menu.ResourceID));
			}
			try
			{
				var package = (IVsPackage)Activator.CreateInstance(type, true);
				packages.Add((type, package));
				ErrorHandler.ThrowOnFailure(package.SetSite(Site));
				Print("  sited");
			}
			catch (Exception e)
			{
				Print("  failed to start: " + (e is TargetInvocationException ? e.InnerException : e));
			}
		}

		// The package's command table (its .vsct source stands in for the compiled one): the commands its menus show, which
		// --exec runs.
		void PrintCommandTable(string table)
		{
			XElement root = XElement.Parse(table);
			XNamespace vsct = root.Name.Namespace;
			var symbols = root.Descendants(vsct + "GuidSymbol").ToDictionary(g => (string)g.Attribute("name"));
			var commands = root.Descendants().Where(e => e.Name == vsct + "Button" || e.Name == vsct + "CommandPlacement").Select(command =>
			{
				XElement group = symbols[(string)command.Attribute("guid")];
				XElement id = group.Elements(vsct + "IDSymbol").First(i => (string)i.Attribute("name") == (string)command.Attribute("id"));
				return "  menu command " + (string)group.Attribute("value") + ":" + (string)id.Attribute("value") + " " + ((string)command.Descendants(vsct + "ButtonText").FirstOrDefault() ?? (string)id.Attribute("name"));
			});
			foreach (string command in commands.Distinct())
			{
				Print(command);
			}
		}

		// Opens the file in the editor registered for its extension, as Visual Studio opens a file; an open file is shown again.
		public IVsWindowFrame Open(string file)
		{
			file = Path.GetFullPath(file);
			WindowFrame open = Frames.FirstOrDefault(f => f.DocData != null && string.Equals(f.Moniker, file, StringComparison.OrdinalIgnoreCase));
			if (open != null)
			{
				open.Show();
				return open.Com;
			}
			ProvideEditorExtensionAttribute registration = packages.SelectMany(p => p.Type.GetCustomAttributes<ProvideEditorExtensionAttribute>(true))
				.Where(a => string.Equals(a.Extension, Path.GetExtension(file), StringComparison.OrdinalIgnoreCase)).OrderByDescending(a => a.Priority).FirstOrDefault();
			if (registration == null || !EditorFactories.TryGetValue(registration.FactoryType.GUID, out IVsEditorFactory factory))
			{
				Print("No editor is registered for " + file);
				return null;
			}
			Guid logicalView = VSConstants.LOGVIEWID_Primary;
			ErrorHandler.ThrowOnFailure(factory.MapLogicalView(ref logicalView, out string physicalView));
			ProjectNode node = Project?.Find(file);
			ErrorHandler.ThrowOnFailure(factory.CreateEditorInstance(VSConstants.CEF_OPENFILE | VSConstants.CEF_SILENT, file, physicalView, node == null ? null : Project.Hierarchy, node?.Id ?? VSConstants.VSITEMID_NIL, IntPtr.Zero,
				out IntPtr docViewUnknown, out IntPtr docDataUnknown, out string caption, out Guid commandUI, out int flags));
			object docView = FromUnknown(docViewUnknown), docData = FromUnknown(docDataUnknown);
			Documents.Register(file, node == null ? null : Project.Hierarchy, node?.Id ?? VSConstants.VSITEMID_NIL, docData);
			if (docData is IVsPersistDocData persistDocData)
			{
				ErrorHandler.ThrowOnFailure(persistDocData.LoadDocData(file));
			}
			else
			{
				ErrorHandler.ThrowOnFailure(((IPersistFileFormat)docData).Load(file, 0, 0));
			}
			ErrorHandler.ThrowOnFailure(((IVsWindowPane)docView).SetSite(Site));
			var frame = new WindowFrame(this, docView, docData, file, caption);
			frame.Show();
			Print("Opened " + file + " in " + factory.GetType().FullName);
			return frame.Com;
		}

		static object FromUnknown(IntPtr unknown)
		{
			if (unknown == IntPtr.Zero)
			{
				return null;
			}
			object instance = Marshal.GetObjectForIUnknown(unknown);
			Marshal.Release(unknown);
			return instance;
		}

		// Sets a project item's property through DTE Properties (extender properties included), as the Properties window does.
		public void Set(string item, string property, string value)
		{
			ProjectNode node = Project?.Nodes.FirstOrDefault(n => n.Element != null && (string.Equals(n.Name, item, StringComparison.OrdinalIgnoreCase) || string.Equals(n.FullPath, Path.Combine(Project.Directory, item), StringComparison.OrdinalIgnoreCase)))
				?? throw new ArgumentException("The project holds no item " + item);
			Property target = dte.Item(node).Properties.Item(property);
			target.Value = value;
			Print(item + ": " + property + " = " + target.Value);
		}

		// Build Solution: the stand-in compiles nothing; it raises the build events and the Build pane prints.
		public void Build()
		{
			OutputPaneModel pane = outputWindow.Pane("Build");
			pane.OutputString("------ Build started: " + (Project?.Name ?? "no project") + " ------\n");
			// Only OnBuildBegin and OnBuildDone are raised, back to back; Visual Studio raises
			// OnBuildProjConfigBegin and OnBuildProjConfigDone for each project between them.
			dte.BuildEventSource.RaiseBegin(vsBuildScope.vsBuildScopeSolution, vsBuildAction.vsBuildActionBuild);
			dte.BuildEventSource.RaiseDone(vsBuildScope.vsBuildScopeSolution, vsBuildAction.vsBuildActionBuild);
			pane.OutputString("========== Build: done ==========\n");
		}

		partial void SelectShapes(string[] elements, ref bool done);
		partial void DropToolboxItem(string toolboxItemId, string element, ref bool done);
		partial void ConnectShapes(string toolboxItemId, string source, string target, ref bool done);

		// Clicking shapes on the open diagram, dragging a toolbox item onto it, and drawing a connection tool between two
		// shapes: the designer's part of the host does them (a partial of this class); without it the verb says so.
		public void Select(params string[] elements)
		{
			bool done = false;
			SelectShapes(elements, ref done);
			if (!done)
			{
				Print("--select: no diagram is open");
			}
		}

		public void Drop(string toolboxItemId, string element = null)
		{
			bool done = false;
			DropToolboxItem(toolboxItemId, element, ref done);
			if (!done)
			{
				Print("--drop " + toolboxItemId + ": no diagram takes it");
			}
		}

		public void Connect(string toolboxItemId, string source, string target)
		{
			bool done = false;
			ConnectShapes(toolboxItemId, source, target, ref done);
			if (!done)
			{
				Print("--connect " + toolboxItemId + ": no diagram takes it");
			}
		}

		// The Toolbox's part of a drop: the data of a toolbox item, from the package that registers it.
		internal object ToolboxItemData(string toolboxItemId)
		{
			foreach (var package in packages)
			{
				ProvideStaticToolboxItemAttribute item = package.Type.GetCustomAttributes<ProvideStaticToolboxItemAttribute>(true).FirstOrDefault(a => a.Id == toolboxItemId);
				if (item != null)
				{
					DataFormats.Format format = DataFormats.GetFormat(item.Formats.Split(',')[0]);
					ErrorHandler.ThrowOnFailure(((IVsToolboxItemProvider)package.Instance).GetItemContent(toolboxItemId, (ushort)format.Id, out IntPtr data));
					GCHandle handle = GCHandle.FromIntPtr(data);
					object content = handle.Target;
					handle.Free();
					return content;
				}
			}
			return null;
		}

		// Runs a menu command as its menu item does: the open pane first, then the packages; a disabled command is not run.
		public bool Exec(Guid group, uint id)
		{
			var targets = new[] { DocView as IOleCommandTarget }.Concat(packages.Select(p => p.Instance as IOleCommandTarget)).Where(t => t != null);
			foreach (IOleCommandTarget target in targets)
			{
				var command = new[] { new OLECMD { cmdID = id } };
				if (ErrorHandler.Failed(target.QueryStatus(ref group, 1, command, IntPtr.Zero)) || (command[0].cmdf & (uint)OLECMDF.OLECMDF_SUPPORTED) == 0)
				{
					continue;
				}
				if ((command[0].cmdf & (uint)OLECMDF.OLECMDF_ENABLED) == 0)
				{
					Print("Command " + group.ToString("B") + ":0x" + id.ToString("X") + " is disabled");
					return false;
				}
				ErrorHandler.ThrowOnFailure(target.Exec(ref group, id, 0, IntPtr.Zero, IntPtr.Zero));
				Print("Command " + group.ToString("B") + ":0x" + id.ToString("X") + " done");
				return true;
			}
			Print("Command " + group.ToString("B") + ":0x" + id.ToString("X") + " is not supported here");
			return false;
		}

		// File > Save of the open document, through its DocData.
		public void Save()
		{
			Save(ActiveFrame ?? throw new InvalidOperationException("No document is open"));
		}

		// Saves the frame's document; false when the save was canceled.
		internal bool Save(WindowFrame frame)
		{
			if (frame.DocData is IVsPersistDocData persistDocData)
			{
				ErrorHandler.ThrowOnFailure(persistDocData.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out string saved, out int canceled));
				Print(canceled != 0 ? "Save of " + frame.Moniker + " canceled" : "Saved " + saved);
				return canceled == 0;
			}
			else
			{
				var persistFile = (IPersistFileFormat)frame.DocData;
				ErrorHandler.ThrowOnFailure(persistFile.Save(frame.Moniker, 1, 0));
				persistFile.SaveCompleted(frame.Moniker);
				Print("Saved " + frame.Moniker);
				return true;
			}
		}

		// A double-click on the n-th item of the error list (from 1, in the list's order): the item navigates, through the
		// handler that its provider gave it. The user double-clicks once the item shows: until then (a few seconds at most)
		// the window handles its messages, and the editors' background parses report.
		public void Navigate(int n)
		{
			for (int wait = 0; wait < 100 && ErrorList.Count < n; wait++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(30);
			}
			IVsTaskItem item = n > 0 && n <= ErrorList.Count ? ErrorList[n - 1] : throw new ArgumentException("The error list holds no item " + n);
			Print("Navigate to " + ErrorListModel.Describe(item));
			ErrorHandler.ThrowOnFailure(item.NavigateTo());
		}

		// The TextTemplatingFileGenerator custom tool: the T4 engine parses the template and generates its transformation
		// class with the registered directive processors; the framework's C# compiler compiles it (the engine's own compile
		// step wants a csc that Mono doesn't ship); the output is written beside the template.
		public bool Transform(string template)
		{
			template = Path.GetFullPath(template);
			var generator = new TemplateGenerator();
			var engineHost = (ITextTemplatingEngineHost)generator;
			foreach (ProvideDirectiveProcessorAttribute processor in packages.SelectMany(p => p.Type.GetCustomAttributes<ProvideDirectiveProcessorAttribute>(true)))
			{
				generator.AddDirectiveProcessor(processor.ProcessorName, processor.ProcessorType.FullName, processor.ProcessorType.Assembly.Location);
			}
			string content = File.ReadAllText(template);
			ParsedTemplate parsed = generator.ParseTemplate(template, content);
			TemplateSettings settings = TemplatingEngine.GetSettings(generator, parsed);
			settings.RelativeLinePragmas = true;
			CodeCompileUnit unit = parsed.Errors.HasErrors ? null : TemplatingEngine.GenerateCompileUnit(generator, content, parsed, settings);
			var errors = new CompilerErrorCollection(parsed.Errors);
			string output = null;
			if (unit != null && !generator.Errors.HasErrors)
			{
				var parameters = new CompilerParameters { GenerateInMemory = true };
				parameters.ReferencedAssemblies.AddRange(new[] { "System.dll", "System.Core.dll", typeof(TextTransformation).Assembly.Location });
				parameters.ReferencedAssemblies.AddRange(settings.Assemblies.Select(engineHost.ResolveAssemblyReference).ToArray());
				CompilerResults compiled = settings.Provider.CompileAssemblyFromDom(parameters, unit);
				foreach (CompilerError error in compiled.Errors.Cast<CompilerError>().Where(e => e.FileName.StartsWith(Path.GetTempPath())))
				{
					// The line pragmas are relative to the template, the compiler took them relative to its temporary source.
					error.FileName = Path.Combine(Path.GetDirectoryName(template), error.FileName.Substring(Path.GetTempPath().Length));
				}
				errors.AddRange(compiled.Errors);
				if (!compiled.Errors.HasErrors)
				{
					var transformation = (TextTransformation)compiled.CompiledAssembly.CreateInstance(settings.GetFullName());
					transformation.GetType().GetProperty("Host")?.SetValue(transformation, generator);
					transformation.Initialize();
					output = transformation.TransformText();
					errors.AddRange((CompilerErrorCollection)typeof(TextTransformation).GetProperty("Errors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(transformation));
				}
			}
			errors.AddRange(generator.Errors);
			foreach (CompilerError error in errors)
			{
				Print(string.Format("{0}({1},{2}): {3} {4}: {5}", error.FileName, error.Line, error.Column, error.IsWarning ? "warning" : "error", error.ErrorNumber, error.ErrorText));
			}
			if (output == null || errors.HasErrors)
			{
				Print("Transformation of " + template + " failed");
				return false;
			}
			string outputFile = Path.ChangeExtension(template, settings.Extension ?? ".cs");
			File.WriteAllText(outputFile, output, settings.Encoding ?? new UTF8Encoding(true));
			Print("Transformed " + template + " into " + outputFile);
			return true;
		}

		// Closes the windows and the packages, as Visual Studio does on exit.
		public void Dispose()
		{
			foreach (WindowFrame frame in Frames.ToList())
			{
				// Option 0 closes without saving; Visual Studio first asks whether to save a
				// changed document.
				frame.CloseFrame(0);
			}
			// Each package is closed without the QueryClose that Visual Studio asks it first.
			foreach (var package in packages)
			{
				package.Instance.Close();
			}
			packages.Clear();
			mainWindow?.Dispose();
		}
	}
}
