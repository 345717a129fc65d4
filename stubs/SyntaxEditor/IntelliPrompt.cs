// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	public class IntelliPrompt
	{
		internal IntelliPrompt(SyntaxEditor editor)
		{
			MemberList = new IntelliPromptMemberList(editor);
		}

		public IntelliPromptMemberList MemberList { get; private set; }
	}

	public class IntelliPromptMemberListItem
	{
		public IntelliPromptMemberListItem(string text, int imageIndex)
			: this(text, imageIndex, null, null, null)
		{
		}

		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string preText, string postText)
		{
			Text = text;
			PreText = preText;
			PostText = postText;
		}

		internal string Text { get; private set; }
		internal string PreText { get; private set; }
		internal string PostText { get; private set; }

		public override string ToString()
		{
			return Text;
		}
	}

	// The characters that may be typed while the member list stays open (besides letters and digits).
	public class CharClass
	{
		readonly List<char> chars = new List<char>();

		internal CharClass()
		{
		}

		public bool Contains(char c)
		{
			return chars.Contains(c);
		}

		public void Add(char c)
		{
			chars.Add(c);
		}
	}

	// The completion list: a list box below the caret over the items the code adds. Committing an item replaces
	// what was typed since Show with the item's pre-text (or its text) and puts its post-text after the caret.
	public class IntelliPromptMemberList
	{
		readonly SyntaxEditor editor;
		readonly List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
		readonly ListBox listBox = new ListBox();
		int startOffset;

		internal IntelliPromptMemberList(SyntaxEditor editor)
		{
			this.editor = editor;
			AllowedCharacters = new CharClass();
			listBox.Visible = false;
			listBox.IntegralHeight = false;
			listBox.DoubleClick += (s, e) => Commit();
			editor.Controls.Add(listBox);
		}

		public ImageList ImageList { get; set; }
		public bool Sorted { get; set; }
		public CharClass AllowedCharacters { get; private set; }

		public bool Visible
		{
			get { return listBox.Visible; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public void Clear()
		{
			items.Clear();
		}

		public void Add(IntelliPromptMemberListItem item)
		{
			items.Add(item);
		}

		public void Show()
		{
			Show(editor.Caret.Offset);
		}

		// Shows the list for what is typed from startOffset on (empty at the caret).
		internal void Show(int startOffset)
		{
			if (Sorted)
				items.Sort((a, b) => string.CompareOrdinal(a.Text, b.Text));
			listBox.Items.Clear();
			listBox.Items.AddRange(items.ToArray());
			if (items.Count == 0)
				return;
			this.startOffset = startOffset;
			Point caret = editor.OffsetToPoint(startOffset);
			listBox.SetBounds(caret.X, caret.Y + editor.LineHeight, 260, Math.Min(items.Count, 8) * listBox.ItemHeight + 4);
			listBox.SelectedIndex = 0;
			listBox.Visible = true;
			listBox.BringToFront();
			Narrow();
		}

		internal void Hide()
		{
			listBox.Visible = false;
		}

		// Keys that the open list takes: moving in the list, committing, closing.
		internal bool HandleKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
					listBox.SelectedIndex = Math.Max(0, Math.Min(listBox.Items.Count - 1, listBox.SelectedIndex + (keyData == Keys.Up ? -1 : 1)));
					return true;
				case Keys.Enter:
				case Keys.Tab:
					Commit();
					return true;
				case Keys.Escape:
					Hide();
					return true;
			}
			return false;
		}

		// After a typed character: narrow the selection to what was typed, or close.
		internal void Typed(char c)
		{
			int caret = editor.Caret.Offset;
			if (caret < startOffset || !(Document.IsWordChar(c) || AllowedCharacters.Contains(c)))
			{
				Hide();
				return;
			}
			Narrow();
		}

		// Selects the first item that starts with what was typed.
		void Narrow()
		{
			string typed = editor.Document.GetSubstring(startOffset, editor.Caret.Offset - startOffset);
			int index = items.FindIndex(i => i.Text.StartsWith(typed, StringComparison.OrdinalIgnoreCase));
			if (index >= 0)
				listBox.SelectedIndex = index;
		}

		void Commit()
		{
			IntelliPromptMemberListItem item = listBox.SelectedItem as IntelliPromptMemberListItem;
			Hide();
			if (item == null)
				return;
			string before = item.PreText ?? item.Text;
			int caret = Math.Max(startOffset, editor.Caret.Offset);
			editor.Document.ReplaceText(DocumentModificationType.TextInsert, startOffset, caret - startOffset, before + (item.PostText ?? ""));
			editor.Caret.Offset = startOffset + before.Length;
			editor.Focus();
		}
	}
}
