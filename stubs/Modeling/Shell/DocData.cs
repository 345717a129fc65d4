// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Shell): the editor factory, the document data and its subordinate documents, plain.
// The shell layer sits on the MPF and the interop assemblies, which are not CLS-compliant.
#pragma warning disable CS3001, CS3002, CS3003, CS3009
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = System.IServiceProvider;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	// The editor factory: CreateEditorInstance creates the document data and its view, which the host then loads and sites.
	public abstract class ModelingEditorFactory : IVsEditorFactory
	{
		protected ModelingEditorFactory(IServiceProvider serviceProvider)
		{
			ServiceProvider = serviceProvider;
		}

		protected IServiceProvider ServiceProvider { get; }

		public abstract ModelingDocData CreateDocData(string fileName, IVsHierarchy hierarchy, uint itemId);

		protected abstract ModelingDocView CreateDocView(ModelingDocData docData, string physicalView, out string editorCaption);

		int IVsEditorFactory.CreateEditorInstance(uint grfCreateDoc, string pszMkDocument, string pszPhysicalView, IVsHierarchy pvHier, uint itemid, IntPtr punkDocDataExisting,
			out IntPtr ppunkDocView, out IntPtr ppunkDocData, out string pbstrEditorCaption, out Guid pguidCmdUI, out int pgrfCDW)
		{
			ppunkDocView = ppunkDocData = IntPtr.Zero;
			pbstrEditorCaption = null;
			pguidCmdUI = GetType().GUID;
			pgrfCDW = 0;
			ModelingDocData docData = punkDocDataExisting == IntPtr.Zero ? CreateDocData(pszMkDocument, pvHier, itemid) : Marshal.GetObjectForIUnknown(punkDocDataExisting) as ModelingDocData;
			if (docData == null)
			{
				return VSConstants.VS_E_INCOMPATIBLEDOCDATA;
			}
			ModelingDocView docView = CreateDocView(docData, pszPhysicalView, out pbstrEditorCaption);
			ppunkDocView = Marshal.GetIUnknownForObject(docView);
			ppunkDocData = Marshal.GetIUnknownForObject(docData);
			return VSConstants.S_OK;
		}

		int IVsEditorFactory.MapLogicalView(ref Guid rguidLogicalView, out string pbstrPhysicalView)
		{
			pbstrPhysicalView = null;
			return rguidLogicalView == VSConstants.LOGVIEWID_Primary ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
		}

		int IVsEditorFactory.SetSite(OLE.Interop.IServiceProvider psp) => VSConstants.S_OK;

		int IVsEditorFactory.Close() => VSConstants.S_OK;
	}

	public class DocumentSavedEventArgs : EventArgs
	{
		public DocumentSavedEventArgs(string oldFileName, string newFileName)
		{
			OldFileName = oldFileName;
			NewFileName = newFileName;
		}

		public string OldFileName { get; }
		public string NewFileName { get; }
	}

	// A document as the running document table holds it: loaded by LoadDocData; saved by SaveDocData, which asks CanSave and
	// then has the shell save the file through IPersistFileFormat.
	public abstract class DocData : IVsPersistDocData, IPersistFileFormat, IDisposable
	{
		private bool dirty;

		protected DocData(IServiceProvider serviceProvider, Guid editorFactoryId)
		{
			ServiceProvider = serviceProvider;
			EditorFactoryId = editorFactoryId;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public uint Cookie { get; private set; }
		public string FileName { get; internal set; }
		public IVsHierarchy Hierarchy { get; private set; }
		public uint ItemId { get; private set; } = VSConstants.VSITEMID_NIL;
		internal Guid EditorFactoryId { get; }

		protected virtual string FormatList => string.Empty;

		// Visual Studio's AutoRecover keeps backups of changed documents; the host keeps none.
		public virtual void MarkDocumentChangedForBackup()
		{
		}

		public int SetDocDataDirty(int dirty)
		{
			this.dirty = dirty != 0;
			return VSConstants.S_OK;
		}

		// The host has no file change service (IVsFileChangeEx): no one watches the files, so there is nothing to suspend.
		protected void SuspendFileChangeNotification(string fileName)
		{
		}

		/// <summary>
		/// Empty as well. The real DocData resumes the file change notifications that
		/// SuspendFileChangeNotification held back for the file.
		/// </summary>
		protected void ResumeFileChangeNotification(string fileName)
		{
		}

		internal virtual void BeforeLoad()
		{
		}

		protected abstract void Load(string fileName, bool isReload);

		protected abstract void Save(string fileName);

		protected virtual bool CanSave(bool allowUserInterface) => true;

		protected virtual void OnDocumentLoaded(EventArgs e)
		{
		}

		protected virtual void OnDocumentReloaded(EventArgs e)
		{
		}

		protected virtual void OnDocumentSaved(EventArgs e)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			ServiceProvider = null;
		}

		#region IVsPersistDocData
		int IVsPersistDocData.LoadDocData(string pszMkDocument)
		{
			FileName = pszMkDocument;
			BeforeLoad();
			Load(pszMkDocument, false);
			OnDocumentLoaded(EventArgs.Empty);
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SaveDocData(VSSAVEFLAGS dwSave, out string pbstrMkDocumentNew, out int pfSaveCanceled)
		{
			pbstrMkDocumentNew = FileName;
			pfSaveCanceled = 0;
			if (!CanSave(dwSave != VSSAVEFLAGS.VSSAVE_SilentSave))
			{
				pfSaveCanceled = 1;
				return VSConstants.S_OK;
			}
			var uiShell = (IVsUIShell)ServiceProvider.GetService(typeof(SVsUIShell));
			return uiShell.SaveDocDataToFile(dwSave, this, FileName, out pbstrMkDocumentNew, out pfSaveCanceled);
		}

		int IVsPersistDocData.OnRegisterDocData(uint docCookie, IVsHierarchy pHierNew, uint itemidNew)
		{
			Cookie = docCookie;
			Hierarchy = pHierNew;
			ItemId = itemidNew;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.Close()
		{
			Dispose();
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.GetGuidEditorType(out Guid pClassID)
		{
			pClassID = EditorFactoryId;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.IsDocDataDirty(out int pfDirty)
		{
			pfDirty = dirty ? 1 : 0;
			return VSConstants.S_OK;
		}

		int IVsPersistDocData.SetUntitledDocPath(string pszDocDataPath) => VSConstants.E_NOTIMPL;
		int IVsPersistDocData.RenameDocData(uint grfAttribs, IVsHierarchy pHierNew, uint itemidNew, string pszMkDocumentNew) => VSConstants.E_NOTIMPL;
		/// <summary>
		/// Reload is off in this stub: the document reports itself as not reloadable and
		/// ReloadDocData returns E_NOTIMPL. The stub's own code therefore never calls Load with
		/// isReload true or OnDocumentReloaded, unlike the real DocData, which reloads the file
		/// when the shell asks.
		/// </summary>
		int IVsPersistDocData.IsDocDataReloadable(out int pfReloadable) { pfReloadable = 0; return VSConstants.S_OK; }
		int IVsPersistDocData.ReloadDocData(uint grfFlags) => VSConstants.E_NOTIMPL;
		#endregion

		#region IPersistFileFormat
		int IPersistFileFormat.Save(string pszFilename, int fRemember, uint nFormatIndex)
		{
			string oldFileName = FileName, newFileName = pszFilename ?? FileName;
			Save(newFileName);
			if (fRemember != 0)
			{
				FileName = newFileName;
				dirty = false;
			}
			OnDocumentSaved(new DocumentSavedEventArgs(oldFileName, newFileName));
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.GetCurFile(out string ppszFilename, out uint pnFormatIndex)
		{
			ppszFilename = FileName;
			pnFormatIndex = 0;
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.GetFormatList(out string ppszFormatList)
		{
			ppszFormatList = FormatList;
			return VSConstants.S_OK;
		}

		int IPersistFileFormat.IsDirty(out int pfIsDirty) => ((IVsPersistDocData)this).IsDocDataDirty(out pfIsDirty);
		int IPersistFileFormat.Load(string pszFilename, uint grfMode, int fReadOnly) => ((IVsPersistDocData)this).LoadDocData(pszFilename);
		int IPersistFileFormat.SaveCompleted(string pszFilename) => VSConstants.S_OK;
		int IPersistFileFormat.InitNew(uint nFormatIndex) => VSConstants.E_NOTIMPL;
		int IPersistFileFormat.GetClassID(out Guid pClassID) { pClassID = EditorFactoryId; return VSConstants.S_OK; }
		int IPersist.GetClassID(out Guid pClassID) { pClassID = EditorFactoryId; return VSConstants.S_OK; }
		#endregion
	}

	// Holds the document's encoding, as loaded, for its saves.
	public class ModelingDocStore
	{
		public Encoding Encoding { get; private set; }

		public void SetEncoding(Encoding encoding)
		{
			Encoding = encoding;
		}
	}

	// The document of a DSL model: a store over the DSL's domain models, the root element, and the document's error list items.
	public abstract class ModelingDocData : DocData
	{
		private ErrorListProvider errorListProvider;
		private List<ErrorListItem> pendingErrorListItems;

		protected ModelingDocData(IServiceProvider serviceProvider, Guid editorFactoryId) : base(serviceProvider, editorFactoryId)
		{
		}

		public Store Store { get; private set; }
		public ModelElement RootElement { get; private set; }
		public ModelingDocStore ModelingDocStore { get; private set; }
		public Encoding Encoding => ModelingDocStore?.Encoding;

		protected virtual string SerializedModel => string.Empty;

		protected abstract IList<Type> GetDomainModels();

		protected virtual Store CreateStore()
		{
			return new Store(ServiceProvider, GetDomainModels().ToArray());
		}

		public virtual void Initialize(Store sharedStore)
		{
			Store = sharedStore;
			Store.PropertyBag[typeof(ModelingDocData)] = this;
			// A change the user makes (any transaction but a load's) leaves the document changed until it is saved.
			Store.EventManagerDirectory.TransactionCommitted.Add((sender, e) => SetDocDataDirty(1));
			ModelingDocStore = new ModelingDocStore();
		}

		internal override void BeforeLoad()
		{
			if (Store == null)
			{
				Initialize(CreateStore());
			}
		}

		protected void SetRootElement(ModelElement rootElement)
		{
			RootElement = rootElement;
		}

		public virtual IEnumerable<ModelElement> GetAllElementsForValidation()
		{
			return Store.ElementDirectory.AllElements;
		}

		// Saves the part of the document that a subordinate document (the diagram file) stands for.
		protected internal virtual void SaveSubordinateFile(DocData subordinateDocument, string fileName)
		{
		}

		public void AddErrorListItem(ErrorListItem item)
		{
			if (pendingErrorListItems != null)
			{
				pendingErrorListItems.Add(item);
				return;
			}
			item.Document = item.Document ?? FileName;
			errorListProvider = errorListProvider ?? new ErrorListProvider(ServiceProvider);
			errorListProvider.Tasks.Add(item);
		}

		public void SuspendErrorListRefresh()
		{
			pendingErrorListItems = pendingErrorListItems ?? new List<ErrorListItem>();
		}

		public void ResumeErrorListRefresh()
		{
			List<ErrorListItem> pending = pendingErrorListItems ?? new List<ErrorListItem>();
			pendingErrorListItems = null;
			pending.ForEach(AddErrorListItem);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				errorListProvider?.Dispose();
				errorListProvider = null;
				Store?.Dispose();
			}
			base.Dispose(disposing);
		}
	}

	// The diagram file beside a model file, registered in the running document table while its model is open; saving it
	// saves the diagram part of its parent document.
	public class SubordinateDocData : DocData
	{
		public SubordinateDocData(ModelingDocData parentDocData, IServiceProvider serviceProvider) : base(serviceProvider, parentDocData.EditorFactoryId)
		{
			ParentDocData = parentDocData;
		}

		public ModelingDocData ParentDocData { get; }

		protected override void Load(string fileName, bool isReload)
		{
		}

		protected override void Save(string fileName)
		{
			ParentDocData.SaveSubordinateFile(this, fileName);
		}
	}

	public sealed class SubordinateDocumentLockHolder : IDisposable
	{
		private readonly IVsRunningDocumentTable runningDocumentTable;
		private readonly uint cookie;

		internal SubordinateDocumentLockHolder(SubordinateDocData subordinateDocData, IVsRunningDocumentTable runningDocumentTable, uint cookie)
		{
			SubordinateDocData = subordinateDocData;
			this.runningDocumentTable = runningDocumentTable;
			this.cookie = cookie;
		}

		public SubordinateDocData SubordinateDocData { get; private set; }

		public void Dispose()
		{
			if (SubordinateDocData != null)
			{
				runningDocumentTable.UnlockDocument((uint)_VSRDTFLAGS.RDT_EditLock, cookie);
				SubordinateDocData.Dispose();
				SubordinateDocData = null;
			}
		}
	}

	public static class SubordinateFileHelper
	{
		// The child item of the project item whose name ends with the extension (x.dratenix.diagram under x.dratenix).
		public static uint GetChildProjectItemId(IVsHierarchy hierarchy, uint parentItemId, string extension)
		{
			hierarchy.GetProperty(parentItemId, (int)__VSHPROPID.VSHPROPID_FirstChild, out object child);
			for (uint item = child == null ? VSConstants.VSITEMID_NIL : (uint)(int)child; item != VSConstants.VSITEMID_NIL; item = child == null ? VSConstants.VSITEMID_NIL : (uint)(int)child)
			{
				if (!ErrorHandler.Failed(hierarchy.GetCanonicalName(item, out string name)) && name != null && name.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
				{
					return item;
				}
				hierarchy.GetProperty(item, (int)__VSHPROPID.VSHPROPID_NextSibling, out child);
			}
			return VSConstants.VSITEMID_NIL;
		}

		// Registers the subordinate document in the running document table with an edit lock; null when that fails.
		public static SubordinateDocumentLockHolder LockSubordinateDocument(IServiceProvider serviceProvider, DocData parentDocData, string fileName, uint itemId)
		{
			var runningDocumentTable = serviceProvider.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
			var parent = parentDocData as ModelingDocData;
			if (runningDocumentTable == null || parent == null)
			{
				return null;
			}
			var subordinate = new SubordinateDocData(parent, serviceProvider) { FileName = fileName };
			IntPtr unknown = Marshal.GetIUnknownForObject(subordinate);
			try
			{
				if (ErrorHandler.Failed(runningDocumentTable.RegisterAndLockDocument((uint)_VSRDTFLAGS.RDT_EditLock, fileName, parent.Hierarchy, itemId, unknown, out uint cookie)))
				{
					return null;
				}
				return new SubordinateDocumentLockHolder(subordinate, runningDocumentTable, cookie);
			}
			finally
			{
				Marshal.Release(unknown);
			}
		}
	}
}
