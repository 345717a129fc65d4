// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor.Commands;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>
	/// Implements a WinForms editor control that draws its Document's lines and tokens one
	/// character per column in a monospace font, with tabs expanded to tab stops, and holds the
	/// selection as an anchor offset and a caret offset that Caret, Selection and EditorView all
	/// read back from the editor. Caret moves, clicks and the selection setters go through
	/// SetSelection, which clamps both offsets to the document length, scrolls the caret into view,
	/// asks the language for bracket tokens, repaints and raises UserInterfaceUpdate. Typing,
	/// deletes, cut, paste and drops end in ReplaceSelection, which normalizes the text and
	/// replaces the selection in the document. The document's TextChanged then shifts the anchor
	/// and caret past the edit and restarts the one-second pause timer.
	/// </summary>
	public enum IndentType
	{
		None,
		Smart
	}

	public enum WordWrapType
	{
		None,
		Character
	}

	public enum SyntaxEditorSplitType
	{
		None
	}

	public interface ISyntaxEditorRenderer
	{
		Color SelectionFocusedBackColor { get; set; }
		Color SelectionFocusedForeColor { get; set; }
	}

	class SyntaxEditorRenderer : ISyntaxEditorRenderer
	{
		public Color SelectionFocusedBackColor { get; set; } = SystemColors.Highlight;
		public Color SelectionFocusedForeColor { get; set; } = SystemColors.HighlightText;
	}

	public class Caret
	{
		readonly SyntaxEditor editor;
		int blinkInterval = 500;

		internal Caret(SyntaxEditor editor)
		{
			this.editor = editor;
		}

		public int Offset
		{
			get { return editor.CaretOffset; }
			set { editor.SetSelection(value, value); }
		}

		public int BlinkInterval
		{
			get { return blinkInterval; }
			set
			{
				blinkInterval = value;
				editor.Invalidate();
			}
		}

		public DocumentPosition DocumentPosition
		{
			get { return editor.Document.OffsetToPosition(Offset); }
		}
	}

	// The selection runs from its start (the anchor) to its end (the caret).
	public class Selection
	{
		readonly SyntaxEditor editor;

		internal Selection(SyntaxEditor editor)
		{
			this.editor = editor;
		}

		public int StartOffset
		{
			get { return editor.AnchorOffset; }
		}

		public int EndOffset
		{
			get { return editor.CaretOffset; }
		}

		public int FirstOffset
		{
			get { return Math.Min(StartOffset, EndOffset); }
		}

		public int Length
		{
			get { return Math.Abs(EndOffset - StartOffset); }
		}

		public TextRange TextRange
		{
			get { return new TextRange(StartOffset, EndOffset); }
			set { editor.SetSelection(value.StartOffset, value.EndOffset); }
		}

		public void SelectAll()
		{
			editor.SetSelection(0, editor.Document.Length);
		}
	}

	public class EditorView
	{
		internal EditorView(SyntaxEditor editor)
		{
			SyntaxEditor = editor;
			Selection = new Selection(editor);
		}

		public SyntaxEditor SyntaxEditor { get; private set; }
		public Selection Selection { get; private set; }

		public IToken GetCurrentToken()
		{
			return SyntaxEditor.Document.Tokens.GetTokenAtOffset(SyntaxEditor.CaretOffset);
		}

		public bool CanPaste
		{
			get { return Clipboard.ContainsText() || Clipboard.ContainsFileDropList(); }
		}

		public void CopyToClipboard()
		{
			if (Selection.Length > 0)
				Clipboard.SetText(SyntaxEditor.Document.GetSubstring(Selection.FirstOffset, Selection.Length, LineTerminator.CarriageReturnNewline));
		}

		public void CutToClipboard()
		{
			CopyToClipboard();
			SyntaxEditor.ReplaceSelection("");
		}

		public void PasteFromClipboard()
		{
			IDataObject data = Clipboard.GetDataObject();
			if (data != null)
				SyntaxEditor.PasteOrDrop(data, PasteDragDropSource.Paste);
		}
	}

	public class EditorViewCollection
	{
		readonly EditorView view;

		internal EditorViewCollection(EditorView view)
		{
			this.view = view;
		}

		public EditorView this[int index]
		{
			get
			{
				if (index != 0)
					throw new ArgumentOutOfRangeException("index");
				return view;
			}
		}
	}

	// The editor: shows its document's text in its language's colours, takes typing, selection, caret moves,
	// clipboard, drops and right clicks, and raises its events where they happen.
	public class SyntaxEditor : Control
	{
		static ImageList reflectionImageList;
		readonly EditorView view;
		readonly ToolTip toolTip = new ToolTip();
		readonly Timer pauseTimer = new Timer { Interval = 1000 };
		Document document;
		Font textFont;
		float charWidth;
		int lineHeight, firstLine, hoverOffset = -1;
		bool selecting;
		volatile bool repaintPosted;
		IToken bracketToken, matchingBracketToken;

		public SyntaxEditor()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
			BackColor = Color.White;
			Cursor = Cursors.IBeam;
			view = new EditorView(this);
			Views = new EditorViewCollection(view);
			Caret = new Caret(this);
			IntelliPrompt = new IntelliPrompt(this);
			RendererResolved = new SyntaxEditorRenderer();
			DefaultContextMenuEnabled = true;
			Document = new Document();
			pauseTimer.Tick += PauseTimer_Tick;
		}

		public event KeyTypingEventHandler KeyTyping;
		public event KeyTypedEventHandler KeyTyped;
		public event PasteDragDropEventHandler PasteDragDrop;
		public event ContextMenuRequestEventHandler ContextMenuRequested;
		public event EditorViewMouseEventHandler ViewMouseHover;
		public event EventHandler UserInterfaceUpdate;
		internal event EventHandler DocumentChanged;

		// The images of member list items; blank placeholders.
		public static ImageList ReflectionImageList
		{
			get
			{
				if (reflectionImageList == null)
				{
					reflectionImageList = new ImageList();
					reflectionImageList.Images.Add(new Bitmap(16, 16));
				}
				return reflectionImageList;
			}
		}

		public Caret Caret { get; private set; }
		public IntelliPrompt IntelliPrompt { get; private set; }
		public EditorViewCollection Views { get; private set; }
		public ISyntaxEditorRenderer RendererResolved { get; private set; }
		public IndentType IndentType { get; set; }
		public WordWrapType WordWrap { get; set; }
		public SyntaxEditorSplitType SplitType { get; set; }
		public bool BracketHighlightingVisible { get; set; }
		public bool BracketHighlightingInclusive { get; set; }
		public bool DefaultContextMenuEnabled { get; set; }

		public EditorView SelectedView
		{
			get { return view; }
		}

		public bool LineNumberMarginVisible
		{
			get { return lineNumberMarginVisible; }
			set
			{
				lineNumberMarginVisible = value;
				Invalidate();
			}
		}
		bool lineNumberMarginVisible;

		public Document Document
		{
			get { return document; }
			set
			{
				if (document != null)
				{
					document.TextChanged -= Document_TextChanged;
					document.SpanIndicatorsChanged -= Document_SpanIndicatorsChanged;
				}
				document = value ?? new Document();
				document.TextChanged += Document_TextChanged;
				document.SpanIndicatorsChanged += Document_SpanIndicatorsChanged;
				AnchorOffset = CaretOffset = firstLine = 0;
				Invalidate();
				DocumentChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		internal int AnchorOffset { get; private set; }
		internal int CaretOffset { get; private set; }

		public void RaiseCommand(EditCommand command)
		{
			command.Execute(this);
		}

		public ContextMenu GetDefaultContextMenu()
		{
			ContextMenu menu = new ContextMenu();
			menu.MenuItems.Add("Undo", (s, e) => document.UndoRedo.Undo()).Enabled = document.UndoRedo.CanUndo;
			menu.MenuItems.Add("Redo", (s, e) => document.UndoRedo.Redo()).Enabled = document.UndoRedo.CanRedo;
			menu.MenuItems.Add("-");
			menu.MenuItems.Add("Cut", (s, e) => view.CutToClipboard()).Enabled = view.Selection.Length > 0;
			menu.MenuItems.Add("Copy", (s, e) => view.CopyToClipboard()).Enabled = view.Selection.Length > 0;
			menu.MenuItems.Add("Paste", (s, e) => view.PasteFromClipboard());
			menu.MenuItems.Add("Delete", (s, e) => ReplaceSelection("")).Enabled = view.Selection.Length > 0;
			menu.MenuItems.Add("-");
			menu.MenuItems.Add("Select All", (s, e) => view.Selection.SelectAll());
			return menu;
		}

		#region Selection, caret and edits

		internal void SetSelection(int anchor, int caret)
		{
			AnchorOffset = Math.Max(0, Math.Min(anchor, document.Length));
			CaretOffset = Math.Max(0, Math.Min(caret, document.Length));
			EnsureCaretVisible();
			UpdateBracketHighlighting();
			Invalidate();
			UserInterfaceUpdate?.Invoke(this, EventArgs.Empty);
		}

		void UpdateBracketHighlighting()
		{
			bracketToken = matchingBracketToken = null;
			if (BracketHighlightingVisible && document.Language != null)
			{
				EditorViewBracketHighlightingEventArgs e = new EditorViewBracketHighlightingEventArgs(view);
				document.Language.OnSyntaxEditorViewBracketHighlightingUpdate(this, e);
				bracketToken = e.BracketToken;
				matchingBracketToken = e.MatchingBracketToken;
			}
		}

		internal void ReplaceSelection(string text)
		{
			text = Document.Normalize(text);
			int first = view.Selection.FirstOffset;
			document.ReplaceText(DocumentModificationType.TextInsert, first, view.Selection.Length, text);
			SetSelection(first + text.Length, first + text.Length);
		}

		internal void PasteOrDrop(IDataObject data, PasteDragDropSource source)
		{
			PasteDragDropEventArgs e = new PasteDragDropEventArgs(data, source);
			PasteDragDrop?.Invoke(this, e);
			if (!string.IsNullOrEmpty(e.Text))
				ReplaceSelection(e.Text);
		}

		void TypeChar(char c)
		{
			ReplaceSelection(c.ToString());
			KeyTypedEventArgs e = new KeyTypedEventArgs(c, ModifierKeys);
			KeyTyped?.Invoke(this, e);
			if (!e.Cancel && IntelliPrompt.MemberList.Visible)
				IntelliPrompt.MemberList.Typed(c);
			if (c == '.' && !IntelliPrompt.MemberList.Visible)
				Addons.DotNet.DotNetSyntaxLanguage.ShowMemberList(this, false);
		}

		void Document_TextChanged(int offset, int removed, int inserted)
		{
			AnchorOffset = Shift(AnchorOffset, offset, removed, inserted);
			CaretOffset = Shift(CaretOffset, offset, removed, inserted);
			Invalidate();
			pauseTimer.Stop();
			pauseTimer.Start();
		}

		// The user interface is updated when the selection changes, and once more when typing has paused for a second,
		// so that what was put off while the user typed (a parse) catches up with the text.
		void PauseTimer_Tick(object sender, EventArgs e)
		{
			pauseTimer.Stop();
			UserInterfaceUpdate?.Invoke(this, EventArgs.Empty);
		}

		// Marks change when a parse completes, on the parser's thread too: the editor repaints once on its own thread.
		void Document_SpanIndicatorsChanged()
		{
			if (repaintPosted || !IsHandleCreated || IsDisposed)
				return;
			repaintPosted = true;
			BeginInvoke((Action)(() =>
			{
				repaintPosted = false;
				Invalidate();
			}));
		}

		internal static int Shift(int position, int offset, int removed, int inserted)
		{
			if (position >= offset + removed)
				return position + inserted - removed;
			return position > offset ? offset + inserted : position;
		}

		#endregion

		#region Keyboard, mouse, drops

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Tab:
				case Keys.Enter:
				case Keys.Escape:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			KeyTyping?.Invoke(this, new KeyTypingEventArgs(e.KeyData));
			e.SuppressKeyPress = e.Control || e.KeyCode == Keys.Enter || e.KeyCode == Keys.Back || e.KeyCode == Keys.Tab || e.KeyCode == Keys.Escape;
			if (IntelliPrompt.MemberList.Visible && IntelliPrompt.MemberList.HandleKey(e.KeyData))
				return;
			DocumentLineCollection lines = document.Lines;
			DocumentPosition position = document.OffsetToPosition(CaretOffset);
			int page = Math.Max(1, VisibleLines - 1);
			switch (e.KeyData & ~Keys.Shift)
			{
				case Keys.Left: MoveCaret(CaretOffset - 1, e.Shift); break;
				case Keys.Right: MoveCaret(CaretOffset + 1, e.Shift); break;
				case Keys.Up: MoveCaret(document.PositionToOffset(new DocumentPosition(position.Line - 1, position.Character)), e.Shift); break;
				case Keys.Down: MoveCaret(document.PositionToOffset(new DocumentPosition(position.Line + 1, position.Character)), e.Shift); break;
				case Keys.PageUp: MoveCaret(document.PositionToOffset(new DocumentPosition(Math.Max(0, position.Line - page), position.Character)), e.Shift); break;
				case Keys.PageDown: MoveCaret(document.PositionToOffset(new DocumentPosition(position.Line + page, position.Character)), e.Shift); break;
				case Keys.Home: MoveCaret(lines[position.Line].StartOffset, e.Shift); break;
				case Keys.End: MoveCaret(lines[position.Line].EndOffset, e.Shift); break;
				case Keys.Control | Keys.Home: MoveCaret(0, e.Shift); break;
				case Keys.Control | Keys.End: MoveCaret(document.Length, e.Shift); break;
				case Keys.Control | Keys.A: view.Selection.SelectAll(); break;
				case Keys.Control | Keys.C: view.CopyToClipboard(); break;
				case Keys.Control | Keys.X: view.CutToClipboard(); break;
				case Keys.Control | Keys.V: view.PasteFromClipboard(); break;
				case Keys.Control | Keys.Z: document.UndoRedo.Undo(); break;
				case Keys.Control | Keys.Y: document.UndoRedo.Redo(); break;
				case Keys.Control | Keys.Space: Addons.DotNet.DotNetSyntaxLanguage.ShowMemberList(this, true); break;
				case Keys.Back:
					if (view.Selection.Length == 0 && CaretOffset > 0)
						SetSelection(CaretOffset - 1, CaretOffset);
					ReplaceSelection("");
					break;
				case Keys.Delete:
					if (view.Selection.Length == 0 && CaretOffset < document.Length)
						SetSelection(CaretOffset, CaretOffset + 1);
					ReplaceSelection("");
					break;
				case Keys.Enter:
					string line = lines[position.Line].Text;
					int indent = 0;
					while (IndentType != IndentType.None && indent < line.Length && indent < position.Character && (line[indent] == ' ' || line[indent] == '\t'))
						indent++;
					ReplaceSelection("\n" + line.Substring(0, indent));
					break;
				case Keys.Tab:
					if (document.OffsetToPosition(AnchorOffset).Line != position.Line)
						RaiseCommand(e.Shift ? (EditCommand)new OutdentCommand() : new IndentCommand());
					else
						TypeChar('\t');
					break;
			}
		}

		void MoveCaret(int offset, bool extend)
		{
			SetSelection(extend ? AnchorOffset : offset, offset);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.KeyChar >= ' ' && e.KeyChar != (char)127)
			{
				TypeChar(e.KeyChar);
				e.Handled = true;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			IntelliPrompt.MemberList.Hide();
			if (e.Button == MouseButtons.Left)
			{
				int offset = HitTest(e.Location);
				SetSelection((ModifierKeys & Keys.Shift) != 0 ? AnchorOffset : offset, offset);
				selecting = true;
			}
			else if (e.Button == MouseButtons.Right)
			{
				ContextMenuRequested?.Invoke(this, new ContextMenuRequestEventArgs(e.Location));
				if (DefaultContextMenuEnabled)
					GetDefaultContextMenu().Show(this, e.Location);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int offset = HitTest(e.Location);
			if (selecting && e.Button == MouseButtons.Left)
				SetSelection(AnchorOffset, offset);
			if (offset != hoverOffset)
			{
				hoverOffset = offset;
				toolTip.Hide(this);
				ResetMouseEventArgs();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			selecting = false;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			firstLine = Math.Max(0, Math.Min(document.Lines.Count - 1, firstLine - e.Delta / 120 * 3));
			Invalidate();
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			Point point = PointToClient(MousePosition);
			EditorViewMouseEventArgs args = new EditorViewMouseEventArgs(new HitTestResult(HitTest(point)));
			ViewMouseHover?.Invoke(this, args);
			if (!string.IsNullOrEmpty(args.ToolTipText))
				toolTip.Show(args.ToolTipText, this, point.X + 12, point.Y + LineHeight);
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);
			e.Effect = e.Data.GetDataPresent(DataFormats.Text) || e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			int offset = HitTest(PointToClient(new Point(e.X, e.Y)));
			SetSelection(offset, offset);
			PasteOrDrop(e.Data, PasteDragDropSource.DragDrop);
		}

		#endregion

		#region Layout and painting

		internal int LineHeight
		{
			get
			{
				Measure();
				return lineHeight;
			}
		}

		int VisibleLines
		{
			get { return Math.Max(1, ClientSize.Height / LineHeight); }
		}

		int MarginWidth
		{
			get { return lineNumberMarginVisible ? (int)(charWidth * (document.Lines.Count.ToString().Length + 2)) : 4; }
		}

		void Measure()
		{
			if (textFont != null)
				return;
			textFont = new Font(FontFamily.GenericMonospace, Font.Size);
			Size size = TextRenderer.MeasureText("MMMMMMMMMM", textFont, Size.Empty, TextFormatFlags.NoPadding);
			charWidth = Math.Max(1f, size.Width / 10f);
			lineHeight = Math.Max(1, size.Height);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			textFont = null;
			Invalidate();
		}

		void EnsureCaretVisible()
		{
			int line = document.OffsetToPosition(CaretOffset).Line;
			if (line < firstLine)
				firstLine = line;
			else if (line >= firstLine + VisibleLines)
				firstLine = line - VisibleLines + 1;
		}

		// The display column of an offset of a line: tabs run to the next tab stop.
		int Column(DocumentLine line, int offset)
		{
			return EditCommand.Width(line.Text, offset - line.StartOffset);
		}

		internal Point OffsetToPoint(int offset)
		{
			Measure();
			DocumentPosition position = document.OffsetToPosition(offset);
			DocumentLine line = document.Lines[position.Line];
			return new Point(MarginWidth + (int)(Column(line, offset) * charWidth), (position.Line - firstLine) * lineHeight);
		}

		int HitTest(Point point)
		{
			Measure();
			DocumentLineCollection lines = document.Lines;
			DocumentLine line = lines[Math.Max(0, Math.Min(lines.Count - 1, firstLine + point.Y / lineHeight))];
			int offset = line.StartOffset;
			while (offset < line.EndOffset && MarginWidth + (Column(line, offset) + Column(line, offset + 1)) * charWidth / 2 < point.X)
				offset++;
			return offset;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Measure();
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			DocumentLineCollection lines = document.Lines;
			TokenCollection tokens = document.Tokens;
			int margin = MarginWidth, selectionStart = view.Selection.FirstOffset, selectionEnd = selectionStart + view.Selection.Length;
			for (int i = firstLine; i < lines.Count && i <= firstLine + VisibleLines; i++)
			{
				DocumentLine line = lines[i];
				int y = (i - firstLine) * lineHeight;
				Fill(g, line.BackColor, margin, y, ClientSize.Width - margin);
				if (lineNumberMarginVisible)
					TextRenderer.DrawText(g, (i + 1).ToString(), textFont, new Point(0, y), Color.Teal, TextFormatFlags.NoPadding);
				for (int t = tokens.IndexAtOffset(line.StartOffset); t < tokens.Count && tokens[t].StartOffset < line.EndOffset; t++)
				{
					IToken token = tokens[t];
					Color fore, back;
					Document.GetColors(token, out fore, out back);
					if (token == bracketToken || token == matchingBracketToken)
					{
						HighlightingStyle bracketStyle = document.Language.HighlightingStyles["BracketHighlightingStyle"];
						back = bracketStyle != null ? bracketStyle.BackColor : Color.LightGreen;
					}
					DrawSpan(g, line, Math.Max(token.StartOffset, line.StartOffset), Math.Min(token.EndOffset, line.EndOffset), y, back, fore.IsEmpty ? ForeColor : fore);
				}
				int from = Math.Max(selectionStart, line.StartOffset), to = Math.Min(selectionEnd, line.EndOffset);
				if (from < to)
					DrawSpan(g, line, from, to, y, RendererResolved.SelectionFocusedBackColor, RendererResolved.SelectionFocusedForeColor);
				foreach (SpanIndicatorLayer layer in document.SpanIndicatorLayers)
				{
					if (!layer.Visible)
						continue;
					foreach (SpanIndicator indicator in layer)
					{
						from = Math.Max(indicator.TextRange.StartOffset, line.StartOffset);
						to = Math.Min(indicator.TextRange.EndOffset, line.EndOffset);
						if (from >= to)
							continue;
						int x1 = margin + (int)(Column(line, from) * charWidth), x2 = margin + (int)(Column(line, to) * charWidth);
						CompilerErrorSpanIndicator error = indicator as CompilerErrorSpanIndicator;
						HighlightingStyleSpanIndicator highlight = indicator as HighlightingStyleSpanIndicator;
						if (error != null)
						{
							using (Pen pen = new Pen(error.UnderlineColor))
								g.DrawLine(pen, x1, y + lineHeight - 1, x2, y + lineHeight - 1);
						}
						else if (highlight != null)
						{
							DrawSpan(g, line, from, to, y, highlight.HighlightingStyle.BackColor, highlight.HighlightingStyle.ForeColor);
						}
					}
				}
			}
			if (Focused)
			{
				Point caret = OffsetToPoint(CaretOffset);
				g.DrawLine(SystemPens.WindowText, caret.X, caret.Y, caret.X, caret.Y + lineHeight);
			}
			base.OnPaint(e);
		}

		void Fill(Graphics g, Color color, int x, int y, int width)
		{
			if (color.IsEmpty || color.A == 0)
				return;
			using (SolidBrush brush = new SolidBrush(color))
				g.FillRectangle(brush, x, y, width, lineHeight);
		}

		void DrawSpan(Graphics g, DocumentLine line, int from, int to, int y, Color back, Color fore)
		{
			if (from >= to)
				return;
			int startColumn = Column(line, from), endColumn = Column(line, to);
			int x = MarginWidth + (int)(startColumn * charWidth);
			Fill(g, back, x, y, (int)((endColumn - startColumn) * charWidth));
			// Each character in its own column: drawn as one text, the font's ligatures ("fi") would make it narrower than its columns
			string text = EditCommand.ExpandTabs(document.GetSubstring(from, to - from), startColumn);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != ' ')
					TextRenderer.DrawText(g, text[i].ToString(), textFont, new Point(MarginWidth + (int)((startColumn + i) * charWidth), y), fore, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				toolTip.Dispose();
				pauseTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
