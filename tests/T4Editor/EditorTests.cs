/*
 * Drives the T4 template editor end to end through a T4Sitting. The sitting writes the named
 * template files, opens them in editor panes, and feeds keys, typed text, drops, menu actions and
 * dialog handlers to the SyntaxEditor control. Each test owns one sitting in a using block. A
 * dialog handler is registered with WhenModal before the call that shows the dialog, because a
 * modal dialog holds that call until it is answered. Checks that depend on the background parse go
 * through EditAfterAWhile and WaitFor, since errors, drop-downs and semantic data arrive later.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using QualeNo;
using qualeNo;
using Xunit;

namespace dratenix.Tests.T4Editor
{
	// The T4 editor's jobs, from the start: the Visual Studio stand-in opens a template in the editor the package registers.
	[Collection("T4Editor")]
	public class EditorTests
	{
		[Fact]
		public void OpensATemplateAndSavesIt()
		{
			using (var sitting = new T4Sitting("Demo.tt", "<#@ template language=\"C#\" #>\r\nHello <#= 1 #>\r\n"))
			{
				EditorPane pane = sitting.Open("Demo.tt");
				Assert.Equal("<#@ template language=\"C#\" #>\nHello <#= 1 #>\n", pane.editorControl.editor1.Document.Text);

				// The caret goes just before "Hello", so the typed "Say " lands in front of it.
				pane.editorControl.editor1.Caret.Offset = pane.editorControl.editor1.Document.Text.IndexOf("Hello");
				T4Sitting.Type(pane.editorControl.editor1, "Say ");
				Form window = sitting.Host.MainWindow;
				// Ctrl+S is sent to the main window, not the editor, and the result is read from
				// the file on disk.
				T4Sitting.Key(window, Keys.Control | Keys.S);
				Assert.Equal("<#@ template language=\"C#\" #>\r\nSay Hello <#= 1 #>\r\n", File.ReadAllText(sitting.Path("Demo.tt")));

				// Closing the window of a changed document asks: Yes saves the change.
				T4Sitting.Type(pane.editorControl.editor1, "now ");
				// The caret is still after "Say ", so "now " goes between the two words; the
				// handler answers Yes to the prompt that Close raises.
				T4Sitting.WhenModal<Form>(box => box.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick(), window);
				window.Close();
				Assert.False(window.Visible);
				Assert.Equal("<#@ template language=\"C#\" #>\r\nSay now Hello <#= 1 #>\r\n", File.ReadAllText(sitting.Path("Demo.tt")));
			}
		}

		[Fact]
		public void CompletesBlocksThenDirectivesThenAttributesWhileTyping()
		{
			// The document loads as "Hello\n", so the caret is put at offset 6, the end.
			using (var sitting = new T4Sitting("Demo.tt", "Hello\r\n"))
			{
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				editor.Caret.Offset = editor.Document.Length;

				T4Sitting.Type(editor, "<");
				// Typing "<" lists the four block openers in order; three Downs move from "<#" to
				// "<#@", and Enter replaces the typed "<" with a whole directive.
				Assert.Equal(new[] { "<#", "<#+", "<#=", "<#@" }, T4Sitting.MemberList(editor));
				T4Sitting.Key(editor, Keys.Down);
				T4Sitting.Key(editor, Keys.Down);
				T4Sitting.Key(editor, Keys.Down);
				T4Sitting.Key(editor, Keys.Enter);
				Assert.Equal("Hello\n<#@ #>", editor.Document.Text);

				// The next space and "te" turn into " template" ahead of the existing " #>", which
				// shows the caret was left right after "<#@".
				T4Sitting.Type(editor, " ");
				Assert.Equal(new[] { "assembly", "import", "include", "output", "parameter", "template" }, T4Sitting.MemberList(editor));
				T4Sitting.Type(editor, "te");
				T4Sitting.Key(editor, Keys.Enter);
				Assert.Equal("Hello\n<#@ template #>", editor.Document.Text);

				// After a directive name, a space lists that directive's attributes with sample
				// values.
				T4Sitting.Type(editor, " ");
				Assert.Contains("language=\"C#\"", T4Sitting.MemberList(editor));
				Assert.Contains("hostSpecific=\"true\"", T4Sitting.MemberList(editor));
			}
		}

		// Each directive offers the attributes it still lacks; inside a block nothing is offered.
		[Theory]
		[InlineData("<#@ template language=\"C#\" | #>", "debug=\"true\"|hostSpecific=\"true\"|inherits=\"Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation\"")]
		[InlineData("<#@ output extension=\".cs\" | #>", "encoding=\"ASCII\"|encoding=\"UNICODE\"|encoding=\"UTF8\"")]
		[InlineData("<#@ assembly | #>", "name=\"\"|name=\"System.Core.dll\"|name=\"System.dll\"")]
		[InlineData("<#@ assembly name=\"System\" | #>", "")]
		[InlineData("<#@ import | #>", "namespace=\"\"|namespace=\"System\"|namespace=\"System.Diagnostics\"|namespace=\"System.Linq\"|namespace=\"System.Xml.Linq\"")]
		[InlineData("<#@ parameter type=\"int\" | #>", "name=\"\"")]
		[InlineData("<#@ include | #>", "file=\"\"")]
		[InlineData("<# var x = 1;| #>", "")]
		public void OffersTheAttributesADirectiveLacks(string template, string offered)
		{
			// The '|' only marks the caret and is stripped from the file; it is the single one, so
			// its index is also the caret offset in the stripped text. For "<#@ assembly | #>" the
			// offset is 13, between two spaces.
			using (var sitting = new T4Sitting("Demo.tt", template.Replace("|", "")))
			{
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				editor.Caret.Offset = template.IndexOf('|');

				T4Sitting.Type(editor, " ");

				// The list is sorted ordinally and joined with '|', so an empty list matches "".
				Assert.Equal(offered, string.Join("|", T4Sitting.MemberList(editor).OrderBy(i => i, StringComparer.Ordinal)));
			}
		}

		[Fact]
		public void MatchesTheBracketsOfABlock()
		{
			string text = "<#= Name #> Hello\n<#@ import namespace=\"System\" #>";
			using (var sitting = new T4Sitting("Demo.tt", text))
			{
				// Two private SyntaxEditor fields hold the highlighted bracket and its match; the
				// local function reads each one's start offset through reflection.
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				// The brackets that the editor highlights for the caret
				int[] Highlighted() => new[] { "bracketToken", "matchingBracketToken" }.Select(name => ((IToken)typeof(SyntaxEditor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor)).StartOffset).ToArray();

				T4Sitting.Key(editor, Keys.Control | Keys.Home);
				// The caret at 0 sits on "<#=", and the first "#>" starts at 9: "<#= Name " is
				// nine characters.
				Assert.Equal(new[] { 0, text.IndexOf("#>") }, Highlighted());
				T4Sitting.Key(editor, Keys.Control | Keys.End);
				// Ctrl+End and two Lefts put the caret at the start of the last "#>", which pairs
				// with the "<#@" before it.
				T4Sitting.Key(editor, Keys.Left);
				T4Sitting.Key(editor, Keys.Left);
				Assert.Equal(new[] { text.IndexOf("<#@"), text.LastIndexOf("#>") }, Highlighted());
			}
		}

		// The parse after an edit: unbalanced brackets are an error; an assembly outside the FREE edition's list is a warning;
		// a C# or VB syntax error in a block is an error at its template line and column (in a VB class feature block, the
		// only one).
		[Fact]
		public void ParsesTheTemplateWithItsErrorsToTheErrorList()
		{
			// Demo.tt has five openings and four closings, an assembly outside the edition's list
			// and a bad expression. Vb.tt has one VB error in its class feature block.
			using (var sitting = new T4Sitting("Demo.tt", "<#@ assembly name=\"Foo.Bar\" #>\n<#@ assembly name=\"System.Core\" #>\nHello <#= 1 #> <# int x = ; #>\n<# if (true) {\n",
				"Vb.tt", "<#@ template language=\"VB\" #>\nHello <#= Twice(1) #>\n<#+ Function Twice(x As Integer) As Integer\n    Return x * 2 2\nEnd Function #>\n"))
			{
				// The error list items give line and column counted from zero, so one is added to
				// each; "1,1" is the first character of the template.
				string[] ErrorsAt() => sitting.Host.ErrorList.Select(i => { i.get_Text(out string text); i.Line(out int line); i.Column(out int column); return $"{line + 1},{column + 1}: {text}"; }).ToArray();
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				// Errors come from the background parse after an edit, so the assertions wait
				// instead of reading the list at once.
				T4Sitting.EditAfterAWhile(editor, "x");

				Assert.True(T4Sitting.WaitFor(() => sitting.Errors.Length == 3), string.Join("\n", sitting.Errors));
				Assert.Contains("1,1: The number of opening brackets ('<#') does not match the number of closing brackets ('#>')", ErrorsAt());
				Assert.Contains("1,1: IntelliSense is not available for assembly 'Foo.Bar' in the FREE EDITION. Please consider buying PRO EDITION from pro-edition.example", ErrorsAt());
				Assert.Contains("3,27: Invalid expression term ';'", ErrorsAt());

				T4Sitting.EditAfterAWhile(sitting.Open("Vb.tt").editorControl.editor1, " ");
				Assert.True(T4Sitting.WaitFor(() => ErrorsAt().Contains("4,18: End of statement expected.")), string.Join("\n", sitting.Errors));
				// Demo.tt's three items stay in the list, and the VB error makes four.
				Assert.Equal(4, sitting.Errors.Length);
			}
		}

		[Fact]
		public void NavigatesFromAnErrorListItem()
		{
			// The template yields two items: the assembly warning and the invalid expression.
			using (var sitting = new T4Sitting("Demo.tt", "<#@ assembly name=\"Foo\" #>\n<# int x = ; #>\n"))
			{
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				editor.Caret.Offset = editor.Document.Length;
				T4Sitting.EditAfterAWhile(editor, "x");
				Assert.True(T4Sitting.WaitFor(() => sitting.Errors.Length == 2), string.Join("\n", sitting.Errors));
				editor.Caret.Offset = 0;

				// Navigate is given the item's position counted from one, hence the +1 on the
				// zero-based index.
				sitting.Host.Navigate(Array.FindIndex(sitting.Errors, e => e.StartsWith("Invalid expression term")) + 1);
				Assert.Equal(editor.Document.Text.IndexOf(';'), editor.Caret.Offset);
				// The edition warning does not move the caret; the host logs that it navigates to
				// a web page.
				sitting.Host.Navigate(Array.FindIndex(sitting.Errors, e => e.StartsWith("IntelliSense")) + 1);
				Assert.Contains("Navigate: http://shop.example/buy", sitting.Host.Log);
			}
		}

		[Fact]
		public void ContextMenuRunsTheLineCommandsOnTheSelection()
		{
			using (var sitting = new T4Sitting("Demo.tt", "a\n\tb\n  c\n"))
			{
				EditorControl control = sitting.Open("Demo.tt").editorControl;
				SyntaxEditor editor = control.editor1;
				string Run(string handler)
				{
					// The selection is reset before each command because each command changes the
					// text length. It runs from 0 to the last '\n', covering all three lines but
					// not the final line break.
					editor.SelectedView.Selection.TextRange = new TextRange(0, editor.Document.Text.LastIndexOf('\n'));
					T4Sitting.MenuAction(control, handler);
					return editor.Document.Text;
				}

				// Each command works on the previous result, so each following pair brings the
				// text back to the original.
				Assert.Equal("//a\n//\tb\n//  c\n", Run("Comment"));
				Assert.Equal("a\n\tb\n  c\n", Run("UnComment"));
				// Indent puts one tab before each line, ahead of any existing indentation.
				Assert.Equal("\ta\n\t\tb\n\t  c\n", Run("Indent"));
				Assert.Equal("a\n\tb\n  c\n", Run("Outdent"));
				// TabToSpaces turns the tab into four spaces and leaves the two spaces of "  c"
				// alone. SpacesToTabs then turns those four back into a tab, and the two-space run
				// still stays.
				Assert.Equal("a\n    b\n  c\n", Run("TabToSpaces"));
				Assert.Equal("a\n\tb\n  c\n", Run("SpacesToTabs"));
			}
		}

		[Fact]
		public void CopiesTheSelectionAsHtml()
		{
			// The range 2..14 is "<b> & public": the markup characters are escaped and the keyword
			// gets its color.
			using (var sitting = new T4Sitting("Demo.tt", "x <b> & public\n"))
			{
				EditorControl control = sitting.Open("Demo.tt").editorControl;
				control.editor1.SelectedView.Selection.TextRange = new TextRange(2, 14);

				T4Sitting.MenuAction(control, "CopyAsHTML");

				Assert.Equal("<div style=\"background-color:white\">&lt;b&gt; &amp; <span style=\"color:Blue\">public</span></div>", Clipboard.GetText());
			}
		}

		// The gallery (DragAndDropActions.xml) lists the entries for the file's extension; a built-in entry goes in at once.
		// An entry edited and saved in the gallery is in the gallery that opens again.
		[Fact]
		public void InsertsCodeFromTheGallery()
		{
			using (var sitting = new T4Sitting("Demo.tt", "\n"))
			{
				EditorControl control = sitting.Open("Demo.tt").editorControl;
				var listed = new System.Collections.Generic.List<int>();
				// Choose registers a handler for the next gallery dialog that records how many
				// entries it lists, selects one and presses Insert; the optional form is passed on
				// to WhenModal.
				void Choose(int index, Form closing = null) => T4Sitting.WhenModal<AddCodeDialog>(dialog =>
				{
					listed.Add(dialog.NodesToDisplay.Count);
					dialog.Controls.OfType<ListBox>().Single().SelectedIndex = index;
					dialog.Controls.OfType<Button>().Single(b => b.Text == "Insert").PerformClick();
				}, closing);

				// The outer handler edits entry 1 and registers Choose before pressing Save, so
				// the gallery that Save opens is answered by Choose.
				T4Sitting.WhenModal<AddCodeDialog>(dialog =>
				{
					listed.Add(dialog.NodesToDisplay.Count);
					dialog.Controls.OfType<ListBox>().Single().SelectedIndex = 1;
					dialog.Controls.OfType<TextBox>().Single().Text = "<# Load(\"%rel_file_name%\"); #>";
					Choose(1, dialog);
					dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
				});
				T4Sitting.MenuAction(control, "InsertCodeFromGallery");
				// Both galleries list six entries for a .tt file.
				Assert.Equal(new[] { 6, 6 }, listed);
				// The inserted text is what Choose's Insert put in the document.
				Assert.Equal("<# Load(\"%FileName%\"); #>\n", control.editor1.Document.Text);

				// Cancelled, the gallery leaves the selected text as it is.
				control.editor1.SelectedView.Selection.SelectAll();
				// Cancel closes the gallery with the whole text selected, and the text must stay
				// unchanged.
				T4Sitting.WhenModal<AddCodeDialog>(dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "Cancel").PerformClick());
				T4Sitting.MenuAction(control, "InsertCodeFromGallery");
				Assert.Equal("<# Load(\"%FileName%\"); #>\n", control.editor1.Document.Text);

				Choose(0);
				// For an .xml file the gallery lists two entries; entry 0 yields code that loads
				// the file through its relative path.
				string xml = EditorControl.ShowGalleryForFile(control.editor1, sitting.Path("Data.xml"));
				Assert.Equal(2, listed.Last());
				Assert.Contains("XDocument.Load(this.Host.ResolvePath(\"./Data.xml\"));", xml);

				// No handler is registered for this call, and the result is the include directive
				// for the file's relative path.
				Assert.Equal("<#@ include file=\"./Common.ttinclude\" #>", EditorControl.ShowGalleryForFile(control.editor1, sitting.Path("Common.ttinclude")));
			}
		}

		[Fact]
		public void DropsTextAsGalleryCodeAndFilesAsTheirPath()
		{
			using (var sitting = new T4Sitting("Demo.tt", "\n"))
			{
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;

				// The file path is dropped first, yet the later text drop ends up in front of it,
				// wrapped as a typeof expression.
				T4Sitting.Drop(editor, new DataObject(DataFormats.FileDrop, new[] { sitting.Path("Model.dratenix") }));
				T4Sitting.Drop(editor, new DataObject(DataFormats.Text, "System.Text.StringBuilder"));

				Assert.Equal("<#= typeof(System.Text.StringBuilder).FullName #>" + sitting.Path("Model.dratenix") + "\n", editor.Document.Text);
			}
		}

		[Fact]
		public void FindsInTheFindFormThenNextAndPreviousWithF3()
		{
			string text = "one two one two one two\n";
			using (var sitting = new T4Sitting("Demo.tt", text))
			{
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				// In the text, "two" starts at 4, 12 and 20, and the caret starts on the first
				// one.
				editor.Caret.Offset = 4;

				T4Sitting.WhenModal<FindReplaceForm>(form =>
				{
					Button findNext = form.Controls.OfType<Button>().Single(b => b.Text == "Find Next");
					findNext.PerformClick();
					findNext.PerformClick();
					form.Close();
				});
				// Exec returns whether the host handled the Find command; the form's two Find Next
				// presses leave the second "two", 12..15, selected.
				Assert.True(sitting.Host.Exec(T4Sitting.StandardCommands, T4Sitting.Find));
				Assert.Equal(new TextRange(12, 15), editor.SelectedView.Selection.TextRange);

				T4Sitting.Key(editor, Keys.F3);
				// F3 moves on to the third "two", and Shift+F3 goes back to the second.
				Assert.Equal(new TextRange(20, 23), editor.SelectedView.Selection.TextRange);
				T4Sitting.Key(editor, Keys.F3 | Keys.Shift);
				Assert.Equal(new TextRange(12, 15), editor.SelectedView.Selection.TextRange);
			}
		}

		// The parse fills the drop-down with the code's types and the selected type's members; the editor drops the marker
		// member of the code behind (ß). Choosing a member moves the caret to it.
		[Fact]
		public void TypeMemberDropDownDropsTheMarkerMember()
		{
			string text = "<# var x = 1; #>\n<#+ int Count() { return 1; } #>\n";
			using (var sitting = new T4Sitting("Demo.tt", text))
			{
				EditorControl control = sitting.Open("Demo.tt").editorControl;
				// The first combo box lists the code's types and the second lists the selected
				// type's members.
				ComboBox[] lists = control.Controls.OfType<DotNetReflectionForm.TypeMemberDropDownList2>().Single().Controls.OfType<ComboBox>().ToArray();
				T4Sitting.EditAfterAWhile(control.editor1, " ");

				// The wait ends only when the three members are in place and the marker entry is
				// absent.
				Assert.True(T4Sitting.WaitFor(() => lists[1].Items.Count == 3 && !lists[1].Items.Cast<object>().Any(i => i.ToString() == "ß")));
				Assert.Equal("GeneratedTextTransformation", lists[0].SelectedItem.ToString());
				Assert.Equal(new[] { "Count", "Host", "TransformText" }, lists[1].Items.Cast<object>().Select(i => i.ToString()));

				lists[1].SelectedIndex = 0;
				Assert.Equal(text.IndexOf("Count") + 1, control.editor1.Caret.Offset);
			}
		}

		// In a block, '.' after an expression offers its type's members from the assemblies that the edition loads; the
		// chosen one goes in. A type of an assembly that the FREE edition leaves out offers nothing.
		[Fact]
		public void OffersTheMembersOfAnExpressionAfterADot()
		{
			string text = "<#@ assembly name=\"System.Xml\" #>\n<# var sb = new System.Text.StringBuilder(); sb; #>\n<# var xml = new System.Xml.XmlDocument(); xml; #>\n";
			using (var sitting = new T4Sitting("Demo.tt", text))
			{
				SyntaxEditor editor = sitting.Open("Demo.tt").editorControl.editor1;
				// Member lists need the semantic parse, so typing waits until it has produced
				// data.
				Assert.True(T4Sitting.WaitFor(() => editor.Document.SemanticParseData != null));

				// The caret goes just after "xml"; System.Xml is not an assembly the FREE edition
				// loads, so the list is empty.
				editor.Caret.Offset = text.IndexOf("xml; #>") + 3;
				T4Sitting.Type(editor, ".");
				Assert.Empty(T4Sitting.MemberList(editor));

				editor.Caret.Offset = text.IndexOf("sb; #>") + 2;
				T4Sitting.Type(editor, ".");
				Assert.Contains("Append", T4Sitting.MemberList(editor));
				// "AppendL" narrows the list, and Enter replaces it with the full member name,
				// without parentheses.
				T4Sitting.Type(editor, "AppendL");
				T4Sitting.Key(editor, Keys.Enter);
				Assert.Contains("sb.AppendLine; #>", editor.Document.Text);
			}

			// A template that belongs to no project keeps the assemblies that every template loads.
			using (var sitting = new T4Sitting())
			{
				// The file is written after the sitting is made, so it belongs to no project, yet
				// System.Uri's members are still offered.
				File.WriteAllText(sitting.Path("Loose.tt"), "<# var uri = new System.Uri(\"http://a\"); uri; #>\n");
				SyntaxEditor editor = sitting.Open("Loose.tt").editorControl.editor1;
				Assert.True(T4Sitting.WaitFor(() => editor.Document.SemanticParseData != null));

				editor.Caret.Offset = editor.Document.Text.IndexOf("uri; #>") + 3;
				T4Sitting.Type(editor, ".");
				Assert.Contains("AbsolutePath", T4Sitting.MemberList(editor));
			}
		}
	}
}
