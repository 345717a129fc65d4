/*
 * Sets up editor1's behaviour and context menu, inserts code from a gallery described in a
 * per-user XML actions file, and exposes undo, clipboard, load and save wrappers to the hosting
 * pane. Errors go to the Visual Studio error list: WriteVisualStudioErrorList turns 1-based
 * positions into 0-based tasks, skips duplicates and stops at 50 tasks. NavigateTo opens a task's
 * file and moves to its position, either through the text manager or directly in an EditorPane's
 * editor1. ClearT4ErrorsForFile removes tasks by file and optional help keyword. Both error-list
 * methods first call AssureT4ErrorListProvider, so they work even before any EditorControl exists.
 */
using System;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;
using System.Windows.Forms;
using QualeNo;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.Web;
using EnvDTE;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using System.IO;
using System.Xml;
using System.Reflection;

namespace qualeNo
{
	public partial class EditorControl
	{
		#region member declarations

		#region methods

		/// <summary>
		/// Initializes the component.
		/// </summary>
		private void InitializeComponent()
		{
			this.editor1.UserInterfaceUpdate += new EventHandler(editor1_UserInterfaceUpdate);

			// 
			// this
			// 
			this.WordWrap = false;
			this.editor1.BracketHighlightingVisible = true;
			this.editor1.BracketHighlightingInclusive = true;
			this.editor1.LineNumberMarginVisible = true;

			this.editor1.Document.SemanticParseDataChanged += new EventHandler(Document_SemanticParseDataChanged);
			this.editor1.Document.Outlining.Mode = OutliningMode.Automatic;
			this.editor1.Document.SemanticParsingEnabled = true;

			this.editor1.ViewMouseHover += new EditorViewMouseEventHandler(editor1_ViewMouseHover);
			this.editor1.Document.Tag = new ActiproSoftware.SyntaxEditor.Document();
			((ActiproSoftware.SyntaxEditor.Document)this.editor1.Document.Tag).SemanticParseDataChanged += new EventHandler (QualeNo.CommonLanguageBehaviour.CodeDocument_SemanticParseDataChanged);

			this.editor1.ContextMenuRequested += new ContextMenuRequestEventHandler(editor1_ContextMenuRequested);
		}

		/// <summary>
		/// Reparses the document whenever the shared isDirty map flags its file name; a failed
		/// lookup or parse is ignored by the empty catch.
		/// </summary>
		void editor1_UserInterfaceUpdate(object sender, EventArgs e)
		{
			if (editor1 != null && editor1.Document != null && editor1.Document.Filename != null && editor1.Document.SemanticParsingEnabled)
			{
				try
				{
					if (CommonLanguageBehaviour.isDirty[editor1.Document.Filename])
					{
						// Passes a default text range and no flags.
						CommonLanguageBehaviour.PerformSemanticParse(editor1.Document, default(ActiproSoftware.SyntaxEditor.TextRange), SemanticParseFlags.None);
					}
				}
				catch {}
			}

		}

		void editor1_ContextMenuRequested(object sender, ContextMenuRequestEventArgs e)
		{
			// The editor's own menu is switched off so that this handler can extend the default
			// menu's items with a separator, an Advanced submenu and the gallery item, then show
			// it.
			editor1.DefaultContextMenuEnabled = false;
			System.Windows.Forms.ContextMenu contextMenu = editor1.GetDefaultContextMenu();

			// menu position, MenuLocation, will be null when app is invoked with the context menu key, so check for null when using this value!

			contextMenu.MenuItems.Add(
				new System.Windows.Forms.MenuItem("-", (System.EventHandler)null));

			contextMenu.MenuItems.Add(
				new System.Windows.Forms.MenuItem("Advanced", new System.Windows.Forms.MenuItem[]{
				new System.Windows.Forms.MenuItem("Comment", new System.EventHandler(this.Comment)),
				new System.Windows.Forms.MenuItem("Uncomment", new System.EventHandler(this.UnComment)),
				new System.Windows.Forms.MenuItem("Indent", new System.EventHandler(this.Indent)),
				new System.Windows.Forms.MenuItem("Outdent", new System.EventHandler(this.Outdent)),
				new System.Windows.Forms.MenuItem("Convert all spaces to tabs", new System.EventHandler(this.SpacesToTabs)),
				new System.Windows.Forms.MenuItem("Convert all tabs to spaces", new System.EventHandler(this.TabToSpaces)),
				new System.Windows.Forms.MenuItem("Copy Selection as HTML", new System.EventHandler(this.CopyAsHTML))
				}
				));

			contextMenu.MenuItems.Add(
				new System.Windows.Forms.MenuItem("Insert Code from Gallery", new System.EventHandler(this.InsertCodeFromGallery))
				);
			contextMenu.Show(editor1, e.MenuLocation);
			editor1.DefaultContextMenuEnabled = false;
		}



