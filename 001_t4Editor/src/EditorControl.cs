/*
 * Provides the main part of a Windows Forms editor control for T4 template files, hosted in a
 * Visual Studio editor pane and wrapping a syntax editor, editor1. The constructor wires editor1's
 * paste/drag, key and filename events, creates the shared error-list provider when no instance has
 * yet, and reads the IDE's text-editor font. Typing '<' in a .tt, .t4 or .ttinclude file offers T4
 * block openers. Typing a space inside a directive scans tokens backward and forward to isolate
 * that directive's text, then offers either directive names or the attributes it still lacks. F3
 * and Shift+F3 repeat the search held in the static find options that ShowFindReplaceForm fills,
 * and Dispose clears the file's error-list entries and releases the document's project resolver.
 */
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using System.ComponentModel;
using IVsOutputWindow = Microsoft.VisualStudio.Shell.Interop.IVsOutputWindow;
using VsConstants = Microsoft.VisualStudio.VSConstants;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.Shell;
using System.IO;

namespace qualeNo
{
	public partial class EditorControl : QualeNo.DotNetReflectionForm
	{
		/// <summary>
		/// Shared by every instance and created by whichever runs first, the constructor or
		/// AssureT4ErrorListProvider; the constructor path gives it a new random GUID each run, the
		/// other path a fixed one.
		/// </summary>
		private static ErrorListProvider _errorListProvider;

