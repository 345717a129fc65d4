// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	public class FindReplaceOptions
	{
		public string FindText { get; set; }
		public bool SearchUp { get; set; }
	}

	public class FindReplaceResult
	{
		internal FindReplaceResult(TextRange textRange)
		{
			TextRange = textRange;
		}

		public TextRange TextRange { get; private set; }
	}

	public class FindReplaceResultSet
	{
		readonly List<FindReplaceResult> results = new List<FindReplaceResult>();

		internal FindReplaceResultSet()
		{
		}

		public int Count
		{
			get { return results.Count; }
		}

		public FindReplaceResult this[int index]
		{
			get { return results[index]; }
		}

		internal void Add(FindReplaceResult result)
		{
			results.Add(result);
		}
	}

	// Finds the next occurrence of the text (any case) from an offset, or the previous one searching up;
	// the search wraps around the document.
	public class FindReplace
	{
		readonly Document document;

		internal FindReplace(Document document)
		{
			this.document = document;
		}

		public FindReplaceResultSet Find(FindReplaceOptions options, int startOffset)
		{
			FindReplaceResultSet results = new FindReplaceResultSet();
			string find = options.FindText, text = document.Text;
			if (string.IsNullOrEmpty(find) || find.Length > text.Length)
				return results;
			// This stub always matches case-insensitively and reads only FindText and SearchUp,
			// unlike SyntaxEditor, whose FindReplaceOptions also has MatchCase and MatchWholeWord
			// settings that the search honours.
			StringComparison comparison = StringComparison.OrdinalIgnoreCase;
			int index;
			if (options.SearchUp)
			{
				index = startOffset > 0 ? text.LastIndexOf(find, Math.Min(startOffset, text.Length) - 1, comparison) : -1;
				if (index < 0)
					index = text.LastIndexOf(find, comparison);
			}
			else
			{
				index = text.IndexOf(find, Math.Min(startOffset, text.Length), comparison);
				if (index < 0)
					index = text.IndexOf(find, comparison);
			}
			if (index >= 0)
				results.Add(new FindReplaceResult(new TextRange(index, index + find.Length)));
			return results;
		}
	}

	// The find/replace dialog: find next, replace, replace all over the editor's document.
	public class FindReplaceForm : Form
	{
		readonly SyntaxEditor editor;
		readonly FindReplaceOptions options;
		readonly TextBox findBox = new TextBox(), replaceBox = new TextBox();
		readonly CheckBox searchUpBox = new CheckBox { Text = "Search up" };
		readonly Label status = new Label();

		public FindReplaceForm(SyntaxEditor editor, FindReplaceOptions options)
		{
			this.editor = editor;
			this.options = options;
			Text = "Find and Replace";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ClientSize = new Size(380, 130);
			findBox.Text = options.FindText ?? "";
			searchUpBox.Checked = options.SearchUp;
			Add(new Label { Text = "Find what:" }, 10, 12, 80);
			Add(findBox, 90, 10, 180);
			Add(new Label { Text = "Replace with:" }, 10, 42, 80);
			Add(replaceBox, 90, 40, 180);
			Add(searchUpBox, 90, 70, 180);
			Add(status, 10, 100, 260);
			Add(Button("Find Next", (s, e) => FindNext()), 280, 10, 90);
			Add(Button("Replace", (s, e) => Replace()), 280, 40, 90);
			Add(Button("Replace All", (s, e) => ReplaceAll()), 280, 70, 90);
			Button close = Button("Close", (s, e) => Close());
			Add(close, 280, 100, 90);
			CancelButton = close;
		}

		void Add(Control control, int x, int y, int width)
		{
			control.SetBounds(x, y, width, 23);
			Controls.Add(control);
		}

		static Button Button(string text, EventHandler click)
		{
			Button button = new Button { Text = text };
			button.Click += click;
			return button;
		}

		bool FindNext()
		{
			options.FindText = findBox.Text;
			options.SearchUp = searchUpBox.Checked;
			Selection selection = editor.SelectedView.Selection;
			FindReplaceResultSet results = editor.Document.FindReplace.Find(options, options.SearchUp ? selection.FirstOffset : selection.FirstOffset + selection.Length);
			status.Text = results.Count > 0 ? "" : "The text was not found.";
			if (results.Count > 0)
				selection.TextRange = results[0].TextRange;
			return results.Count > 0;
		}

		bool SelectionMatches()
		{
			Selection selection = editor.SelectedView.Selection;
			return selection.Length > 0 && string.Equals(editor.Document.GetSubstring(selection.FirstOffset, selection.Length), findBox.Text, StringComparison.OrdinalIgnoreCase);
		}

		void Replace()
		{
			if (SelectionMatches())
			{
				Selection selection = editor.SelectedView.Selection;
				int start = selection.FirstOffset;
				editor.Document.ReplaceText(DocumentModificationType.TextInsert, start, selection.Length, replaceBox.Text);
				selection.TextRange = new TextRange(start, start + replaceBox.Text.Length);
			}
			FindNext();
		}

		void ReplaceAll()
		{
			FindReplaceOptions forward = new FindReplaceOptions { FindText = findBox.Text };
			int count = 0, offset = 0;
			while (true)
			{
				FindReplaceResultSet results = editor.Document.FindReplace.Find(forward, offset);
				if (results.Count == 0 || results[0].TextRange.StartOffset < offset)
					break;
				int start = results[0].TextRange.StartOffset;
				editor.Document.ReplaceText(DocumentModificationType.TextInsert, start, forward.FindText.Length, replaceBox.Text);
				offset = start + replaceBox.Text.Length;
				count++;
			}
			status.Text = count + " occurrence(s) replaced.";
		}
	}
}