		/// <summary>
		/// This and the following handlers each raise one built-in editor command on editor1,
		/// acting on the current selection or caret lines.
		/// </summary>
		void Comment(object sender, EventArgs e)
		{
			editor1.RaiseCommand(new ActiproSoftware.SyntaxEditor.Commands.CommentLinesCommand());
		}
		void UnComment(object sender, EventArgs e)
		{
			editor1.RaiseCommand(new ActiproSoftware.SyntaxEditor.Commands.UncommentLinesCommand());
		}
		void Indent(object sender, EventArgs e)
		{
			editor1.RaiseCommand(new ActiproSoftware.SyntaxEditor.Commands.IndentCommand());
		}
		void Outdent(object sender, EventArgs e)
		{
			editor1.RaiseCommand(new ActiproSoftware.SyntaxEditor.Commands.OutdentCommand());
		}
		void TabToSpaces(object sender, EventArgs e)
		{
			editor1.RaiseCommand(new ActiproSoftware.SyntaxEditor.Commands.ConvertTabsToSpacesCommand());
		}
		void SpacesToTabs(object sender, EventArgs e)
		{
			editor1.RaiseCommand(new ActiproSoftware.SyntaxEditor.Commands.ConvertSpacesToTabsCommand());
		}

		/// <summary>
		/// With a selection, the gallery text replaces it, starting at the lower of its two
		/// offsets, and empty gallery text changes nothing. Without a selection, the text, even
		/// when empty, is inserted at the caret.
		/// </summary>
		void InsertCodeFromGallery(object sender, EventArgs e)
		{
			if( editor1.SelectedView.Selection.Length > 0 ) {
				string galleryText = ShowGalleryForFile(editor1, null).Trim();
				if( galleryText.Length == 0 ) return;
				editor1.Document.ReplaceText(
					DocumentModificationType.TextInsert,
					Math.Min(editor1.SelectedView.Selection.FirstOffset, editor1.SelectedView.Selection.EndOffset),
					editor1.SelectedView.Selection.Length,
					galleryText
);
			} 
			else {
				editor1.Document.ReplaceText(
					DocumentModificationType.TextInsert,
					editor1.Caret.Offset,
					editor1.SelectedView.Selection.Length,
					ShowGalleryForFile(editor1, null).Trim()
);
			}
		}

