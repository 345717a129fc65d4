// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;

namespace ActiproSoftware.SyntaxEditor
{
	public interface ISemanticParserServiceProcessor
	{
	}

	public interface ICompilationUnit
	{
		IList SyntaxErrors { get; }
	}

	public class SyntaxError
	{
		internal SyntaxError(TextRange textRange, string message)
		{
			TextRange = textRange;
			Message = message;
		}

		public TextRange TextRange { get; }
		public string Message { get; }
	}

	// A parse of a document by a .NET language: what it parses is taken when the request is made (the document's
	// header, text and footer, the template it is the code of, its resolver's code and references).
	public class SemanticParserServiceRequest
	{
		readonly Func<CompilationUnit> parse;

		public SemanticParserServiceRequest(int priority, Document document, TextRange parseTextRange, SemanticParseFlags flags, ISemanticParserServiceProcessor semanticParserServiceProcessor, ISemanticParseDataTarget target)
		{
			Target = target;
			DotNetSyntaxLanguage language = (DotNetSyntaxLanguage)semanticParserServiceProcessor;
			string header = document.HeaderText ?? "", code = document.Text, footer = document.FooterText ?? "";
			Document template = document.Tag as Document;
			DotNetProjectResolver resolver = document.LanguageData as DotNetProjectResolver;
			string[] sources = resolver != null ? resolver.SourceProjectContent.Sources : new string[0];
			string[] references = resolver != null ? resolver.ReferencePaths : new string[0];
			parse = () => new CompilationUnit(language, header, code, footer, template != null ? template.Text : null, sources, references);
		}

		internal ISemanticParseDataTarget Target { get; private set; }
		internal object SemanticParseData { get; set; }

		internal CompilationUnit Parse()
		{
			return parse();
		}
	}

	// Parses on a worker thread once started (requests for the same target that wait are replaced by the newest),
	// at once when not. The target takes the compilation unit, raising its SemanticParseDataChanged on that thread.
	public static class SemanticParserService
	{
		const int CoalesceMilliseconds = 100;
		static readonly object gate = new object();
		static readonly List<SemanticParserServiceRequest> pending = new List<SemanticParserServiceRequest>();
		static Thread worker;

		public static void Start()
		{
			lock (gate)
			{
				if (worker != null)
					return;
				worker = new Thread(Run) { IsBackground = true, Name = "SemanticParserService" };
				worker.Start();
			}
		}

		public static void Stop()
		{
			Thread stopping;
			lock (gate)
			{
				stopping = worker;
				worker = null;
				pending.Clear();
				Monitor.PulseAll(gate);
			}
			if (stopping != null && stopping != Thread.CurrentThread && !stopping.Join(1000))
				stopping.Abort();
		}

		public static void Parse(SemanticParserServiceRequest request)
		{
			lock (gate)
			{
				if (worker != null)
				{
					pending.RemoveAll(r => r.Target == request.Target);
					pending.Add(request);
					Monitor.PulseAll(gate);
					return;
				}
			}
			Process(request);
		}

		static void Run()
		{
			Thread self = Thread.CurrentThread;
			while (true)
			{
				SemanticParserServiceRequest request;
				lock (gate)
				{
					while (worker == self && pending.Count == 0)
						Monitor.Wait(gate);
					if (worker != self)
						return;
				}
				Thread.Sleep(CoalesceMilliseconds);
				lock (gate)
				{
					if (worker != self || pending.Count == 0)
						continue;
					request = pending[0];
					pending.RemoveAt(0);
				}
				Process(request);
			}
		}

		static void Process(SemanticParserServiceRequest request)
		{
			try
			{
				request.SemanticParseData = request.Parse();
				request.Target.NotifySemanticParseComplete(request);
			}
			catch (System.Exception e)
			{
				Trace.WriteLine("Semantic parse handler failed: " + e);
			}
		}
	}

	public class CodeSnippetFolder
	{
		/// <summary>
		/// Name and path are ignored in this stub, so no snippets are loaded from the folder.
		/// </summary>
		public CodeSnippetFolder(string name, string path)
		{
		}
	}

	public class CodeSnippetFolderCollection
	{
		readonly List<CodeSnippetFolder> folders = new List<CodeSnippetFolder>();

		public int Count
		{
			get { return folders.Count; }
		}

		public void Add(CodeSnippetFolder folder)
		{
			folders.Add(folder);
		}
	}
}
