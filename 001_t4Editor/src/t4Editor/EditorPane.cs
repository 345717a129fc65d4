/*
 * Acts as the Visual Studio window pane and document data for template files, and its window is an
 * EditorControl. The shell's persistence calls (IVsPersistDocData and IPersistFileFormat) map onto
 * EditorControl.LoadFile and SaveFile, the fileName field and the editor document's Modified flag.
 * Dirty state is never kept separately; it is always read from that flag. The standard VSStd97
 * edit commands are enabled in QueryStatus according to the control's state and carried out in
 * Exec by the matching control method.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;

namespace qualeNo
{
	/// <summary>
	/// The editor pane of a template file: the document view and the document data that EditorFactory creates.
	/// Loads and saves through EditorControl and routes the standard edit commands to it.
	/// </summary>
	public class EditorPane : WindowPane, IVsPersistDocData, IPersistFileFormat, IOleCommandTarget
	{
		/// <summary>
		/// The only format index; InitNew rejects any other.
		/// </summary>
		private const uint MyFormat = 0;
		/// <summary>
		/// In the shell's format list form: a description, a newline, the filter patterns, a
		/// newline.
		/// </summary>
		private const string MyFormatList = "Text Template (*.tt;*.t4;*.ttinclude)\n*.tt;*.t4;*.ttinclude\n";

		// The standard command set of Visual Studio (VSStd97) and the ids of the commands routed to the editor
		private static readonly Guid guidVSStd97 = new Guid("{5efc7975-14bc-11cf-9b2b-00aa00573819}");
		/// <summary>
		/// Command ids within the VSStd97 group; only these eight are handled, and any other id is
		/// answered as not supported.
		/// </summary>
		private const uint cmdidCopy = 15;
		private const uint cmdidCut = 16;
		private const uint cmdidPaste = 26;
		private const uint cmdidRedo = 29;
		private const uint cmdidSelectAll = 31;
		private const uint cmdidUndo = 43;
		private const uint cmdidFind = 97;
		private const uint cmdidReplace = 230;

		public string fileName;
		public EditorControl editorControl;

		public EditorPane()
		{
			Trace.WriteLine(string.Format(System.Globalization.CultureInfo.CurrentCulture, "Entering {0} constructor", typeof(EditorPane).ToString()));
			editorControl = new EditorControl(this);
		}

		public override IWin32Window Window
		{
			get
			{
				return editorControl;
			}
		}

		private bool IsDirty
		{
			get
			{
				// Dirty means the editor document's Modified flag, which both IsDocDataDirty and
				// IsDirty report.
				return editorControl.editor1.Document.Modified;
			}
		}

		#region IVsPersistDocData Members

		int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
		{
			pClassID = GuidList.guidEditorFactory;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
		{
			pfDirty = IsDirty ? 1 : 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath)
		{
			fileName = pszDocDataPath;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.LoadDocData(string pszMkDocument)
		{
			return ((IPersistFileFormat)this).Load(pszMkDocument, 0, 0);
		}

		int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			// Until the shell reports a new name, the current file name is handed back and the
			// save counts as not cancelled.
			pbstrMkDocumentNew = fileName;
			pfSaveCanceled = 0;

			if (dwSave == VSSAVEFLAGS.VSSAVE_Save || dwSave == VSSAVEFLAGS.VSSAVE_SilentSave)
			{
				// Save and silent save write straight to fileName with the remember flag set.
				return ((IPersistFileFormat)this).Save(fileName, 1, MyFormat);
			}

			// Save As and Save Copy As ask the shell for the new name; it calls back IPersistFileFormat.Save
			IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
			if (uiShell == null)
			{
				return VSConstants.E_NOTIMPL;
			}
			return uiShell.SaveDocDataToFile(dwSave, this, fileName, out pbstrMkDocumentNew, out pfSaveCanceled);
		}

		int IVsPersistDocData.Close()
		{
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew)
		{
			fileName = pszMkDocumentNew;
			// Keeps the editor document's file name in step with the pane's.
			editorControl.editor1.Document.Filename = pszMkDocumentNew;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable)
		{
			pfReloadable = 1;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.ReloadDocData(uint grfFlags)
		{
			// Reload reads fileName again, which replaces the current text.
			return ((IPersistFileFormat)this).Load(fileName, 0, 0);
		}

		#endregion

		#region IPersistFileFormat Members

		int IPersistFileFormat.GetClassID(out Guid pClassID)
		{
			pClassID = GuidList.guidEditorFactory;
			return VSConstants.S_OK;
		}

		int IPersist.GetClassID(out Guid pClassID)
		{
			pClassID = GuidList.guidEditorFactory;
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.IsDirty(out int pfIsDirty)
		{
			pfIsDirty = IsDirty ? 1 : 0;
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.InitNew(uint nFormatIndex)
		{
			if (nFormatIndex != MyFormat)
			{
				return VSConstants.E_INVALIDARG;
			}
			// A new document starts as not modified.
			editorControl.editor1.Document.Modified = false;
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.Load(string pszFilename, uint grfMode, int fReadOnly)
		{
			if (pszFilename == null)
			{
				return VSConstants.E_INVALIDARG;
			}
			// fileName is set only after LoadFile returns, so it keeps its old value if LoadFile
			// throws.
			editorControl.LoadFile(pszFilename, null);
			fileName = pszFilename;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Saves to the given file (the current one when null); only a remembered save makes it the current file.
		/// </summary>
		int IPersistFileFormat.Save(string pszFilename, int fRemember, uint nFormatIndex)
		{
			string target = pszFilename ?? fileName;
			// Captured before saving so that a copy save can restore it afterwards.
			bool wasDirty = IsDirty;

			editorControl.SaveFile(target, null);

			// A null name means the current file, which counts as a remembered save.
			if (fRemember != 0 || pszFilename == null)
			{
				fileName = target;
				editorControl.editor1.Document.Filename = target;
			}
			else
			{
				// A copy save leaves the current file and its Modified flag as they were, whatever
				// SaveFile did to the flag. For example, Save Copy As on a modified document
				// leaves the pane modified.
				editorControl.editor1.Document.Modified = wasDirty;
			}
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.SaveCompleted(string pszFilename)
		{
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.GetCurFile(out string ppszFilename, out uint pnFormatIndex)
		{
			ppszFilename = fileName;
			pnFormatIndex = MyFormat;
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.GetFormatList(out string ppszFormatList)
		{
			ppszFormatList = MyFormatList;
			return VSConstants.S_OK;
		}

		#endregion

		#region IOleCommandTarget Members

		int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// Commands of any other group are refused as an unknown group.
			if (pguidCmdGroup != guidVSStd97)
			{
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
			}

			// An unknown id ends the whole call with not supported, and the entries after it are
			// left unfilled.
			for (int i = 0; i < cCmds; i++)
			{
				bool enabled;
				switch (prgCmds[i].cmdID)
				{
					case cmdidCopy:
					case cmdidCut:
						// Copy and Cut are enabled only when the selection is not empty.
						enabled = editorControl.SelectionLength > 0;
						break;
					case cmdidPaste:
						enabled = editorControl.CanPaste(null);
						break;
					case cmdidUndo:
						enabled = editorControl.CanUndo;
						break;
					case cmdidRedo:
						enabled = editorControl.CanRedo;
						break;
					case cmdidSelectAll:
					case cmdidFind:
					case cmdidReplace:
						// Select All, Find and Replace are always enabled.
						enabled = true;
						break;
					default:
						return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
				}
				// Every handled command is marked as supported, and the enabled bit is added only
				// when its state allows it.
				prgCmds[i].cmdf = (uint)OLECMDF.OLECMDF_SUPPORTED | (enabled ? (uint)OLECMDF.OLECMDF_ENABLED : 0);
			}
			return VSConstants.S_OK;
		}

		int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			if (pguidCmdGroup != guidVSStd97)
			{
				return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_UNKNOWNGROUP;
			}

			switch (nCmdID)
			{
				case cmdidCopy:
					editorControl.Copy();
					break;
				case cmdidCut:
					editorControl.Cut();
					break;
				case cmdidPaste:
					editorControl.Paste();
					break;
				case cmdidUndo:
					editorControl.Undo();
					break;
				case cmdidRedo:
					editorControl.Redo();
					break;
				case cmdidSelectAll:
					editorControl.SelectAll();
					break;
				case cmdidFind:
				case cmdidReplace:
					// Find and Replace both open the same find and replace form.
					editorControl.ShowFindReplaceForm();
					break;
				default:
					return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
			}
			return VSConstants.S_OK;
		}

		#endregion
	}
}
