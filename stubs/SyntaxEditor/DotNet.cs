// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
// The .NET add-on is inert: parses come back with empty compilation units, contexts find nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet
{
	// A .NET language: one default lexical state, code snippets, and a processor for the semantic parser service.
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
	}

	public class CSharpContext
	{
		CSharpContext()
		{
		}

		public DotNetContextType Type { get; private set; }
		public DotNetContextItem TargetItem { get; private set; }

		public static CSharpContext GetContextAtOffset(Document document, int offset, CompilationUnit compilationUnit, DotNetProjectResolver projectResolver)
		{
			return new CSharpContext();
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
		DotNetContextItem()
		{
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

	public class CompilationUnit : ICompilationUnit
	{
		internal CompilationUnit()
		{
			SyntaxErrors = new ArrayList();
		}

		public IList SyntaxErrors { get; private set; }
	}

	public class ClassDeclaration
	{
		ClassDeclaration()
		{
		}

		public int StartOffset { get; private set; }
		public int EndOffset { get; private set; }
	}

	public class MemberAccess
	{
		MemberAccess()
		{
		}
	}

	public class QualifiedIdentifier
	{
		QualifiedIdentifier()
		{
		}
	}

	public class ThisAccess
	{
		ThisAccess()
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

	// The assemblies' code: the inert add-on reads none, so nothing is found.
	public static class AssemblyCodeRepository
	{
		public static IProjectContent GetProjectContent(string assemblyName)
		{
			return null;
		}

		public static IProjectContent GetProjectContentWithPartialName(string partialName)
		{
			return null;
		}
	}

	// The code loaded by key (a file name) besides the document's own.
	public class SourceProjectContent
	{
		readonly Dictionary<string, string> sources = new Dictionary<string, string>();

		internal SourceProjectContent()
		{
		}

		public string[] GetSourceKeys()
		{
			lock (sources)
				return new List<string>(sources.Keys).ToArray();
		}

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

	// Keeps the references and snippet folders of a document's code.
	public class DotNetProjectResolver : IDisposable
	{
		readonly List<string> externalReferences = new List<string>();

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
			get { return externalReferences.ToArray(); }
		}

		public void AddExternalReference(string path)
		{
			externalReferences.Add(path);
		}

		public void AddExternalReferenceForMSCorLib()
		{
			externalReferences.Add(typeof(object).Assembly.FullName);
		}

		public void AddExternalReferenceForSystemAssembly(string name)
		{
			externalReferences.Add(name);
		}

		// The inert add-on writes no cache, so there is nothing to prune.
		public void PruneCache()
		{
		}

		public void Dispose()
		{
			IsDisposed = true;
		}
	}

	// The type and member drop-downs above an editor: Controls[0] lists types, Controls[1] their members.
	public class TypeMemberDropDownList : Control
	{
		readonly ComboBox types = new ComboBox(), members = new ComboBox();

		public TypeMemberDropDownList()
		{
			types.DropDownStyle = members.DropDownStyle = ComboBoxStyle.DropDownList;
			Controls.Add(types);
			Controls.Add(members);
			types.SelectedIndexChanged += (s, e) => SelectedTypeChanged?.Invoke(this, EventArgs.Empty);
		}

		public event EventHandler SelectedTypeChanged;

		public SyntaxEditor SyntaxEditor { get; set; }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			types.SetBounds(0, 0, Width / 2, Height);
			members.SetBounds(Width / 2, 0, Width - Width / 2, Height);
		}
	}
}
