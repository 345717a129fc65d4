// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
	public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);
	public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);
	public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);
	public delegate void ContextMenuRequestEventHandler(object sender, ContextMenuRequestEventArgs e);
	public delegate void EditorViewMouseEventHandler(object sender, EditorViewMouseEventArgs e);

	// A key about to be handled by the editor.
	public class KeyTypingEventArgs : EventArgs
	{
		internal KeyTypingEventArgs(Keys keyData)
		{
			KeyData = keyData;
		}

		public Keys KeyData { get; private set; }
	}

	// A character just typed into the document; KeyData holds the modifier keys. Cancel keeps an open member
	// list from taking the character.
	public class KeyTypedEventArgs : EventArgs
	{
		internal KeyTypedEventArgs(char keyChar, Keys keyData)
		{
			KeyChar = keyChar;
			KeyData = keyData;
		}

		public char KeyChar { get; private set; }
		public Keys KeyData { get; private set; }
		public bool Cancel { get; set; }
	}

	public enum PasteDragDropSource
	{
		Paste,
		DragDrop
	}

	// Data about to be pasted or dropped; Text is what gets inserted.
	public class PasteDragDropEventArgs : EventArgs
	{
		internal PasteDragDropEventArgs(IDataObject dataObject, PasteDragDropSource source)
		{
			DataObject = dataObject;
			Source = source;
			if (dataObject.GetDataPresent(DataFormats.Text))
				Text = Convert.ToString(dataObject.GetData(DataFormats.Text));
		}

		public IDataObject DataObject { get; private set; }
		public PasteDragDropSource Source { get; private set; }
		public string Text { get; set; }
	}

	public class ContextMenuRequestEventArgs : EventArgs
	{
		internal ContextMenuRequestEventArgs(Point menuLocation)
		{
			MenuLocation = menuLocation;
		}

		public Point MenuLocation { get; private set; }
	}

	public class HitTestResult
	{
		internal HitTestResult(int offset)
		{
			Offset = offset;
		}

		public int Offset { get; private set; }
	}

	// The mouse over the text; a handler may set the tool tip to show.
	public class EditorViewMouseEventArgs : EventArgs
	{
		internal EditorViewMouseEventArgs(HitTestResult hitTestResult)
		{
			HitTestResult = hitTestResult;
		}

		public HitTestResult HitTestResult { get; private set; }
		public string ToolTipText { get; set; }
	}

	// Asks the language which bracket tokens to highlight for the caret of a view.
	public class EditorViewBracketHighlightingEventArgs : EventArgs
	{
		public EditorViewBracketHighlightingEventArgs(EditorView view)
		{
			View = view;
		}

		public EditorView View { get; private set; }
		public IToken BracketToken { get; set; }
		public IToken MatchingBracketToken { get; set; }
	}
}
