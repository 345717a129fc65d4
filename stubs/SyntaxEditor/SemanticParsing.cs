// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;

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
		public TextRange TextRange { get; }
		public string Message { get; }
	}

	public class SemanticParserServiceRequest
	{
		public SemanticParserServiceRequest(int priority, Document document, TextRange parseTextRange, SemanticParseFlags flags, ISemanticParserServiceProcessor semanticParserServiceProcessor, ISemanticParseDataTarget target)
		{
			Target = target;
		}

		internal ISemanticParseDataTarget Target { get; private set; }
		internal object SemanticParseData { get; set; }
	}

	// Parses on a worker thread once started (requests for the same target that wait are replaced by the newest),
	// at once when not. The .NET parsing is inert: each request comes back with an empty compilation unit,
	// which the target takes, raising its SemanticParseDataChanged on the worker thread.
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
			if (stopping != null && stopping != Thread.CurrentThread)
				stopping.Join(1000);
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
			request.SemanticParseData = new CompilationUnit();
			try
			{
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