		public EditorControl( EditorPane pane)
			: base(pane)
		{

			InitializeComponent();
			this.LocationChanged += new EventHandler(this.EditorControl_LocationChanged);
	
			// Only the first control built while the field is still null creates the provider;
			// later instances reuse it.
			if (_errorListProvider == null)
			{
				System.IServiceProvider serviceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(EditorPackage.ApplicationObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
				_errorListProvider = new ErrorListProvider(serviceProvider);
				_errorListProvider.ProviderName = "Factory Guide Errors";
				_errorListProvider.ProviderGuid = Guid.NewGuid();
			}
			// A rename must drop cached include parses keyed by this document's file name, which
			// Document_FilenameChanged does.
			this.editor1.Document.FilenameChanged += new EventHandler(Document_FilenameChanged);
			editor1.IndentType = ActiproSoftware.SyntaxEditor.IndentType.Smart;
			editor1.KeyTyping += new KeyTypingEventHandler(editor1_KeyTyping);

			editor1.KeyTyped += new KeyTypedEventHandler(editor1_KeyTyped);
			editor1.PasteDragDrop += new PasteDragDropEventHandler(editor1_PasteDragDrop);

			// Every IDE font and colour read sits in this try with an empty catch, so a missing
			// property or failed cast leaves the control's default font and renderer colours and
			// does not stop construction.
			try
			{
				EnvDTE.Properties fontsAndColorsProperties = EditorPackage.ApplicationObject.Properties["FontsAndColors", "TextEditor"];
				EnvDTE.Property fontsAndColorsItemsProperty = fontsAndColorsProperties.Item("FontsAndColorsItems");
				EnvDTE.FontsAndColorsItems fontsAndColorsItems;

				// The FontSize property value is cast straight to short, so the IDE must report it
				// as that type or the cast throws into the empty catch.
				short fontSize = (short)fontsAndColorsProperties.Item("FontSize").Value;
				string fontFamily = (string)fontsAndColorsProperties.Item("FontFamily").Value;
				fontsAndColorsItems = (EnvDTE.FontsAndColorsItems)fontsAndColorsItemsProperty.Object;

				// The font is set on the control itself, not on editor1 directly.
				this.Font = new System.Drawing.Font(fontFamily, fontSize);

				EnvDTE.ColorableItems aDTEItem = fontsAndColorsItems.Item("Plain Text");
				int rgBackColor = Convert.ToInt32(aDTEItem.Background);

				System.Drawing.Color background = System.Drawing.ColorTranslator.FromOle(rgBackColor);

				// When a renderer is resolved, focused selections are drawn black on yellow.
				if (this.editor1.RendererResolved != null)
				{

					this.editor1.RendererResolved.SelectionFocusedBackColor = System.Drawing.Color.Yellow;
				}

				if (this.editor1.RendererResolved != null)
				{

					this.editor1.RendererResolved.SelectionFocusedForeColor = System.Drawing.Color.Black;
				}

			}
			catch { }
		}

		private void EditorControl_LocationChanged(object sender, EventArgs e)
		{
		}

		void Document_FilenameChanged(object sender, EventArgs e)
		{
			if (QualeNo.CommonLanguageBehaviour.lastParsedIncludedFileContent != null)
			{
				// Keys are gathered first because removing from the dictionary while enumerating
				// its Keys throws InvalidOperationException.
				List<string> keysToRemove = new List<string>();

				foreach (string key in QualeNo.CommonLanguageBehaviour.lastParsedIncludedFileContent.Keys)
				{
					if (key.Substring(0, key.IndexOf(":includes:")) == this.editor1.Document.Filename)
					{
						keysToRemove.Add(key);
					}
				}

				foreach (string key in keysToRemove)
				{
					QualeNo.CommonLanguageBehaviour.lastParsedIncludedFileContent.Remove(key);
				}
			}
		}

		/// <summary>
		/// Builds a path to absoluteFilePath relative to mainDirPath by comparing segments. Example
		/// with '\' separators: "C:\a\b" and "C:\a\c\d.xml" share 2 segments, giving ".." plus
		/// "\c\d.xml", that is "..\c\d.xml". For "C:\a\b" and "C:\a\b\x.tt", 3 segments are shared
		/// and the result is ".\x.tt".
		/// </summary>
		private static string EvaluateRelativePath(string mainDirPath, string absoluteFilePath)
		{
			string[] firstPathParts = mainDirPath.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);
			string[] secondPathParts = absoluteFilePath.Trim(Path.DirectorySeparatorChar).Split(Path.DirectorySeparatorChar);

			int sameCounter = 0;
			// Segments are compared pairwise, ignoring case, up to the shorter path's length, and
			// counting stops at the first difference.
			for (int i = 0; i < Math.Min(firstPathParts.Length, secondPathParts.Length); i++)
			{
				if (!firstPathParts[i].ToLower().Equals(secondPathParts[i].ToLower()))
				{
					break;
				}
				sameCounter++;
			}

			// With no common first segment, such as different drive letters or a bare type name,
			// the input is returned unchanged.
			if (sameCounter == 0)
			{
				return absoluteFilePath;
			}

			string newPath = string.Empty;
			// Adds one ".." for each segment of mainDirPath after the shared prefix, joined by
			// separators.
			for (int i = sameCounter; i < firstPathParts.Length; i++)
			{
				if (i > sameCounter)
				{
					newPath += Path.DirectorySeparatorChar;
				}
				newPath += "..";
			}
			// When mainDirPath lies entirely within the shared prefix, "." stands for the same
			// folder, so the result starts ".\"; ShowGalleryForFile strips that prefix.
			if (newPath.Length == 0)
			{
				newPath = ".";
			}

			for (int i = sameCounter; i < secondPathParts.Length; i++)
			{
				newPath += Path.DirectorySeparatorChar;
				newPath += secondPathParts[i];
			}
			return newPath;
		}

