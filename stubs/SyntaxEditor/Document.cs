// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace ActiproSoftware.SyntaxEditor
{
	public enum LineTerminator
	{
		Newline,
		CarriageReturnNewline
	}

	public enum DocumentModificationType
	{
		TextInsert
	}

	public enum HtmlExportType
	{
		FullHtmlPage
	}

	public enum OutliningMode
	{
		Automatic
	}

	public struct TextRange
	{
		readonly int startOffset, endOffset;

		public TextRange(int startOffset, int endOffset)
		{
			this.startOffset = startOffset;
			this.endOffset = endOffset;
		}

		public int StartOffset { get { return startOffset; } }
		public int EndOffset { get { return endOffset; } }
		public int Length { get { return endOffset - startOffset; } }
	}

	public struct DocumentPosition
	{
		readonly int line, character;

		public DocumentPosition(int line, int character)
		{
			this.line = line;
			this.character = character;
		}

		public int Line { get { return line; } }
		public int Character { get { return character; } }
	}

	public interface ISemanticParseDataTarget
	{
		void NotifySemanticParseComplete(SemanticParserServiceRequest request);
	}

	// A text document: lines, offsets and positions, its language's tokens, undo/redo, files and find.
	// Text is kept with "\n" line ends; files are read with any line end and written with the one asked for.
	public class Document : ISemanticParseDataTarget
	{
		string text = "";
		string filename;
		int version;
		SyntaxLanguage language;
		object semanticParseData;
		DocumentLineCollection lines;
		TokenCollection tokens;
		readonly List<Color> lineBackColors = new List<Color> { Color.Empty };

		public Document()
		{
			LexicalParsingEnabled = true;
			Outlining = new Outlining();
			UndoRedo = new UndoRedo(this);
			FindReplace = new FindReplace(this);
			SpanIndicatorLayers = new SpanIndicatorLayerCollection(this);
		}

		public event EventHandler FilenameChanged;
		public event EventHandler SemanticParseDataChanged;
		// Raised after each change of the text: offset, removed length, inserted length.
		internal event Action<int, int, int> TextChanged;
		internal event Action SpanIndicatorsChanged;

		public string Filename
		{
			get { return filename; }
			set
			{
				if (filename == value)
					return;
				filename = value;
				FilenameChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public string Text
		{
			get { return text; }
			set
			{
				UndoRedo.Clear();
				Replace(0, text.Length, Normalize(value ?? ""), false);
			}
		}

		public string HeaderText { get; set; }
		public string FooterText { get; set; }
		public object LanguageData { get; set; }
		public object Tag { get; set; }
		public bool SemanticParsingEnabled { get; set; }
		public bool LexicalParsingEnabled { get; set; }
		/// <summary>
		/// This flag is only stored in this stub and no line is ever marked as modified, unlike
		/// SyntaxEditor, which marks the changed lines when the flag is on.
		/// </summary>
		public bool LineModificationMarkingEnabled { get; set; }
		public Outlining Outlining { get; private set; }
		public UndoRedo UndoRedo { get; private set; }
		public FindReplace FindReplace { get; private set; }
		public SpanIndicatorLayerCollection SpanIndicatorLayers { get; private set; }
		public bool Modified { get; set; }

		public SyntaxLanguage Language
		{
			get { return language; }
			set
			{
				if (language == value)
					return;
				language = value;
				version++;
				RequestSemanticParse(0, text.Length);
			}
		}

		public object SemanticParseData
		{
			get { return semanticParseData; }
			set
			{
				semanticParseData = value;
				SemanticParseDataChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public int Length
		{
			get { return text.Length; }
		}

		public DocumentLineCollection Lines
		{
			get
			{
				DocumentLineCollection l = lines;
				if (l == null || l.Version != version)
					lines = l = new DocumentLineCollection(this, text, version);
				return l;
			}
		}

		public TokenCollection Tokens
		{
			get
			{
				TokenCollection t = tokens;
				if (t == null || t.Version != version)
					tokens = t = new TokenCollection(DynamicLexer.Tokenize(text, LexicalParsingEnabled ? language : null), version);
				return t;
			}
		}

		internal Color GetLineBackColor(int index)
		{
			lock (lineBackColors)
				return index < lineBackColors.Count ? lineBackColors[index] : Color.Empty;
		}

		internal void SetLineBackColor(int index, Color color)
		{
			lock (lineBackColors)
			{
				if (index < lineBackColors.Count)
					lineBackColors[index] = color;
			}
		}

		public TextStream GetTextStream(int offset)
		{
			TokenCollection t = Tokens;
			return new TextStream(t, t.IndexAtOffset(offset));
		}

		public TokenStream GetTokenStream(int offset)
		{
			TokenCollection t = Tokens;
			return new TokenStream(t, t.IndexAtOffset(offset));
		}

		public string GetTokenText(IToken token)
		{
			return GetSubstring(token.StartOffset, token.EndOffset - token.StartOffset);
		}

		public string GetWordText(int offset)
		{
			int start = Math.Max(0, Math.Min(offset, text.Length)), end = start;
			while (start > 0 && IsWordChar(text[start - 1]))
				start--;
			while (end < text.Length && IsWordChar(text[end]))
				end++;
			return text.Substring(start, end - start);
		}

		internal static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}

		// The index of the last of the items (lines or tokens, in order) that starts at or before the offset.
		internal static int IndexAtOffset<T>(List<T> items, int offset, Func<T, int> startOffset)
		{
			int lo = 0, hi = items.Count - 1;
			while (lo < hi)
			{
				int mid = (lo + hi + 1) / 2;
				if (startOffset(items[mid]) <= offset)
					lo = mid;
				else
					hi = mid - 1;
			}
			return lo;
		}

		public string GetSubstring(int offset, int length)
		{
			return text.Substring(offset, length);
		}

		public string GetSubstring(int offset, int length, LineTerminator lineTerminator)
		{
			return Terminate(text.Substring(offset, length), lineTerminator);
		}

		public string GetText(LineTerminator lineTerminator)
		{
			return Terminate(text, lineTerminator);
		}

		// The text in a page, each run of tokens in its colours (as the editor paints them) in a span of its own.
		public string GetSubstringAsHtml(HtmlExportType exportType, int offset, int length, LineTerminator lineTerminator)
		{
			// The export type is ignored in this stub, so every call gives a full page with head,
			// title and body, unlike SyntaxEditor, which shapes the output by the export type it
			// is given.
			string nl = Terminate("\n", lineTerminator);
			StringBuilder html = new StringBuilder();
			TokenCollection t = Tokens;
			string open = "";
			for (int i = t.IndexAtOffset(offset); i < t.Count && t[i].StartOffset < offset + length; i++)
			{
				int from = Math.Max(t[i].StartOffset, offset), to = Math.Min(t[i].EndOffset, offset + length);
				if (from >= to)
					continue;
				Color fore, back;
				GetColors(t[i], out fore, out back);
				List<string> style = new List<string>();
				if (!fore.IsEmpty)
					style.Add("color:" + ColorTranslator.ToHtml(fore));
				if (!back.IsEmpty)
					style.Add("background-color:" + ColorTranslator.ToHtml(back));
				string css = string.Join(";", style);
				if (css != open)
				{
					html.Append(open.Length > 0 ? "</span>" : "").Append(css.Length > 0 ? "<span style=\"" + css + "\">" : "");
					open = css;
				}
				html.Append(WebUtility.HtmlEncode(GetSubstring(from, to - from, lineTerminator)));
			}
			html.Append(open.Length > 0 ? "</span>" : "");
			return "<html>" + nl + "<head><title>" + WebUtility.HtmlEncode(Path.GetFileName(filename ?? "")) + "</title></head>" + nl +
				"<body>" + nl + "<pre><!-- SyntaxEditor HTML export -->" + html + "</pre>" + nl +
				"</body>" + nl + "</html>" + nl;
		}

		// A token's colours as its language gives them, Color.Empty where it gives none: its style's, the background
		// else the language's.
		internal static void GetColors(IToken token, out Color fore, out Color back)
		{
			HighlightingStyle style = token.Language != null ? token.Language.GetHighlightingStyle(token) : null;
			fore = style != null ? style.ForeColor : Color.Empty;
			back = style != null && !style.BackColor.IsEmpty ? style.BackColor : token.Language != null ? token.Language.BackColor : Color.Empty;
		}

		// The core buffer ends with the line end that closes the last line.
		public StringBuilder GetCoreTextBuffer()
		{
			return new StringBuilder(text).Append('\n');
		}

		public void LoadFile(string path)
		{
			Text = File.ReadAllText(path);
			Modified = false;
			Filename = path;
		}

		public void SaveFile(string path, Encoding encoding, LineTerminator lineTerminator)
		{
			File.WriteAllText(path, GetText(lineTerminator), encoding);
			Modified = false;
		}

		public int PositionToOffset(DocumentPosition position)
		{
			DocumentLineCollection l = Lines;
			DocumentLine line = l[Math.Max(0, Math.Min(position.Line, l.Count - 1))];
			return line.StartOffset + Math.Max(0, Math.Min(position.Character, line.EndOffset - line.StartOffset));
		}

		public DocumentPosition OffsetToPosition(int offset)
		{
			DocumentLineCollection l = Lines;
			int index = l.IndexAtOffset(offset);
			return new DocumentPosition(index, Math.Max(0, Math.Min(offset, text.Length)) - l[index].StartOffset);
		}

		public void ReplaceText(DocumentModificationType type, int offset, int length, string newText)
		{
			// The modification type is ignored in this stub, so every call replaces the range and
			// records one undo step, while SyntaxEditor keeps the type with the modification it
			// records.
			Replace(offset, length, Normalize(newText ?? ""), true);
		}

		internal void Replace(int offset, int length, string newText, bool undoable)
		{
			string removed = text.Substring(offset, length);
			if (undoable)
				UndoRedo.Record(offset, removed, newText);
			text = text.Substring(0, offset) + newText + text.Substring(offset + length);
			version++;
			ShiftLineBackColors(offset, removed, newText);
			foreach (SpanIndicatorLayer layer in SpanIndicatorLayers)
				layer.Shift(offset, length, newText.Length);
			Modified = true;
			TextChanged?.Invoke(offset, length, newText.Length);
			RequestSemanticParse(offset, offset + newText.Length);
		}

		void ShiftLineBackColors(int offset, string removed, string inserted)
		{
			int line = 0;
			for (int i = 0; i < offset; i++)
				if (text[i] == '\n')
					line++;
			int delta = Count(inserted, '\n') - Count(removed, '\n');
			lock (lineBackColors)
			{
				if (delta > 0)
					lineBackColors.InsertRange(Math.Min(line + 1, lineBackColors.Count), new Color[delta]);
				else if (delta < 0)
					lineBackColors.RemoveRange(line + 1, Math.Min(-delta, lineBackColors.Count - line - 1));
			}
		}

		static int Count(string s, char c)
		{
			int n = 0;
			foreach (char ch in s)
				if (ch == c)
					n++;
			return n;
		}

		void RequestSemanticParse(int start, int end)
		{
			if (SemanticParsingEnabled && language != null)
				language.PerformSemanticParse(this, new TextRange(start, end), SemanticParseFlags.None);
		}

		internal void OnSpanIndicatorsChanged()
		{
			SpanIndicatorsChanged?.Invoke();
		}

		void ISemanticParseDataTarget.NotifySemanticParseComplete(SemanticParserServiceRequest request)
		{
			SemanticParseData = request.SemanticParseData;
		}

		internal static string Normalize(string s)
		{
			return s.Replace("\r\n", "\n").Replace('\r', '\n');
		}

		static string Terminate(string s, LineTerminator lineTerminator)
		{
			return lineTerminator == LineTerminator.CarriageReturnNewline ? s.Replace("\n", "\r\n") : s;
		}
	}

	public class DocumentLine
	{
		readonly Document document;
		readonly int index;

		internal DocumentLine(Document document, int index, int startOffset, int endOffset)
		{
			this.document = document;
			this.index = index;
			StartOffset = startOffset;
			EndOffset = endOffset;
		}

		public int StartOffset { get; private set; }

		// The offset of the line's end, before its line terminator.
		public int EndOffset { get; private set; }

		public string Text
		{
			get { return document.GetSubstring(StartOffset, EndOffset - StartOffset); }
			set { document.ReplaceText(DocumentModificationType.TextInsert, StartOffset, EndOffset - StartOffset, value); }
		}

		public Color BackColor
		{
			get { return document.GetLineBackColor(index); }
			set { document.SetLineBackColor(index, value); }
		}
	}

	public class DocumentLineCollection
	{
		readonly List<DocumentLine> lines = new List<DocumentLine>();

		internal DocumentLineCollection(Document document, string text, int version)
		{
			Version = version;
			int start = 0;
			for (int i = 0; i <= text.Length; i++)
			{
				if (i == text.Length || text[i] == '\n')
				{
					lines.Add(new DocumentLine(document, lines.Count, start, i));
					start = i + 1;
				}
			}
		}

		internal int Version { get; private set; }

		public int Count
		{
			get { return lines.Count; }
		}

		public DocumentLine this[int index]
		{
			get { return lines[index]; }
		}

		internal int IndexAtOffset(int offset)
		{
			return Document.IndexAtOffset(lines, offset, l => l.StartOffset);
		}
	}

	public class Outlining
	{
		/// <summary>
		/// The mode is only stored in this stub and no outlining nodes are built from the text,
		/// unlike SyntaxEditor, whose automatic mode builds them from the language.
		/// </summary>
		public OutliningMode Mode { get; set; }
	}

	// Undo and redo of the document's changes, one change a step.
	public class UndoRedo
	{
		class Change
		{
			public int Offset;
			public string Removed, Inserted;
		}

		readonly Document document;
		readonly Stack<Change> undo = new Stack<Change>(), redo = new Stack<Change>();
		bool replaying;

		internal UndoRedo(Document document)
		{
			this.document = document;
		}

		public bool CanUndo
		{
			get { return undo.Count > 0; }
		}

		public bool CanRedo
		{
			get { return redo.Count > 0; }
		}

		internal void Clear()
		{
			undo.Clear();
			redo.Clear();
		}

		internal void Record(int offset, string removed, string inserted)
		{
			if (replaying)
				return;
			redo.Clear();
			undo.Push(new Change { Offset = offset, Removed = removed, Inserted = inserted });
		}

		public void Undo()
		{
			if (!CanUndo)
				return;
			Change change = undo.Pop();
			Replay(change.Offset, change.Inserted.Length, change.Removed);
			redo.Push(change);
		}

		public void Redo()
		{
			if (!CanRedo)
				return;
			Change change = redo.Pop();
			Replay(change.Offset, change.Removed.Length, change.Inserted);
			undo.Push(change);
		}

		void Replay(int offset, int length, string text)
		{
			replaying = true;
			try
			{
				document.Replace(offset, length, text, true);
			}
			finally
			{
				replaying = false;
			}
		}
	}
}
