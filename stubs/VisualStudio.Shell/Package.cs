// Stand-in for Visual Studio's managed package framework (MPF): plain, only what the parts and the other stand-ins call.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
	// The base of a package: the host sites it (SetSite), which runs Initialize; services come from the package's own
	// container first, then from the site; editor factories and output panes go through the host's services.
	public abstract class Package : IVsPackage, System.IServiceProvider, IOleCommandTarget, IVsToolboxItemProvider
	{
		static System.IServiceProvider globalProvider;
		readonly ServiceContainer services = new ServiceContainer();
		readonly List<uint> editorFactoryCookies = new List<uint>();
		ServiceProvider site;

		protected Package()
		{
			services.AddService(typeof(IMenuCommandService), new OleMenuCommandService(this));
		}

		public static object GetGlobalService(Type serviceType)
		{
			return globalProvider?.GetService(serviceType);
		}

		protected virtual void Initialize()
		{
		}

		protected virtual object GetService(Type serviceType)
		{
			if (typeof(Package).IsAssignableFrom(serviceType) && serviceType.IsInstanceOfType(this))
			{
				return this;
			}
			return services.GetService(serviceType) ?? site?.GetService(serviceType);
		}

		object System.IServiceProvider.GetService(Type serviceType)
		{
			return GetService(serviceType);
		}

		// Hands the factory to the host's IVsRegisterEditors under the factory's GUID.
		protected void RegisterEditorFactory(IVsEditorFactory factory)
		{
			var registerEditors = (IVsRegisterEditors)GetService(typeof(SVsRegisterEditors));
			Guid editor = factory.GetType().GUID;
			ErrorHandler.ThrowOnFailure(registerEditors.RegisterEditor(ref editor, factory, out uint cookie));
			editorFactoryCookies.Add(cookie);
		}

		public IVsOutputWindowPane GetOutputPane(Guid page, string caption)
		{
			var outputWindow = (IVsOutputWindow)GetService(typeof(SVsOutputWindow));
			if (outputWindow == null)
			{
				return null;
			}
			if (ErrorHandler.Failed(outputWindow.GetPane(ref page, out IVsOutputWindowPane pane)) || pane == null)
			{
				ErrorHandler.ThrowOnFailure(outputWindow.CreatePane(ref page, caption, 1, 1));
				ErrorHandler.ThrowOnFailure(outputWindow.GetPane(ref page, out pane));
			}
			pane.Activate();
			return pane;
		}

		protected virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			return null;
		}

		// The toolbox item's data crosses to the in-process host as a GC handle in place of an HGLOBAL; the host frees it.
		int IVsToolboxItemProvider.GetItemContent(string szItemID, ushort format, out IntPtr pGlobal)
		{
			object data = GetToolboxItemData(szItemID, DataFormats.GetFormat(format));
			pGlobal = data == null ? IntPtr.Zero : GCHandle.ToIntPtr(GCHandle.Alloc(data));
			return data == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}
			var registerEditors = GetService(typeof(SVsRegisterEditors)) as IVsRegisterEditors;
			foreach (uint cookie in editorFactoryCookies)
			{
				registerEditors?.UnregisterEditor(cookie);
			}
			editorFactoryCookies.Clear();
			if (globalProvider == site)
			{
				globalProvider = null;
			}
			site?.Dispose();
			site = null;
		}

		#region IVsPackage
		public int SetSite(OLE.Interop.IServiceProvider psp)
		{
			site = new ServiceProvider(psp);
			globalProvider = site;
			Initialize();
			return VSConstants.S_OK;
		}

		int IVsPackage.Close()
		{
			Dispose(true);
			return VSConstants.S_OK;
		}

		/// <summary>
		/// This stub always answers that the package can close. The MPF Package passes the call to
		/// a virtual QueryClose(out bool) that subclasses can override to refuse; this stub has no
		/// such hook.
		/// </summary>
		int IVsPackage.QueryClose(out int pfCanClose)
		{
			pfCanClose = 1;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// In this stub these four return E_NOTIMPL. The MPF Package creates tool windows, hands
		/// out automation objects and property pages, and handles default resets here.
		/// </summary>
		int IVsPackage.CreateTool(ref Guid rguidPersistenceSlot) => VSConstants.E_NOTIMPL;
		int IVsPackage.GetAutomationObject(string pszPropName, out object ppDisp) { ppDisp = null; return VSConstants.E_NOTIMPL; }
		int IVsPackage.GetPropertyPage(ref Guid rguidPage, VSPROPSHEETPAGE[] ppage) => VSConstants.E_NOTIMPL;
		int IVsPackage.ResetDefaults(uint grfFlags) => VSConstants.E_NOTIMPL;
		#endregion

		#region IOleCommandTarget: the package's menu commands
		int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			return ((IOleCommandTarget)services.GetService(typeof(IMenuCommandService))).QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
		}

		int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			return ((IOleCommandTarget)services.GetService(typeof(IMenuCommandService))).Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
		}
		#endregion
	}
}