		void editor1_PasteDragDrop(object sender, PasteDragDropEventArgs e)
		{
			//Translate drag and drop into real text (if the dragged data is text)
			if (e.DataObject.GetDataPresent(System.Windows.Forms.DataFormats.Text) && (e.Source.ToString() == "DragDrop"))  //Do this only when we have drag&drop text!
			{
				string str = e.DataObject.GetData(System.Windows.Forms.DataFormats.Text).ToString().Trim();
				// IsMatch is unanchored, so any text containing a word character followed by ':'
				// anywhere, such as a drive-qualified path, takes this branch and is treated as a
				// file.
				if (Regex.IsMatch(str, @"(\w:)[\|\w]*"))
				{
					e.Text = ShowGalleryForFile(this.editor1, str);
				}
				else if (Regex.IsMatch(str, @"\w*[\.\w*]*"))
				{
					// Appending ".TypeName" lets the gallery's %TypeName% placeholder, which drops
					// the last 9 characters, recover the dragged text: "MyNs.Foo" becomes
					// "MyNs.Foo.TypeName", keeps no common root with the document folder, and
					// yields "MyNs.Foo".
					e.Text = ShowGalleryForFile(this.editor1, str + ".TypeName");
				}
			}

			// This check runs after the text branch, so when data carries both text and dropped
			// files, the file path assigned here replaces any gallery text.
			if (e.DataObject.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))  //Do this only when we have drag&drop in form files
			{    
					
				object data = e.DataObject.GetData(System.Windows.Forms.DataFormats.FileDrop);
				if (data is string[] && ((string[])data).Length > 0)
				{
					
					// Only the first dropped file is used, and its full path is inserted as plain
					// text.
					e.Text = ((string[])data)[0];
				}
			}
		}


		#region editor stuff
		void editor1_KeyTyped(object sender, KeyTypedEventArgs e)
		{
			int backup = this.editor1.Caret.BlinkInterval;
			this.editor1.Caret.BlinkInterval = 1;
			this.editor1.Caret.BlinkInterval = backup; //just do it again to invalidate the screen after it has auto-drawn it

			// show intellisense for <$ controltags?
			if (e.KeyChar == '<' && this.editor1.Document != null && this.editor1.Document.Language != null)
			{
				// The file-name check ignores case, so ".TT" also qualifies.
				if (this.editor1.Document.Filename.ToLower().EndsWith(".tt") || 
					this.editor1.Document.Filename.ToLower().EndsWith(".t4") || 
					this.editor1.Document.Filename.ToLower().EndsWith(".ttinclude"))
				{
					// only if we are not on a token that has a pragma language
					if (!(this.editor1.Document.Tokens.GetTokenAtOffset(editor1.Caret.Offset).Language is QualeNo.T4PragmaLanguage) &&
						!(this.editor1.Document.Tokens.GetTokenAtOffset(editor1.Caret.Offset).Language is QualeNo.T4VBLanguage) &&
						!(this.editor1.Document.Tokens.GetTokenAtOffset(editor1.Caret.Offset).Language is QualeNo.T4CSharpLanguage) &&
						this.editor1.IntelliPrompt != null && !this.editor1.IntelliPrompt.MemberList.Visible)
					{
						// The list is rebuilt from scratch each time; each item carries a
						// description plus text placed before and after the caret, so the closing
						// " #>" follows the caret.
						this.editor1.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
						this.editor1.IntelliPrompt.MemberList.Clear();
						this.editor1.IntelliPrompt.MemberList.Sorted = true;

						this.editor1.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("<#", 0, "Open a T4 Code Section", "# "," #>"));
						this.editor1.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("<#=", 0, "Open a T4 Eval Statement", "#= " ," #>"));
						this.editor1.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("<#+", 0, "Open a T4 Class Section", "#+ "," #>"));
						this.editor1.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("<#@", 0, "Open a T4 Pragma Section", "#@"," #>"));

