// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
// The .NET add-on hands its C# and VB work on to Roslyn: a parse is Roslyn's syntax tree of the document's code
// (header, text and footer), with its syntax errors and nodes; the resolver's assemblies are metadata references of
// a compilation whose semantic model gives contexts, member lists and the type/member drop-down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using Microsoft.CodeAnalysis;
using RoslynCSharp = Microsoft.CodeAnalysis.CSharp;
using RoslynVB = Microsoft.CodeAnalysis.VisualBasic;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet
{
	// A .NET language: one default lexical state, code snippets, and a processor for the semantic parser service
	// that parses with Roslyn.
	public abstract class DotNetSyntaxLanguage : SyntaxLanguage, ISemanticParserServiceProcessor
	{
		internal DotNetSyntaxLanguage(string key, string lineCommentDelimiter)
		{
			Key = key;
			LineCommentDelimiter = lineCommentDelimiter;
			DynamicLexicalState state = new DynamicLexicalState(0, "DefaultState");
			LexicalStates.Add(state);
			DefaultLexicalState = state;
		}

		public bool CodeSnippetsEnabled { get; set; }

		internal override bool LexCode(string text, int start, int end, List<IToken> tokens)
		{
			DotNetLexer.Lex(this, this is VB.VBSyntaxLanguage, text, start, end, tokens);
			return true;
		}

		internal abstract SyntaxTree ParseText(string code);
		internal abstract Compilation CreateCompilation(IEnumerable<SyntaxTree> trees, IEnumerable<MetadataReference> references);

		internal abstract SyntaxNode ParseExpression(string expression);

		// Roslyn's tree of a document's code, and the syntax errors that the add-on's parser finds in it.
		internal virtual SyntaxTree ParseCode(string code, out List<Diagnostic> errors)
		{
			SyntaxTree tree = ParseText(code);
			errors = tree.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error).ToList();
			return tree;
		}

		// A name in the code that may name a type: an identifier, generic or not (C#'s "var" aside).
		internal abstract bool IsTypeName(SyntaxNode node);

		// After '.' (or on Ctrl+Space) in C# or VB code of the editor's document: the member list of the expression left
		// of the dot, as the document has it now (or of the names in scope), from the last parse's semantic model.
		internal static void ShowMemberList(SyntaxEditor editor, bool namesInScope)
		{
			Document document = editor.Document;
			string text = document.Text;
			int caret = editor.Caret.Offset, start = caret;
			CompilationUnit unit = document.SemanticParseData as CompilationUnit;
			if (unit == null || !(document.Tokens.GetTokenAtOffset(Math.Max(0, caret - 1)).Language is DotNetSyntaxLanguage))
				return;
			IEnumerable<ISymbol> symbols;
			if (namesInScope)
			{
				while (start > 0 && Document.IsWordChar(text[start - 1]))
					start--;
				symbols = unit.Model.LookupSymbols(unit.PositionOf(text, start));
			}
			else
			{
				// Names, dots and bracketed arguments before the dot
				int depth = 0;
				for (start = caret - 1; start > 0; start--)
				{
					char c = text[start - 1];
					if (c == ')' || c == ']')
						depth++;
					else if ((c == '(' || c == '[') && depth > 0)
						depth--;
					else if (depth == 0 && !Document.IsWordChar(c) && c != '.')
						break;
				}
				SyntaxNode expression = unit.Language.ParseExpression(text.Substring(start, caret - 1 - start));
				int position = unit.PositionOf(text, start);
				ISymbol symbol = unit.Model.GetSpeculativeSymbolInfo(position, expression, SpeculativeBindingOption.BindAsExpression).Symbol;
				ITypeSymbol type = unit.Model.GetSpeculativeTypeInfo(position, expression, SpeculativeBindingOption.BindAsExpression).Type;
				if (symbol is INamespaceSymbol)
					symbols = unit.Model.LookupNamespacesAndTypes(position, (INamespaceSymbol)symbol);
				else if (symbol is ITypeSymbol)
					symbols = unit.Model.LookupStaticMembers(position, (ITypeSymbol)symbol);
				else if (type != null && type.TypeKind != TypeKind.Error)
					symbols = unit.Model.LookupSymbols(position, type, includeReducedExtensionMethods: true).Where(s => !s.IsStatic);
				else
					return;
				start = caret;
			}
			IntelliPromptMemberList list = editor.IntelliPrompt.MemberList;
			list.Clear();
			list.ImageList = SyntaxEditor.ReflectionImageList;
			list.Sorted = true;
			foreach (string name in symbols.Where(s => s.CanBeReferencedByName).Select(s => s.Name).Distinct())
				list.Add(new IntelliPromptMemberListItem(name, 0));
			list.Show(start);
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp
{
	public class CSharpSyntaxLanguage : DotNet.DotNetSyntaxLanguage
	{
		public CSharpSyntaxLanguage()
			: base("C#", "//")
		{
		}

		internal override SyntaxTree ParseText(string code)
		{
			return RoslynCSharp.CSharpSyntaxTree.ParseText(code);
		}

		internal override Compilation CreateCompilation(IEnumerable<SyntaxTree> trees, IEnumerable<MetadataReference> references)
		{
			return RoslynCSharp.CSharpCompilation.Create("GeneratedTextTransformation", trees, references, new RoslynCSharp.CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
		}

		internal override SyntaxNode ParseExpression(string expression)
		{
			return RoslynCSharp.SyntaxFactory.ParseExpression(expression);
		}

		internal override bool IsTypeName(SyntaxNode node)
		{
			return node is RoslynCSharp.Syntax.SimpleNameSyntax && !(node is RoslynCSharp.Syntax.IdentifierNameSyntax && ((RoslynCSharp.Syntax.IdentifierNameSyntax)node).IsVar);
		}
	}

	// What the code at an offset of a parsed document is: a name of a class is an assignment context targeting a class.
	public class CSharpContext
	{
		CSharpContext()
		{
		}

		public DotNetContextType Type { get; private set; }
		public DotNetContextItem TargetItem { get; private set; }

		/// <summary>
		/// Only a class name yields a context in this stub: every other offset gives Type None with
		/// no TargetItem, and the document and projectResolver arguments are ignored. Actipro's
		/// CSharpContext resolves the code at any offset, using both.
		/// </summary>
		public static CSharpContext GetContextAtOffset(Document document, int offset, CompilationUnit compilationUnit, DotNetProjectResolver projectResolver)
		{
			CSharpContext context = new CSharpContext();
			if (compilationUnit != null && compilationUnit.ClassNameOffsets.Contains(offset))
			{
				context.Type = DotNetContextType.Assignment;
				context.TargetItem = new DotNetContextItem(DotNetContextItemType.Class);
			}
			return context;
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.VB
{
	public class VBSyntaxLanguage : DotNet.DotNetSyntaxLanguage
	{
		public VBSyntaxLanguage()
			: base("VB", "'")
		{
		}

		public AutomaticOutliningBehavior AutomaticOutliningBehavior { get; set; }

		internal override SyntaxTree ParseText(string code)
		{
			return RoslynVB.VisualBasicSyntaxTree.ParseText(code);
		}

		// Actipro's parser takes an End in a Sub's body for the end of the Sub: where Sub does not follow, it reports
		// "Sub expected." after End and reads on as the class's members. Roslyn reads a bare End as a statement and
		// "End Function" as a block's end; with that End blanked, it ends the Sub where the members start ("End of method
		// assumed."), which is the same error.
		internal override SyntaxTree ParseCode(string code, out List<Diagnostic> errors)
		{
			SyntaxTree tree = base.ParseCode(code, out errors);
			SyntaxToken end = tree.GetRoot().DescendantTokens().FirstOrDefault(t => t.IsKind(RoslynVB.SyntaxKind.EndKeyword)
				&& t.Parent?.Parent is RoslynVB.Syntax.MethodBlockSyntax block && block.IsKind(RoslynVB.SyntaxKind.SubBlock) && block.Statements.Contains(t.Parent));
			if (end.Parent == null)
				return tree;
			tree = base.ParseCode(code.Substring(0, end.SpanStart) + "   " + code.Substring(end.Span.End), out errors);
			errors.Remove(errors.FirstOrDefault(e => e.Id == "BC30289" && e.Location.SourceSpan.Start > end.SpanStart));
			errors.Add(Diagnostic.Create("BC30035", "Syntax", "Sub expected.", DiagnosticSeverity.Error, DiagnosticSeverity.Error, true, 0, location: Location.Create(tree, new Microsoft.CodeAnalysis.Text.TextSpan(end.Span.End, 0))));
			return tree;
		}

		internal override Compilation CreateCompilation(IEnumerable<SyntaxTree> trees, IEnumerable<MetadataReference> references)
		{
			return RoslynVB.VisualBasicCompilation.Create("GeneratedTextTransformation", trees, references, new RoslynVB.VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
		}

		internal override SyntaxNode ParseExpression(string expression)
		{
			return RoslynVB.SyntaxFactory.ParseExpression(expression);
		}

		internal override bool IsTypeName(SyntaxNode node)
		{
			return node is RoslynVB.Syntax.SimpleNameSyntax;
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Context
{
	public enum DotNetContextType
	{
		None,
		Assignment
	}

	public enum DotNetContextItemType
	{
		Class
	}

	public class DotNetContextItem
	{
		internal DotNetContextItem(DotNetContextItemType type)
		{
			Type = type;
		}

		public DotNetContextItemType Type { get; private set; }
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast
{
	public interface IAstNode
	{
		IEnumerable<IAstNode> ChildNodes { get; }
		TextRange TextRange { get; }
	}

	// A node of Roslyn's tree of the parsed code. Offsets are the parsed document's: its header's code lies before 0.
	public class AstNode : IAstNode
	{
		readonly SyntaxNode node;
		readonly int headerLength;

		internal AstNode(SyntaxNode node, int headerLength)
		{
			this.node = node;
			this.headerLength = headerLength;
		}

		public IEnumerable<IAstNode> ChildNodes
		{
			get { return node.ChildNodes().Select(n => Create(n, headerLength)); }
		}

		public TextRange TextRange
		{
			get { return new TextRange(node.SpanStart - headerLength, node.Span.End - headerLength); }
		}

		static AstNode Create(SyntaxNode node, int headerLength)
		{
			if (node is RoslynCSharp.Syntax.ClassDeclarationSyntax || node is RoslynVB.Syntax.ClassBlockSyntax)
				return new ClassDeclaration(node, headerLength);
			if (node is RoslynCSharp.Syntax.MemberAccessExpressionSyntax || node is RoslynVB.Syntax.MemberAccessExpressionSyntax)
				return new MemberAccess(node, headerLength);
			if (node is RoslynCSharp.Syntax.SimpleNameSyntax || node is RoslynVB.Syntax.SimpleNameSyntax)
				return new QualifiedIdentifier(node, headerLength);
			if (node is RoslynCSharp.Syntax.ThisExpressionSyntax || node is RoslynVB.Syntax.MeExpressionSyntax)
				return new ThisAccess(node, headerLength);
			return new AstNode(node, headerLength);
		}
	}

	// A parse of a document's code (its header, text and footer) with the resolver's references and code: the syntax
	// errors of the text, the tree, and a compilation for the semantic model.
	public class CompilationUnit : AstNode, ICompilationUnit
	{
		readonly SyntaxTree tree;
		readonly Lazy<Compilation> compilation;
		readonly Lazy<SemanticModel> model;
		readonly Lazy<HashSet<int>> classNameOffsets;

		internal CompilationUnit(DotNetSyntaxLanguage language, string header, string code, string footer, string template, string[] sources, string[] references)
			: this(language, language.ParseCode(header + code + footer, out List<Diagnostic> errors), errors, header, code, template, sources, references)
		{
		}

		CompilationUnit(DotNetSyntaxLanguage language, SyntaxTree tree, List<Diagnostic> errors, string header, string code, string template, string[] sources, string[] references)
			: base(tree.GetRoot(), header.Length)
		{
			this.tree = tree;
			Language = language;
			Header = header;
			Code = code;
			Template = template;
			SyntaxErrors = new ArrayList();
			foreach (Diagnostic error in errors)
				SyntaxErrors.Add(new SyntaxError(new TextRange(error.Location.SourceSpan.Start - header.Length, error.Location.SourceSpan.End - header.Length), error.GetMessage(System.Globalization.CultureInfo.InvariantCulture)));
			compilation = new Lazy<Compilation>(() => language.CreateCompilation(new[] { tree }.Concat(sources.Select(language.ParseText)), references.Select(AssemblyCodeRepository.Reference)));
			model = new Lazy<SemanticModel>(() => compilation.Value.GetSemanticModel(tree));
			classNameOffsets = new Lazy<HashSet<int>>(FindClassNames);
		}

		public IList SyntaxErrors { get; private set; }

		internal DotNetSyntaxLanguage Language { get; private set; }
		internal string Header { get; private set; }
		internal string Code { get; private set; }

		// The template that the code was made from, if the parsed document is the code of one (its Tag).
		internal string Template { get; private set; }

		// The offsets of the names of classes in the code.
		internal HashSet<int> ClassNameOffsets
		{
			get { return classNameOffsets.Value; }
		}

		HashSet<int> FindClassNames()
		{
			HashSet<int> offsets = new HashSet<int>();
			foreach (SyntaxNode name in tree.GetRoot().DescendantNodes().Where(n => n.SpanStart >= Header.Length && Language.IsTypeName(n)))
			{
				SymbolInfo info = Model.GetSymbolInfo(name);
				INamedTypeSymbol type = (info.Symbol ?? info.CandidateSymbols.FirstOrDefault()) as INamedTypeSymbol;
				if (type != null && type.TypeKind == TypeKind.Class)
					offsets.Add(name.SpanStart - Header.Length);
			}
			return offsets;
		}

		// The types declared in the code, each with its members, at their offsets.
		internal List<KeyValuePair<DeclaredItem, DeclaredItem[]>> DeclaredTypes()
		{
			List<KeyValuePair<DeclaredItem, DeclaredItem[]>> types = new List<KeyValuePair<DeclaredItem, DeclaredItem[]>>();
			AddTypes(compilation.Value.Assembly.GlobalNamespace, types);
			return types;
		}

		void AddTypes(INamespaceOrTypeSymbol container, List<KeyValuePair<DeclaredItem, DeclaredItem[]>> types)
		{
			foreach (INamespaceOrTypeSymbol member in container.GetMembers().OfType<INamespaceOrTypeSymbol>())
			{
				Location location = member.Locations.FirstOrDefault(l => l.SourceTree == tree);
				if (member is INamedTypeSymbol && location != null)
				{
					DeclaredItem[] members = member.GetMembers().Where(m => m.CanBeReferencedByName && !m.IsImplicitlyDeclared && !(m is ITypeSymbol))
						.SelectMany(m => m.Locations.Where(l => l.SourceTree == tree).Take(1).Select(l => Declared(m.Name, l))).OrderBy(m => m.Text, StringComparer.Ordinal).ToArray();
					types.Add(new KeyValuePair<DeclaredItem, DeclaredItem[]>(Declared(member.ToDisplayString(), location), members));
				}
				if (member is INamespaceSymbol || location != null)
					AddTypes(member, types);
			}
		}

		DeclaredItem Declared(string text, Location location)
		{
			return new DeclaredItem(text, location.SourceSpan.Start - Header.Length);
		}

		// The semantic model of the parsed code.
		internal SemanticModel Model
		{
			get { return model.Value; }
		}

		// The position in the parsed code for an offset of the text as it is now: the same offset where the text is
		// still that of the parse (of the template that the code was made from, or of the code), else where they part.
		internal int PositionOf(string text, int offset)
		{
			string before = Template ?? Code;
			int same = 0;
			while (same < offset && same < before.Length && before[same] == text[same])
				same++;
			return Header.Length + same;
		}
	}

	// A type or member in the drop-down: its name, and where it is declared.
	class DeclaredItem
	{
		internal DeclaredItem(string text, int offset)
		{
			Text = text;
			Offset = offset;
		}

		internal string Text { get; private set; }
		internal int Offset { get; private set; }

		public override string ToString()
		{
			return Text;
		}
	}

	public class ClassDeclaration : AstNode
	{
		internal ClassDeclaration(SyntaxNode node, int headerLength)
			: base(node, headerLength)
		{
		}

		public int StartOffset
		{
			get { return TextRange.StartOffset; }
		}

		public int EndOffset
		{
			get { return TextRange.EndOffset; }
		}
	}

	public class MemberAccess : AstNode
	{
		internal MemberAccess(SyntaxNode node, int headerLength)
			: base(node, headerLength)
		{
		}
	}

	public class QualifiedIdentifier : AstNode
	{
		internal QualifiedIdentifier(SyntaxNode node, int headerLength)
			: base(node, headerLength)
		{
		}
	}

	public class ThisAccess : AstNode
	{
		internal ThisAccess(SyntaxNode node, int headerLength)
			: base(node, headerLength)
		{
		}
	}
}

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
	public enum AutomaticOutliningBehavior
	{
		None
	}

	public interface IProjectContent
	{
		string AssemblyFullName { get; }
	}

	// An assembly found on this machine: its full name and file.
	class AssemblyContent : IProjectContent
	{
		internal AssemblyContent(string path)
		{
			Path = path;
			AssemblyFullName = AssemblyName.GetAssemblyName(path).FullName;
		}

		public string AssemblyFullName { get; private set; }
		internal string Path { get; private set; }
	}

	// The assemblies' code: assemblies found by name, or partial name (any case, with or without ".dll"), among those
	// of the runtime's folder and its facades; Roslyn reads them as metadata references.
	public static class AssemblyCodeRepository
	{
		static readonly Dictionary<string, MetadataReference> references = new Dictionary<string, MetadataReference>();
		static readonly Lazy<string[]> files = new Lazy<string[]>(() =>
		{
			string folder = Path.GetDirectoryName(typeof(object).Assembly.Location);
			return Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(Path.Combine(folder, "Facades"), "*.dll")).ToArray();
		});

		public static IProjectContent GetProjectContent(string assemblyName)
		{
			string name = new AssemblyName(assemblyName).Name;
			string path = files.Value.FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
			return path != null ? new AssemblyContent(path) : null;
		}

		public static IProjectContent GetProjectContentWithPartialName(string partialName)
		{
			return GetProjectContent(partialName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? partialName.Substring(0, partialName.Length - 4) : partialName);
		}

		// One metadata reference a file, shared by the compilations.
		internal static MetadataReference Reference(string path)
		{
			lock (references)
			{
				if (!references.TryGetValue(path, out MetadataReference reference))
					references[path] = reference = MetadataReference.CreateFromFile(path);
				return reference;
			}
		}
	}

	// The code loaded by key (a file name) besides the document's own.
	public class SourceProjectContent
	{
		readonly Dictionary<string, string> sources = new Dictionary<string, string>();

		internal SourceProjectContent()
		{
		}

		internal string[] Sources
		{
			get
			{
				lock (sources)
					return sources.Values.ToArray();
			}
		}

		public string[] GetSourceKeys()
		{
			lock (sources)
				return new List<string>(sources.Keys).ToArray();
		}

		/// <summary>
		/// The processor argument is ignored in this stub. The code is only stored under its key,
		/// and it is parsed when a CompilationUnit's compilation is first built, with the
		/// document's own language. Actipro's LoadForCode parses the code with the given processor
		/// when it is loaded.
		/// </summary>
		public void LoadForCode(ISemanticParserServiceProcessor processor, string key, string code)
		{
			lock (sources)
				sources[key] = code;
		}

		public void Clear(string key)
		{
			lock (sources)
				sources.Remove(key);
		}
	}

	// Keeps the references (by the assemblies' full names, and their files) and snippet folders of a document's code.
	public class DotNetProjectResolver : IDisposable
	{
		readonly Dictionary<string, string> externalReferences = new Dictionary<string, string>();

		public DotNetProjectResolver()
		{
			SourceProjectContent = new SourceProjectContent();
		}

		public string CachePath { get; set; }
		public CodeSnippetFolderCollection CodeSnippetFolders { get; set; }
		public SourceProjectContent SourceProjectContent { get; private set; }
		public bool IsDisposed { get; private set; }

		public IEnumerable<string> ExternalReferences
		{
			get
			{
				lock (externalReferences)
					return externalReferences.Keys.ToArray();
			}
		}

		internal string[] ReferencePaths
		{
			get
			{
				lock (externalReferences)
					return externalReferences.Values.ToArray();
			}
		}

		public void AddExternalReference(string path)
		{
			Add(new AssemblyContent(Path.GetFullPath(path)));
		}

		public void AddExternalReferenceForMSCorLib()
		{
			Add(AssemblyCodeRepository.GetProjectContent("mscorlib"));
		}

		public void AddExternalReferenceForSystemAssembly(string name)
		{
			IProjectContent content = AssemblyCodeRepository.GetProjectContentWithPartialName(name);
			if (content == null)
				throw new FileNotFoundException("No assembly " + name);
			Add(content);
		}

		void Add(IProjectContent content)
		{
			lock (externalReferences)
				externalReferences[content.AssemblyFullName] = ((AssemblyContent)content).Path;
		}

		// The add-on writes no cache, so there is nothing to prune.
		public void PruneCache()
		{
		}

		public void Dispose()
		{
			IsDisposed = true;
		}
	}

	// The type and member drop-downs above an editor: Controls[0] lists the types of the editor's document's last parse,
	// Controls[1] the members of the selected type. Choosing one moves the caret to where it is declared.
	public class TypeMemberDropDownList : Control
	{
		readonly ComboBox types = new ComboBox(), members = new ComboBox();
		List<KeyValuePair<DeclaredItem, DeclaredItem[]>> declared = new List<KeyValuePair<DeclaredItem, DeclaredItem[]>>();
		SyntaxEditor syntaxEditor;
		Document document;
		bool filling;

		public TypeMemberDropDownList()
		{
			types.DropDownStyle = members.DropDownStyle = ComboBoxStyle.DropDownList;
			Controls.Add(types);
			Controls.Add(members);
			types.SelectedIndexChanged += (s, e) =>
			{
				ShowMembers();
				if (filling)
					return;
				MoveCaret(types.SelectedItem);
				SelectedTypeChanged?.Invoke(this, EventArgs.Empty);
			};
			members.SelectedIndexChanged += (s, e) =>
			{
				if (!filling)
					MoveCaret(members.SelectedItem);
			};
		}

		public event EventHandler SelectedTypeChanged;

		public SyntaxEditor SyntaxEditor
		{
			get { return syntaxEditor; }
			set
			{
				if (syntaxEditor != null)
					syntaxEditor.DocumentChanged -= SyntaxEditor_DocumentChanged;
				syntaxEditor = value;
				if (syntaxEditor != null)
					syntaxEditor.DocumentChanged += SyntaxEditor_DocumentChanged;
				SyntaxEditor_DocumentChanged(this, EventArgs.Empty);
			}
		}

		void SyntaxEditor_DocumentChanged(object sender, EventArgs e)
		{
			if (document != null)
				document.SemanticParseDataChanged -= Document_SemanticParseDataChanged;
			document = syntaxEditor != null ? syntaxEditor.Document : null;
			if (document != null)
				document.SemanticParseDataChanged += Document_SemanticParseDataChanged;
		}

		// Raised where the parse completes (the parser's thread): the lists are read there and shown on the control's
		// thread before the document's other handlers run, unless that thread is held up (a window that closes).
		void Document_SemanticParseDataChanged(object sender, EventArgs e)
		{
			CompilationUnit unit = ((Document)sender).SemanticParseData as CompilationUnit;
			List<KeyValuePair<DeclaredItem, DeclaredItem[]>> found = unit != null ? unit.DeclaredTypes() : new List<KeyValuePair<DeclaredItem, DeclaredItem[]>>();
			if (InvokeRequired)
				BeginInvoke((MethodInvoker)(() => Fill(found))).AsyncWaitHandle.WaitOne(1000);
			else
				Fill(found);
		}

		// The types, keeping the one selected, else the one at the caret.
		void Fill(List<KeyValuePair<DeclaredItem, DeclaredItem[]>> found)
		{
			string selected = types.SelectedItem != null ? types.SelectedItem.ToString() : null;
			int caret = syntaxEditor != null ? syntaxEditor.Caret.Offset : 0;
			declared = found;
			filling = true;
			types.Items.Clear();
			types.Items.AddRange(found.Select(t => (object)t.Key).ToArray());
			int index = found.FindIndex(t => t.Key.Text == selected);
			if (index < 0)
				index = found.FindLastIndex(t => t.Key.Offset <= caret);
			types.SelectedIndex = Math.Max(index, found.Count > 0 ? 0 : -1);
			ShowMembers();
			filling = false;
		}

		void ShowMembers()
		{
			bool wasFilling = filling;
			filling = true;
			members.Items.Clear();
			int index = types.SelectedIndex;
			if (index >= 0 && index < declared.Count)
				members.Items.AddRange(declared[index].Value);
			filling = wasFilling;
		}

		void MoveCaret(object item)
		{
			DeclaredItem declaredItem = item as DeclaredItem;
			if (declaredItem == null || syntaxEditor == null)
				return;
			syntaxEditor.Caret.Offset = Math.Max(0, declaredItem.Offset);
			syntaxEditor.Focus();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			types.SetBounds(0, 0, Width / 2, Height);
			members.SetBounds(Width / 2, 0, Width - Width / 2, Height);
		}
	}
}
