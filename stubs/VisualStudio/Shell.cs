// Plain stand-in for Visual Studio: the shell services that the packages and their editors ask their site for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudio
{
	// The service provider that packages, editor factories and panes are sited with (COM QueryService and managed GetService).
	sealed class ServiceSite : Microsoft.VisualStudio.OLE.Interop.IServiceProvider, IServiceProvider
	{
		/// <summary>
		/// Looks the service up by the GUID of its registered type alone and ignores riid,
		/// returning the object's IUnknown whatever interface was asked for, where Visual Studio's
		/// QueryService gives a pointer to the interface riid names.
		/// </summary>
		readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		public void Add(object service, params Type[] serviceTypes)
		{
			foreach (Type serviceType in serviceTypes)
			{
				services[serviceType] = service;
			}
		}

		public object GetService(Type serviceType)
		{
			return serviceType != null && services.TryGetValue(serviceType, out object service) ? service : null;
		}

		public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
		{
			Guid id = guidService;
			object service = services.FirstOrDefault(s => s.Key.GUID == id).Value;
			ppvObject = service == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(service);
			return service == null ? unchecked((int)0x80004002) : VSConstants.S_OK;
		}
	}

	// IVsShell: the shell is never in its zombie state here.
	sealed class ShellModel
	{
		readonly List<IVsShellPropertyEvents> sinks = new List<IVsShellPropertyEvents>();

		/// <summary>
		/// Only the zombie property is answered, and always with false; any other property gives
		/// E_NOTIMPL, unlike Visual Studio's shell, which answers its other properties too.
		/// </summary>
		public int GetProperty(int propid, out object pvar)
		{
			pvar = propid == (int)__VSSPROPID.VSSPROPID_Zombie ? (object)false : null;
			return pvar == null ? VSConstants.E_NOTIMPL : VSConstants.S_OK;
		}

		/// <summary>
		/// Sinks are only stored and never called, unlike Visual Studio, which sends
		/// OnShellPropertyChange to them when a shell property changes.
		/// </summary>
		public int AdviseShellPropertyChanges(IVsShellPropertyEvents pSink, out uint pdwCookie)
		{
			sinks.Add(pSink);
			pdwCookie = (uint)sinks.Count;
			return VSConstants.S_OK;
		}

		public int UnadviseShellPropertyChanges(uint dwCookie)
		{
			sinks[(int)dwCookie - 1] = null;
			return VSConstants.S_OK;
		}
	}

	// IVsRegisterEditors: the shell sites each factory it is given; the host opens files with them.
	sealed class RegisterEditorsModel
	{
		readonly Host host;
		readonly List<Guid> cookies = new List<Guid>();

		public RegisterEditorsModel(Host host)
		{
			this.host = host;
		}

		public int RegisterEditor(ref Guid rguidEditor, IVsEditorFactory pVsPF, out uint pdwCookie)
		{
			ErrorHandler.ThrowOnFailure(pVsPF.SetSite(host.Site));
			host.EditorFactories[rguidEditor] = pVsPF;
			cookies.Add(rguidEditor);
			pdwCookie = (uint)cookies.Count;
			return VSConstants.S_OK;
		}

		public int UnregisterEditor(uint dwCookie)
		{
			Guid editor = cookies[(int)dwCookie - 1];
			if (host.EditorFactories.TryGetValue(editor, out IVsEditorFactory factory))
			{
				factory.Close();
				host.EditorFactories.Remove(editor);
			}
			return VSConstants.S_OK;
		}
	}

	// IVsOutputWindow and its panes: pane text goes to standard output and is kept per pane.
	sealed class OutputWindowModel
	{
		readonly Host host;
		readonly Dictionary<Guid, OutputPaneModel> panes = new Dictionary<Guid, OutputPaneModel>();

		public OutputWindowModel(Host host)
		{
			this.host = host;
		}

		public OutputPaneModel Pane(string name) => panes.Values.FirstOrDefault(p => p.Name == name);

		public int CreatePane(ref Guid rguidPane, string pszPaneName, int fInitVisible, int fClearWithSolution)
		{
			if (!panes.ContainsKey(rguidPane))
			{
				panes[rguidPane] = new OutputPaneModel(host, pszPaneName);
			}
			return VSConstants.S_OK;
		}

		public int GetPane(ref Guid rguidPane, out IVsOutputWindowPane ppPane)
		{
			ppPane = panes.TryGetValue(rguidPane, out OutputPaneModel pane) ? ComProxy.Create<IVsOutputWindowPane>(pane) : null;
			return pane == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
		}
	}

	sealed class OutputPaneModel
	{
		readonly Host host;

		public OutputPaneModel(Host host, string name)
		{
			this.host = host;
			Name = name;
		}

		public string Name { get; }
		public StringBuilder Text { get; } = new StringBuilder();

		public int OutputString(string pszOutputString)
		{
			lock (Text)
			{
				Text.Append(pszOutputString);
				host.Write(pszOutputString);
			}
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Does nothing in this stub; in Visual Studio it brings the pane to the front of the
		/// Output window.
		/// </summary>
		public int Activate() => VSConstants.S_OK;
	}

	// IVsTaskList of the Error List: reads the registered providers' items on each refresh and prints the new ones.
	sealed class ErrorListModel
	{
		readonly Host host;
		readonly Dictionary<uint, IVsTaskProvider> providers = new Dictionary<uint, IVsTaskProvider>();
		uint lastCookie;

		public ErrorListModel(Host host)
		{
			this.host = host;
		}

		public List<IVsTaskItem> Items { get; private set; } = new List<IVsTaskItem>();

		public int RegisterTaskProvider(IVsTaskProvider pProvider, out uint pdwProviderCookie)
		{
			providers[pdwProviderCookie = ++lastCookie] = pProvider;
			return VSConstants.S_OK;
		}

		public int UnregisterTaskProvider(uint dwProviderCookie)
		{
			providers.Remove(dwProviderCookie);
			return RefreshTasks(dwProviderCookie);
		}

		/// <summary>
		/// The cookie is not used: each refresh enumerates the items of all registered providers,
		/// while Visual Studio refreshes the provider the cookie names.
		/// </summary>
		public int RefreshTasks(uint dwProviderCookie)
		{
			var items = new List<IVsTaskItem>();
			var one = new IVsTaskItem[1];
			var fetched = new uint[1];
			foreach (IVsTaskProvider provider in providers.Values)
			{
				ErrorHandler.ThrowOnFailure(provider.EnumTaskItems(out IVsEnumTaskItems enumerator));
				while (enumerator.Next(1, one, fetched) == VSConstants.S_OK && fetched[0] == 1)
				{
					items.Add(one[0]);
				}
			}
			foreach (IVsTaskItem item in items.Except(Items))
			{
				host.Print("Error List: " + Describe(item));
			}
			Items = items;
			return VSConstants.S_OK;
		}

		public static string Describe(IVsTaskItem item)
		{
			item.Document(out string document);
			item.Line(out int line);
			item.Column(out int column);
			item.get_Text(out string text);
			uint category = 0;
			(item as IVsErrorItem)?.GetCategory(out category);
			string kind = category == (uint)__VSERRORCATEGORY.EC_ERROR ? "error" : category == (uint)__VSERRORCATEGORY.EC_WARNING ? "warning" : "message";
			return string.Format("{0}({1},{2}): {3}: {4}", document, line + 1, column + 1, kind, text);
		}
	}

	// IVsUIShell: tool window frames, and the save of a document through its IPersistFileFormat.
	sealed class UIShellModel
	{
		readonly Host host;

		public UIShellModel(Host host)
		{
			this.host = host;
		}

		public int CreateToolWindow(uint grfCTW, uint dwToolWindowId, object punkTool, ref Guid rclsidTool, ref Guid rguidPersistenceSlot, ref Guid rguidAutoActivate, Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp, string pszCaption, int[] pfDefaultPosition, out IVsWindowFrame ppWindowFrame)
		{
			ErrorHandler.ThrowOnFailure(((IVsWindowPane)punkTool).SetSite(psp ?? host.Site));
			ppWindowFrame = new WindowFrame(host, punkTool, null, null, pszCaption).Com;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// grfSave and pszUntitledPath are ignored and pfCanceled is always 0: no Save As dialog
		/// appears and the document goes to its current file, whereas Visual Studio asks for a file
		/// name on a Save As.
		/// </summary>
		public int SaveDocDataToFile(VSSAVEFLAGS grfSave, object pPersistFile, string pszUntitledPath, out string pbstrDocumentNew, out int pfCanceled)
		{
			var file = (IPersistFileFormat)pPersistFile;
			ErrorHandler.ThrowOnFailure(file.GetCurFile(out pbstrDocumentNew, out uint format));
			ErrorHandler.ThrowOnFailure(file.Save(pbstrDocumentNew, 1, format));
			file.SaveCompleted(pbstrDocumentNew);
			pfCanceled = 0;
			return VSConstants.S_OK;
		}
	}

	// IVsUIShellOpenDocument: opens (or finds) the document's window, as an error list navigation asks.
	sealed class OpenDocumentModel
	{
		readonly Host host;

		public OpenDocumentModel(Host host)
		{
			this.host = host;
		}

		public int OpenDocumentViaProject(string pszMkDocument, ref Guid rguidLogicalView, out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP, out IVsUIHierarchy ppHier, out uint pitemid, out IVsWindowFrame ppWindowFrame)
		{
			ppWindowFrame = host.Open(pszMkDocument);
			ppSP = host.Site;
			ppHier = null;
			pitemid = host.Project?.Find(pszMkDocument)?.Id ?? VSConstants.VSITEMID_NIL;
			return ppWindowFrame == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
		}
	}

	// One open document of the running document table.
	sealed class Document
	{
		public uint Cookie;
		public string Moniker;
		public object DocData;
		public IVsHierarchy Hierarchy;
		public uint ItemId;
	}

	// IVsRunningDocumentTable: the documents that are open (their DocData), by moniker and cookie.
	sealed class RunningDocumentTableModel
	{
		public List<Document> Documents { get; } = new List<Document>();

		public Document Register(string moniker, IVsHierarchy hierarchy, uint itemId, object docData)
		{
			var document = new Document { Cookie = (uint)Documents.Count + 1, Moniker = moniker, DocData = docData, Hierarchy = hierarchy, ItemId = itemId };
			Documents.Add(document);
			(docData as IVsPersistDocData)?.OnRegisterDocData(document.Cookie, hierarchy, itemId);
			return document;
		}

		public Document Find(string moniker) => Documents.FirstOrDefault(d => string.Equals(d.Moniker, moniker, StringComparison.OrdinalIgnoreCase));

		public int RegisterAndLockDocument(uint grfRDTLockType, string pszMkDocument, IVsHierarchy pHier, uint itemid, IntPtr punkDocData, out uint pdwCookie)
		{
			pdwCookie = Register(pszMkDocument, pHier, itemid, Marshal.GetObjectForIUnknown(punkDocData)).Cookie;
			return VSConstants.S_OK;
		}

		public int FindAndLockDocument(uint dwRDTLockType, string pszMkDocument, out IVsHierarchy ppHier, out uint pitemid, out IntPtr ppunkDocData, out uint pdwCookie)
		{
			Document document = Find(pszMkDocument);
			ppHier = document?.Hierarchy;
			pitemid = document?.ItemId ?? VSConstants.VSITEMID_NIL;
			ppunkDocData = document == null ? IntPtr.Zero : Marshal.GetIUnknownForObject(document.DocData);
			pdwCookie = document?.Cookie ?? 0;
			return document == null ? 1 : VSConstants.S_OK;
		}

		/// <summary>
		/// No lock counts are kept and no save events are raised here, unlike Visual Studio's
		/// table, which counts locks and tells its event sinks of each save.
		/// </summary>
		public int UnlockDocument(uint grfRDTLockType, uint dwCookie) => VSConstants.S_OK;

		public int NotifyOnAfterSave(uint dwCookie) => VSConstants.S_OK;
	}

	// IVsMonitorSelection: the active window frame and document frame are those of the document opened last.
	sealed class MonitorSelectionModel
	{
		const uint SEID_WindowFrame = 1, SEID_DocumentFrame = 2;
		readonly Host host;

		public MonitorSelectionModel(Host host)
		{
			this.host = host;
		}

		public int GetCurrentElementValue(uint elementid, out object pvarValue)
		{
			pvarValue = elementid == SEID_WindowFrame || elementid == SEID_DocumentFrame ? host.ActiveFrame?.Com : null;
			return VSConstants.S_OK;
		}
	}

	// IVsSolution: the solution holds the one project given with --project.
	sealed class SolutionServiceModel
	{
		readonly Host host;

		public SolutionServiceModel(Host host)
		{
			this.host = host;
		}

		public int GetProjectOfUniqueName(string pszUniqueName, out IVsHierarchy ppHierarchy)
		{
			ProjectFile project = host.Project;
			bool found = project != null && (string.Equals(pszUniqueName, System.IO.Path.GetFileName(project.FullName), StringComparison.OrdinalIgnoreCase) || string.Equals(pszUniqueName, project.FullName, StringComparison.OrdinalIgnoreCase));
			ppHierarchy = found ? project.Hierarchy : null;
			return found ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
		}
	}

	// IVsWindowFrame: a document or tool window shown in a Form that holds the pane's window.
	sealed class WindowFrame
	{
		// Visual Studio's standard command set (VSStd97) and its Find and Replace commands.
		static readonly Guid standardCommands = new Guid("5efc7975-14bc-11cf-9b2b-00aa00573819");
		const uint cmdidFind = 97, cmdidReplace = 230;
		readonly Host host;

		public WindowFrame(Host host, object docView, object docData, string moniker, string caption)
		{
			this.host = host;
			DocView = docView;
			DocData = docData;
			Moniker = moniker;
			Caption = string.IsNullOrEmpty(caption) ? System.IO.Path.GetFileName(moniker) : caption;
			Com = ComProxy.Create<IVsWindowFrame>(this);
			host.Frames.Add(this);
		}

		public IVsWindowFrame Com { get; }
		public object DocView { get; }
		public object DocData { get; }
		public string Moniker { get; }
		public string Caption { get; }
		public Form Form { get; private set; }

		public int Show()
		{
			if (Form == null)
			{
				Form = new Form { Text = Caption + " - Visual Studio (stand-in)", Width = 900, Height = 650, KeyPreview = true };
				Form.KeyDown += OnKeyDown;
				Form.FormClosing += OnClosing;
				ErrorHandler.ThrowOnFailure(((IVsWindowPane)DocView).CreatePaneWindow(Form.Handle, 0, 0, Form.ClientSize.Width, Form.ClientSize.Height, out IntPtr hwnd));
				Control window = Control.FromHandle(hwnd);
				if (window != null)
				{
					window.Dock = DockStyle.Fill;
					Form.Controls.Add(window);
				}
			}
			Form.Show();
			if (DocData != null)
			{
				host.ActiveFrame = this;
			}
			return VSConstants.S_OK;
		}

		// Visual Studio's keys for what the host routes: Ctrl+S saves the active document (File > Save), Ctrl+F and Ctrl+H
		// run the Find and Replace commands.
		void OnKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyData)
			{
				case Keys.Control | Keys.S: host.Try(() => { host.Save(); return true; }); break;
				case Keys.Control | Keys.F: host.Try(() => host.Exec(standardCommands, cmdidFind)); break;
				case Keys.Control | Keys.H: host.Try(() => host.Exec(standardCommands, cmdidReplace)); break;
				default: return;
			}
			e.Handled = e.SuppressKeyPress = true;
		}

		// Closing the window of a changed document (the DocData's own dirty state) asks, as Visual Studio does: Yes saves
		// it (a canceled or failed save keeps the window open), No drops the changes, Cancel keeps the window open.
		void OnClosing(object sender, FormClosingEventArgs e)
		{
			int dirty = 0;
			if (DocData is IVsPersistDocData persistDocData)
			{
				persistDocData.IsDocDataDirty(out dirty);
			}
			else
			{
				(DocData as IPersistFileFormat)?.IsDirty(out dirty);
			}
			if (dirty != 0)
			{
				DialogResult answer = MessageBox.Show(Form, "Save changes to the following items?\n\n" + Moniker, "Microsoft Visual Studio", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				e.Cancel = answer == DialogResult.Cancel || answer == DialogResult.Yes && !host.Try(() => host.Save(this));
			}
		}

		/// <summary>
		/// grfSaveOptions is ignored, so this closes without asking to save, where Visual Studio
		/// prompts when the options ask it to.
		/// </summary>
		public int CloseFrame(uint grfSaveOptions)
		{
			((IVsWindowPane)DocView).ClosePane();
			if (DocData != null)
			{
				(DocData as IVsPersistDocData)?.Close();
				host.Documents.Documents.RemoveAll(d => d.DocData == DocData);
			}
			Form?.Dispose();
			Form = null;
			host.Frames.Remove(this);
			if (host.ActiveFrame == this)
			{
				host.ActiveFrame = null;
			}
			return VSConstants.S_OK;
		}

		/// <summary>
		/// Only these four properties are answered; any other gives E_NOTIMPL, though Visual
		/// Studio's frames answer many more.
		/// </summary>
		public int GetProperty(int propid, out object pvar)
		{
			switch ((__VSFPROPID)propid)
			{
				case __VSFPROPID.VSFPROPID_DocView: pvar = DocView; break;
				case __VSFPROPID.VSFPROPID_DocData: pvar = DocData; break;
				case __VSFPROPID.VSFPROPID_pszMkDocument: pvar = Moniker; break;
				case __VSFPROPID.VSFPROPID_Caption: pvar = Caption; break;
				default: pvar = null; return VSConstants.E_NOTIMPL;
			}
			return VSConstants.S_OK;
		}
	}
}