						this.editor1.IntelliPrompt.MemberList.Show();
						e.Cancel = true;
					}

				}
			}
			// show intellisense on pragma tag?
			if (e.KeyChar == ' ' && e.KeyData == Keys.None && 
				this.editor1.Document != null  &&
				this.editor1.Document.Tokens.GetTokenAtOffset(editor1.Caret.Offset).Language is QualeNo.T4PragmaLanguage)
			{
				// Any failure while finding the directive or building a list falls into the empty
				// catch, and no list is shown.
				try
				{
					SyntaxEditor syntaxEditor = this.editor1;
					// '=' and '"' are added once to the list's allowed characters, since the
					// attribute entries offered below contain both.
					if (!syntaxEditor.IntelliPrompt.MemberList.AllowedCharacters.Contains('='))
					{
						syntaxEditor.IntelliPrompt.MemberList.AllowedCharacters.Add('=');
					}
					if (!syntaxEditor.IntelliPrompt.MemberList.AllowedCharacters.Contains('"'))
					{
						syntaxEditor.IntelliPrompt.MemberList.AllowedCharacters.Add('"');
					}

					IToken directiveEndToken = null;
					IToken directiveStartToken = null;


					// find previous <#@

					using (TextStream textStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Views[0].Selection.EndOffset))
					{
						while (!textStream.IsAtDocumentStart)
						{
							IToken token = textStream.ReadTokenReverse();
							if (token.ID == QualeNo.CommonLanguageBehaviour.DirectivePragmaStartTokenId)
							{
								directiveStartToken = token; // this is the token containing "<#@"
								break;
							}
						}
					}

					// find end of pragma

					using (TextStream textStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Views[0].Selection.EndOffset))
					{
						string prevTextPart = "";
						string prevTextPartPrev = "";
						// Walks forward to the first token that closes or opens a T4 block, or a
						// '#' preceded by '<' but not by a backslash, keeping the previous token
						// texts for that check.
						while (!textStream.IsAtDocumentEnd)
						{
							IToken token = textStream.ReadToken();
							string tokenText = syntaxEditor.Document.GetTokenText(token);
							if ((tokenText == "#>") ||  //user selects the word and wants to substitute
								(tokenText == "<#") || (tokenText == "<#@") || (tokenText == "<#+") ||
								(prevTextPartPrev != "\\" && prevTextPart == "<" && tokenText == "#"))  //user selects the word and wants to substitute
							{
								directiveEndToken = token;
								break;
							}
							prevTextPart = tokenText;
							prevTextPartPrev = prevTextPart;
						}
					}

					if (directiveStartToken != null)
					{
                        string pragmaText = "";
						if (directiveEndToken != null)
						{
							// Takes the text between the end of "<#@" and the start of the
							// terminator; for "<#@ template language="C#" #>" this is " template
							// language="C#" ".
							pragmaText = syntaxEditor.Document.GetSubstring(directiveStartToken.EndOffset, directiveEndToken.StartOffset - directiveStartToken.EndOffset);
						}
						else
						{
							pragmaText = syntaxEditor.Document.GetSubstring(directiveStartToken.EndOffset, syntaxEditor.Document.GetText(LineTerminator.Newline).Length - directiveStartToken.EndOffset, LineTerminator.CarriageReturnNewline);
						}
						// The trailing space lets a directive name typed last, such as "<#@
						// output", still match "output\s".
						pragmaText += " ";

						// When none of the six directive names followed by whitespace appears, the
						// list offers those names themselves.
						if (!Regex.Match(pragmaText, "assembly\\s|output\\s|template\\s|parameter\\s|import\\s|include\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
						{
							syntaxEditor.IntelliPrompt.MemberList.Clear();
							syntaxEditor.IntelliPrompt.MemberList.Sorted = true;
							syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
							syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("assembly", 0));
							syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("output", 0));
							syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("template", 0));
							syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("parameter", 0));
							syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("import", 0));
							syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("include", 0));
							syntaxEditor.IntelliPrompt.MemberList.Show();

							e.Cancel = true;
						}
						else
						{
							// The branches below are separate ifs; each clears and refills the
							// list, so when several match, the last one to run decides what is
							// shown. Each attribute is offered only while the text lacks it,
							// followed by whitespace or '='.
							if (Regex.Match(pragmaText, "assembly\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success && 
								!Regex.Match(pragmaText, "\\sname\\s|\\sname=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
							{
								syntaxEditor.IntelliPrompt.MemberList.Clear();
								syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
								// This item inserts name=" before the caret and the closing quote
								// after, leaving the caret between the quotes.
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("name=\"\"", 0, "", "name=\"", "\""));
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("name=\"System.dll\"", 0));
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("name=\"System.Core.dll\"", 0));
								syntaxEditor.IntelliPrompt.MemberList.Show();

								e.Cancel = true;
							}
							// Extension and encoding values are offered only while each attribute
							// is absent.
							if (Regex.Match(pragmaText, "output\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
							{
								syntaxEditor.IntelliPrompt.MemberList.Clear();
								syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
								if (!Regex.Match(pragmaText, "\\sextension\\s|\\sextension=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("extension=\"\"", 0, "", "extension=\"", "\""));
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("extension=\".cs\"", 0));
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("extension=\".vb\"", 0));
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("extension=\".xml\"", 0));
								}

								if (!Regex.Match(pragmaText, "\\sencoding\\s|\\sencoding=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("encoding=\"UTF8\"", 0));
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("encoding=\"ASCII\"", 0));
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("encoding=\"UNICODE\"", 0));

								}

								// Once both attributes are present the list is empty, and nothing
								// is shown or cancelled.
								if (syntaxEditor.IntelliPrompt.MemberList.Count > 0)
								{
									syntaxEditor.IntelliPrompt.MemberList.Show();
									e.Cancel = true;
								}
							}
							if (Regex.Match(pragmaText, "import\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success && 
								!Regex.Match(pragmaText, "\\snamespace\\s|\\snamespace=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
							{
								syntaxEditor.IntelliPrompt.MemberList.Clear();
								syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("namespace=\"\"", 0, "", "namespace=\"", "\""));
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("namespace=\"System\"", 0));
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("namespace=\"System.Linq\"", 0));
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("namespace=\"System.Diagnostics\"", 0));
								syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("namespace=\"System.Xml.Linq\"", 0));
								syntaxEditor.IntelliPrompt.MemberList.Show();
								e.Cancel = true;
							}
							// Unlike the output branch, this one shows the list even when every
							// attribute is already present.
							if (Regex.Match(pragmaText, "template\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
							{
								syntaxEditor.IntelliPrompt.MemberList.Clear();
								syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
								if (!Regex.Match(pragmaText, "\\slanguage\\s|\\slanguage=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("language=\"C#\"", 0));
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("language=\"VB\"", 0));
								}
								if (!Regex.Match(pragmaText, "\\sinherits\\s|\\sinherits=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("inherits=\"Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation\"", 0));
								}
								if (!Regex.Match(pragmaText, "\\sdebug\\s|\\sdebug=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("debug=\"true\"", 0));
								}
								if (!Regex.Match(pragmaText, "\\shostSpecific\\s|\\shostSpecific=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("hostSpecific=\"true\"", 0));
								}
									syntaxEditor.IntelliPrompt.MemberList.Show();
									e.Cancel = true;
							}
							if (Regex.Match(pragmaText, "include\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
							{
								syntaxEditor.IntelliPrompt.MemberList.Clear();
								syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
								if (!Regex.Match(pragmaText, "\\sfile\\s|\\sfile=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("file=\"\"", 0, "", "file=\"", "\""));
								}
								syntaxEditor.IntelliPrompt.MemberList.Show();
								e.Cancel = true;
							}

							if (Regex.Match(pragmaText, "property\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
							{
								syntaxEditor.IntelliPrompt.MemberList.Clear();
								syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
								if (!Regex.Match(pragmaText, "\\sprocessor\\s|\\sprocessor=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("processor=\"PropertyProcessor\"", 0));
								}
								if (!Regex.Match(pragmaText, "\\sname\\s|\\sname=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("name=\"\"", 0, "", "name=\"\"", "\""));
								}
								if (!Regex.Match(pragmaText, "\\stype\\s|\\stype=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("type=\"\"", 0, "", "type=\"", "\""));
								}
								if (!Regex.Match(pragmaText, "\\sconverter\\s|\\sconverter=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("converter=\"\"", 0, "", "converter=\"", "\""));
								}
								if (!Regex.Match(pragmaText, "\\seditor\\s|\\seditor=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("editor=\"\"", 0, "", "editor=\"", "\""));
								}
								syntaxEditor.IntelliPrompt.MemberList.Show();
								e.Cancel = true;
							}

							if (Regex.Match(pragmaText, "parameter\\s", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
							{
								syntaxEditor.IntelliPrompt.MemberList.Clear();
								syntaxEditor.IntelliPrompt.MemberList.ImageList = SyntaxEditor.ReflectionImageList;
								if (!Regex.Match(pragmaText, "\\sname\\s|\\sname=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("name=\"\"", 0, "", "name=\"\"", "\""));
								}
								if (!Regex.Match(pragmaText, "\\stype\\s|\\stype=", RegexOptions.IgnoreCase|RegexOptions.Singleline).Success)
								{
									syntaxEditor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("type=\"\"", 0, "", "type=\"", "\""));
								}
								syntaxEditor.IntelliPrompt.MemberList.Show();
								e.Cancel = true;
							}
						}
					
					}
				}
				catch (Exception)
				{
				}

			}
		}

		/// <summary>
		/// F3 and Shift+F3 repeat the last search held in the static fOptions, which
		/// ShowFindReplaceForm or its dialog set. Any failure is swallowed.
		/// </summary>
		void editor1_KeyTyping(object sender, KeyTypingEventArgs e)
		{
			if (e.KeyData == (Keys.F3 | Keys.Shift))
			{
				try
				{
					fOptions.SearchUp=true;
					this.editor1.Caret.Offset = editor1.Views[0].Selection.StartOffset;

					FindReplaceResultSet findresults=editor1.Document.FindReplace.Find(fOptions, editor1.Caret.Offset);
					if (findresults.Count>0) 
					{
						// Only the first result is selected; the caret is not moved to it here.
						this.editor1.Views[0].Selection.TextRange =findresults[0].TextRange;
					}
				}
				catch {}
			}
		
			if (e.KeyData == Keys.F3)
			{
				try
				{
					fOptions.SearchUp=false;
					this.editor1.Caret.Offset = editor1.Views[0].Selection.EndOffset;
					FindReplaceResultSet findresults=editor1.Document.FindReplace.Find(fOptions, editor1.Caret.Offset);
					if (findresults.Count>0) 
					{
						this.editor1.Views[0].Selection.TextRange =findresults[0].TextRange;
					}
				}
				catch {}
			}
		}

		/// <summary>
		/// Seeds the search text with the token at the caret, ignoring any failure, then opens the
		/// dialog modally on the same static options so later F3 presses repeat its search.
		/// </summary>
		public void ShowFindReplaceForm()
		{
			try
			{
				fOptions.FindText=this.editor1.Document.GetTokenText(this.editor1.Views[0].GetCurrentToken());
			}
			catch {}
			FindReplaceForm form=new FindReplaceForm(editor1, fOptions);
			form.ShowDialog();
		}

        #endregion

		/// <summary>
		/// Hides the base member with 'new' rather than overriding it, so only access through this
		/// type sees the constant false; the setter discards its value.
		/// </summary>
		public new bool HideSelection
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
		}

		/// <summary>
		/// Removes every error-list task for this file, since an empty filter matches all, then
		/// detaches and disposes the document's project resolver before disposing editor1 and the
		/// base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{

			if (editor1 != null && editor1.Document != null)
			{
				ClearT4ErrorsForFile(editor1.Document.Filename, "");
			}


			try
			{
				if (editor1.Document != null && editor1.Document.LanguageData != null)
				{
					// after this, editor1.Document.LanguageData becomes null, so take it out before the assignment
					object data = editor1.Document.LanguageData; 
					editor1.Document.LanguageData = null;
					((data) as ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom.DotNetProjectResolver).Dispose();
					// The resolver is also removed from the shared list that holds resolvers
					// across editors.
					QualeNo.CommonLanguageBehaviour.AllProjectResolvers.Remove(data);
				}
				editor1.Dispose();
			}
			catch { }

			base.Dispose(
				disposing);

			System.GC.Collect(); // force GC to release memory for <#@plugin tags

		}

		/// <summary>
		/// GDI+ substitutes a fallback family for an unknown name, so the created font's Name
		/// matches, ignoring case, only when the requested font exists.
		/// </summary>
		private bool IsFontInstalled(string fontName)
		{
			using(var testFont = new System.Drawing.Font(fontName, 8))
				return 0 == string.Compare(fontName, testFont.Name, StringComparison.InvariantCultureIgnoreCase);
		}
    }
}