		/// <summary>
		/// Loads the per-user actions XML and keeps each FileDropActionInsertText node whose
		/// ToLowerEndsWith value is, ignoring case, a suffix of the relative name, or every node
		/// when no name is given. If the first kept node has builtin="true", its CodeToInsert is
		/// used at once; otherwise a dialog picks a node. In CodeToInsert, %rel_file_name% becomes
		/// the relative name and %TypeName% that name less its last 9 characters. An empty string
		/// is returned when nothing is chosen or any step fails.
		/// </summary>
		public static string ShowGalleryForFile(ActiproSoftware.SyntaxEditor.SyntaxEditor editor1, string modelFileName)
		{
			string repText = "";
			string relativeModelFileName = modelFileName;
			
			System.Collections.ArrayList filteredNodes = new System.Collections.ArrayList();

			try
			{

				if (modelFileName != null)
				{
					// The dragged path is made relative to the folder of the document being
					// edited.
					relativeModelFileName = EvaluateRelativePath(Path.GetDirectoryName(editor1.Document.Filename), relativeModelFileName);
				}
				else
				{
					// This marker both selects every action node at the filter step and is
					// substituted literally into the placeholders.
					relativeModelFileName = "%FileName%";
				}

				XmlDocument myDocument = new XmlDocument();
				try
				{
					// The per-user folder under ApplicationData is created when missing.
					if (!System.IO.Directory.Exists(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Contoso SelviRex 2010")))
						System.IO.Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Contoso SelviRex 2010"));
					if (!File.Exists(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Contoso SelviRex 2010", @"DragAndDropActions.xml")))
					{
						if (!System.IO.Directory.Exists(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Contoso SelviRex 2010")))
							System.IO.Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Contoso SelviRex 2010"));
						// The default actions file shipped beside the executing assembly is copied
						// only when no user copy exists, so later edits to the user copy are kept.
						File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DragAndDropActions.xml"), Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Contoso SelviRex 2010", @"DragAndDropActions.xml"));
					}

						myDocument.Load(Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Contoso SelviRex 2010", @"DragAndDropActions.xml"));

				}
				catch (Exception e)
				{
					// After a load failure the message box is shown and the document stays empty,
					// so no node matches and "" is returned.
					MessageBox.Show("Error parsing the DragAndDropActions.xml file - possibly you modified it incorrectly. Error details:" + e.Message);
				}

				foreach (XmlNode node in myDocument.SelectNodes("//FileDropActionInsertText"))
				{
					try
					{
						// A node lacking ToLowerEndsWith throws here before the marker test runs,
						// so it is skipped even when every node is wanted.
						if (relativeModelFileName.ToLower().EndsWith(node.Attributes["ToLowerEndsWith"].Value.ToString().ToLower()) || relativeModelFileName == "%FileName%")
						{
							filteredNodes.Add(node);
						}
					}
					catch {
						// this is for for backwards-compatability reasons
					}

				}
			}
			catch
			{
			}

			if (filteredNodes.Count > 0)
			{
				try
				{	// do it without form if only one node is displayed
					// Only the first kept node's builtin attribute is read; if it is missing, the
					// exception reaches the outer catch and "" is returned.
					if (((System.Xml.XmlNode)(filteredNodes[0])).Attributes["builtin"].Value.ToLower()=="true")
					{
						// Drops the ".\" that EvaluateRelativePath produces for a file in the same
						// folder, so ".\Model.xml" becomes "Model.xml".
						if (relativeModelFileName.StartsWith(".\\")) relativeModelFileName = relativeModelFileName.Substring(2); // remove unneeded stuff
						// ".Typename" is 9 characters long, so "MyNs.Foo.TypeName" gives
						// %TypeName% "MyNs.Foo"; a name shorter than 9 characters makes Substring
						// throw into the outer catch.
						repText = ((System.Xml.XmlNode)(filteredNodes[0])).SelectSingleNode("CodeToInsert").InnerText.Replace("%rel_file_name%", relativeModelFileName).Replace("%TypeName%",relativeModelFileName.Substring(0, relativeModelFileName.Length - (".Typename").Length));
						return repText;
					}
					else
					{
						AddCodeDialog dlg = new AddCodeDialog();
						dlg.NodesToDisplay = filteredNodes;
						dlg.ShowDialog();
						// A reopen request restarts the gallery with no file name, so every action
						// is listed again.
						if (dlg.pleaseReopen)
						{
							dlg.pleaseReopen = false;
							return ShowGalleryForFile(editor1, null); // we want to re-edit it, so show the dialog
						}
						else
						{
							if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK && dlg.NodeToInsert != null)
							{
								try
								{
									if (relativeModelFileName.StartsWith(".\\")) relativeModelFileName = relativeModelFileName.Substring(2); // remove unneeded stuff
									repText = dlg.NodeToInsert.SelectSingleNode("CodeToInsert").InnerText.Replace("%rel_file_name%", relativeModelFileName).Replace("%TypeName%",relativeModelFileName.Substring(0, relativeModelFileName.Length - (".Typename").Length));
								}
								catch {}
							}
							else
							{
								repText = "";
							}
							dlg.Dispose();
						}
					}
				}
				catch (Exception)
				{
				}
			}

			return repText;
		}

		/// <summary>
		/// Exports the selection as a full HTML page, ordering its offsets for backward selections,
		/// keeps only the part after the first "--&gt;" and before the last "&lt;/pre&gt;", wraps
		/// it in a white-background div and puts it on the clipboard as plain text.
		/// </summary>
		void CopyAsHTML(object sender, EventArgs e)
		{
			try
			{
				string text = editor1.Document.GetSubstringAsHtml(HtmlExportType.FullHtmlPage, Math.Min(editor1.Views[0].Selection.TextRange.StartOffset, editor1.Views[0].Selection.TextRange.EndOffset), Math.Abs(editor1.Views[0].Selection.TextRange.Length), LineTerminator.CarriageReturnNewline);
				text = text.Substring(text.IndexOf("-->", 0) + 3);
				text = text.Substring(0, text.LastIndexOf("</pre>"));

				System.Windows.Forms.Clipboard.SetData(System.Windows.Forms.DataFormats.Text, "<div style=\"background-color:white\">" + text + "</div>");
			}
			catch { }

		}

		/// <summary>
		/// Keeps the type and member drop-down in step with each new semantic parse.
		/// </summary>
		void Document_SemanticParseDataChanged(object sender, EventArgs e)
		{
			this.typeMemberDropDownList1.OnSelectedTypeChanged2();
		}

		/// <summary>
		/// Sets the hover tooltip from the Tag string of any span indicator covering the hovered
		/// offset, ends inclusive. The "compilererrors" layer is checked even when hidden, the
		/// other two only when visible, and a later match overwrites an earlier one, so the last
		/// matching indicator in the last matching layer wins.
		/// </summary>
		void editor1_ViewMouseHover(object sender, EditorViewMouseEventArgs e)
		{
			if (this.editor1.Document.SpanIndicatorLayers["compilererrors"] != null)
			{
				foreach (SpanIndicator si in this.editor1.Document.SpanIndicatorLayers["compilererrors"])
				{
					if (si.TextRange.StartOffset <= e.HitTestResult.Offset && si.TextRange.EndOffset >= e.HitTestResult.Offset)
					{
						e.ToolTipText = (string)si.Tag;
					}
				}
			}
			if (this.editor1.Document.SpanIndicatorLayers["proversionrequired"] != null && this.editor1.Document.SpanIndicatorLayers["proversionrequired"].Visible)
			{
				foreach (SpanIndicator si in this.editor1.Document.SpanIndicatorLayers["proversionrequired"])
				{
					if (si.TextRange.StartOffset <= e.HitTestResult.Offset && si.TextRange.EndOffset >= e.HitTestResult.Offset)
					{
						e.ToolTipText = (string)si.Tag;
					}
				}
			}
            if (this.editor1.Document.SpanIndicatorLayers["proversionrequired2"] != null && this.editor1.Document.SpanIndicatorLayers["proversionrequired2"].Visible)
            {
                foreach (SpanIndicator si in this.editor1.Document.SpanIndicatorLayers["proversionrequired2"])
                {
                    if (si.TextRange.StartOffset <= e.HitTestResult.Offset && si.TextRange.EndOffset >= e.HitTestResult.Offset)
                    {
                        e.ToolTipText = (string)si.Tag;
                    }
                }
            }
		}

		#region new methods for FG3

		/// <summary>
		/// Undo and Redo always report true, whether or not anything was undone.
		/// </summary>
		public bool Undo()
		{
			editor1.Document.UndoRedo.Undo(); 
			return true;
		}
		public bool Redo()
		{
			editor1.Document.UndoRedo.Redo(); 
			return true;
		}

		public bool CanRedo
		{
			get
			{
				return editor1.Document.UndoRedo.CanRedo;
			}
		}

		public bool CanUndo
		{
			get
			{
				return editor1.Document.UndoRedo.CanUndo;
			}
		}

		/// <summary>
		/// Gets/sets whether to word wrap.
		/// </summary>
		public bool WordWrap {
			// Any wrap type other than None counts as on, and turning it on chooses character
			// wrapping.
			get {
				return (editor1.WordWrap != ActiproSoftware.SyntaxEditor.WordWrapType.None);
			}
			set {
				if (value) editor1.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.Character;
				else editor1.WordWrap = WordWrapType.None;
			}
		}

		/// <summary>
		/// Gets the length of the editor's selection.
		/// </summary>
		public int SelectionLength {
			get {
				return this.editor1.Views[0].Selection.Length;
			}
		}

		/// <summary>
		/// Checks whether the editor can paste the specified item.
		/// </summary>
		/// <param name="o">Item to paste.</param>
		/// <returns>Whether the item can be pasted.</returns>
		public bool CanPaste(object o) {
			// The argument is ignored; the answer comes from the first view alone.
			return editor1.Views[0].CanPaste;
		}

		/// <summary>
		/// Copies selected text.
		/// </summary>
		/// <returns>True upon success.</returns>
		public bool Copy() {
			editor1.Views[0].CopyToClipboard();
			return true;
		}

		/// <summary>
		/// Copies specified text to editor.
		/// </summary>
		/// <returns>Paste's success.</returns>
		public bool Paste() {
			editor1.Views[0].PasteFromClipboard();
			return true;
		}

		/// <summary>
		/// Invokes the cut command from the edit menu in the editor.
		/// </summary>
		/// <returns>True upon success.</returns>
		public bool Cut() {
			editor1.Views[0].CutToClipboard();
			return true;
		}

		/// <summary>
		/// Selects all text in the editor.
		/// </summary>
		/// <returns>True if successful.</returns>
		public bool SelectAll() {
			editor1.Views[0].Selection.SelectAll();
			return true;
		}


		/// <summary>
		/// s must be a file path string and a is not used. Tasks for the file are cleared both
		/// before the load and again after the language setup, and the caret is placed at offset 0.
		/// </summary>
		public bool LoadFile (object s, object a)
		{
			ClearT4ErrorsForFile((string)s, "");
			editor1.Document.LoadFile((string)s);

			bool dummy=false;

			CommonLanguageBehaviour.SetLanguagesAndImports(this.editor1.Document, 
				null, null, null,
				out dummy
				);
			editor1.Caret.Offset = editor1.Document.PositionToOffset(new DocumentPosition(0,0));
			ClearT4ErrorsForFile((string)s, "");
			return true;
		}

		public bool SaveFile (object s, object a)
		{
			// Always writes UTF-8 with CRLF line ends, whatever the loaded file used.
			editor1.Document.SaveFile((string)s, Encoding.UTF8, LineTerminator.CarriageReturnNewline);
			return true;
		}
		#endregion


		private static void AssureT4ErrorListProvider()
		{
			//a little cheaty,but it works even if the package with the error list provider didn't initialize yet
			if (_errorListProvider == null)
			{
				System.IServiceProvider serviceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(EditorPackage.ApplicationObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
				_errorListProvider = new ErrorListProvider(serviceProvider);
				_errorListProvider.ProviderName = "Factory Guide Errors";
				_errorListProvider.ProviderGuid = new Guid("5A10E43F-8D1D-4026-98C0-E6B512052902");
			}
		}

		/// <summary>
		/// Clears all errors in the error list for the given file. If a filter is given, only errors whose help keyword equals the filter are cleared.
		/// </summary>
		public static void ClearT4ErrorsForFile(string filename, string filter)
		{
			AssureT4ErrorListProvider();

			// Matches are collected first because removing from Tasks while enumerating it would
			// throw.
			List<ErrorTask> listForFile = new List<ErrorTask>();
			foreach (ErrorTask errTask in _errorListProvider.Tasks)
			{
				if (errTask.Document == filename)
				{
					// A null or empty filter removes every task for the file; otherwise only tasks
					// whose HelpKeyword, the code stored by WriteVisualStudioErrorList, equals it.
					// File names are compared with case-sensitive equality.
					if (filter == null || filter == "" || errTask.HelpKeyword.Equals(filter))
						listForFile.Add(errTask);
				}
			}

			foreach (ErrorTask errTask in listForFile)
			{
				_errorListProvider.Tasks.Remove(errTask);
			}
		}

		/// <summary>
		/// Static, so one search is shared by every editor instance, and F3 in any editor repeats
		/// the last search made in any of them.
		/// </summary>
		private static ActiproSoftware.SyntaxEditor.FindReplaceOptions fOptions=new ActiproSoftware.SyntaxEditor.FindReplaceOptions();

		/// <summary>
		/// Takes 1-based line and column. Returns a text summary when a task is added, null when it
		/// is a duplicate or the list is full, and "" for the early exit.
		/// </summary>
		public static string WriteVisualStudioErrorList(
			MessageCategory category, 
			string text, 
			string code, 
			string path, 
			int line, 
			int column)
		{
			// make sure this yields no errors, otherwise we have toggling problems between different events
			if (line == 1 && column != 1)
				return "";

			AssureT4ErrorListProvider();

			string strRetVal=null;
			// Error maps to a high-priority error; any other category maps to a normal-priority
			// warning.
			TaskPriority priority = (category == MessageCategory.Error)? TaskPriority.High : TaskPriority.Normal;
			TaskErrorCategory errorCategory=(category == MessageCategory.Error)? TaskErrorCategory.Error : TaskErrorCategory.Warning;

			// These totals count every call, duplicates included, while the unique counters below
			// count only tasks actually added.
			switch (errorCategory)
			{
				case TaskErrorCategory.Error:
					_errors  ++;
					break;
				case TaskErrorCategory.Warning:
					_warnings ++;
					break;
			}

			bool found=false;
			foreach (ErrorTask et in _errorListProvider.Tasks)
			{
				if (et.ErrorCategory==errorCategory && et.Document==path && et.Line==line-1 && et.Column==column-1 && et.Text==text)
				{
					found=true;
					break;
				}
			}

			// The limit counts tasks from every file in the provider; once 50 exist, new messages
			// are dropped.
			if (!found && _errorListProvider.Tasks.Count < 50)
			{ // avoid too much danger
				ErrorTask errorTask = new ErrorTask();
				errorTask.Document = path;
				errorTask.Line = line - 1;
				errorTask.Column = column - 1;
				errorTask.Text = text;
				errorTask.Priority = priority;
				errorTask.ErrorCategory=errorCategory;
				errorTask.Category = TaskCategory.Other;
				errorTask.HelpKeyword = code;
				errorTask.Navigate += new EventHandler(NavigateTo);
				// A Help handler is attached only when the text contains a URL, so task_Help can
				// open it.
				if (ContainsLink(text))
				{
					errorTask.Help += new EventHandler((global::qualeNo.EditorControl.task_Help));
				}
				_errorListProvider.Tasks.Add(errorTask);

			switch (errorCategory)
			{
				case TaskErrorCategory.Error:
					_uniqueErrors++;
					break;
				case TaskErrorCategory.Warning:
					_uniqueWarnings ++;
					break;
			}

			strRetVal=category + " " + text + " " + code + " " + path + " " + line + " " + column;
			}
			return strRetVal;
		}

		/// <summary>
		/// Count the tasks actually added, by category.
		/// </summary>
		private static int _uniqueErrors=0;
		private static int _uniqueWarnings=0;

		/// <summary>
		/// Count every call that passed the early exit, by category, duplicates included.
		/// </summary>
		private static int _errors=0;
		private static int _warnings=0;
		/// <summary>
		/// Navigates to the given error message
		/// </summary>
		private static void NavigateTo(object sender, EventArgs arguments)
		{
			Microsoft.VisualStudio.Shell.Task task = sender as Microsoft.VisualStudio.Shell.Task;
			if (task == null)
			{
				throw new ArgumentException("sender");
			}

			if (string.IsNullOrEmpty(task.Document))  //Just ignore files without valid name - should never happen
				return;

			// Opens the task's file through its project in the primary logical view; failure or a
			// missing frame ends navigation silently.
			System.IServiceProvider serviceProvider = new Microsoft.VisualStudio.Shell.ServiceProvider(EditorPackage.ApplicationObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider);
			// Get the open document service from COM
			IVsUIShellOpenDocument openDoc = serviceProvider.GetService(typeof(IVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
			if (openDoc == null)
			{
				return;
			}

			IVsWindowFrame frame;
			Microsoft.VisualStudio.OLE.Interop.IServiceProvider provider;
			IVsUIHierarchy hier;
			uint itemid;
			Guid logicalView = Microsoft.VisualStudio.VSConstants.LOGVIEWID_Primary;

			// open the file in the same window as the error was generated from...
			if (Microsoft.VisualStudio.ErrorHandler.Failed(openDoc.OpenDocumentViaProject(task.Document, ref logicalView, out provider, out hier, out itemid, out frame)) || frame == null)
			{
				return;
			}
		

			object docData;
			frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out docData);

			// Get the VsTextBuffer
			VsTextBuffer buffer = docData as VsTextBuffer;
			// Document data that is not itself a text buffer is asked for one through
			// IVsTextBufferProvider.
			if (buffer == null)
			{
				IVsTextBufferProvider bufferProvider = docData as IVsTextBufferProvider;
				if (bufferProvider != null)
				{
					IVsTextLines lines;
					Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(bufferProvider.GetTextBuffer(out lines));
					buffer = lines as VsTextBuffer;
					if (buffer == null)
					{
						// couldn't get a VsTextBuffer... this happens if this is a designer window,
						// so don't attempt to navigate to any error position.
						return;
					}
				}
			}

			// Without a text buffer, a T4 file shown in an EditorPane is navigated directly by
			// moving that editor's caret to the task's 0-based line and column and focusing it; a
			// task whose text contains a particular phrase opens a fixed web page in the IDE
			// instead.
			if (buffer == null)
			{
				if (docData is EditorPane && 
					((docData as EditorPane).fileName.ToLower().EndsWith(".tt") || 
					(docData as EditorPane).fileName.ToLower().EndsWith(".ttinclude") || 
					(docData as EditorPane).fileName.ToLower().EndsWith(".t4")) &&
					(docData as EditorPane).editorControl != null)
				{
					if (task.Text.Contains("buying PRO EDITION"))
					{
						EditorPackage.ApplicationObject.ItemOperations.Navigate("http://shop.example/buy", vsNavigateOptions.vsNavigateOptionsDefault);
						return;
					}

					(docData as EditorPane).editorControl.editor1.Caret.Offset = (docData as EditorPane).editorControl.editor1.Document.PositionToOffset(new ActiproSoftware.SyntaxEditor.DocumentPosition(task.Line, task.Column));
					(docData as EditorPane).editorControl.editor1.Focus();
				}
			}
			else
			{
				// Get the text manager to navigate
				IVsTextManager textMgr = serviceProvider.GetService(typeof(VsTextManagerClass)) as IVsTextManager;
				if (textMgr == null)
				{
					return;
				}
				// Navigate the buffer to the line and column
				textMgr.NavigateToLineAndColumn(buffer, ref logicalView, task.Line, task.Column, task.Line, task.Column);
			}
		}

		/// <summary>
		/// True when the text contains one of the listed schemes followed by "//" or "\\"; a null
		/// text throws.
		/// </summary>
		private static bool ContainsLink(string text)
		{
			if( text == null )
				throw new ArgumentNullException("text");

			Match urlMatch = Regex.Match(text, @"((https?|ftp|gopher|telnet|file|notes|ms-help):((//)|(\\\\))+[\w\d:#@%/;$()~_?\+-=\\\.&]*)");
			return urlMatch.Success;
		}

		// Opens the external link when the Task.Help event is raised.
		private static void task_Help(object sender, EventArgs e)
		{
			// Uses the same pattern as ContainsLink and opens the first URL found in the IDE's
			// browser; Captures[0] holds the whole match.
			Microsoft.VisualStudio.Shell.Task task = sender as Microsoft.VisualStudio.Shell.Task;
			if( task == null ) {
				throw new ArgumentException("sender");
			}

			string link = null;

			//
			// Try to match a URL first. This is the
			// easiest case because we just get the
			// URLs
			Match linkMatch = Regex.Match(task.Text, @"((https?|ftp|gopher|telnet|file|notes|ms-help):((//)|(\\\\))+[\w\d:#@%/;$()~_?\+-=\\\.&]*)");
			if (linkMatch.Success) {
				link = linkMatch.Captures[0].Value;
			}
			if( link != null ) {
				EditorPackage.ApplicationObject.ItemOperations.Navigate(link, vsNavigateOptions.vsNavigateOptionsDefault);
			}
		}
		#endregion

		#region enums

		/// <summary>
		/// Error yields a high-priority error task in WriteVisualStudioErrorList; Warning yields a
		/// normal-priority warning.
		/// </summary>
		public enum MessageCategory : int
		{
			Error,
			Warning
		}

		#endregion

	}
	#endregion
}
