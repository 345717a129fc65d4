// Stand-in for Visual Studio's managed package framework (MPF): plain, only what the parts and the other stand-ins call.
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
	// A pane that the host shows in a window frame: its Window is the WinForms control the frame holds.
	public abstract class WindowPane : IVsWindowPane, System.IServiceProvider, IDisposable
	{
		readonly System.IServiceProvider provider;
		ServiceProvider site;

		protected WindowPane()
		{
		}

		protected WindowPane(System.IServiceProvider provider)
		{
			this.provider = provider;
		}

		public virtual IWin32Window Window
		{
			get { return null; }
		}

		protected virtual void Initialize()
		{
		}

		protected virtual object GetService(Type serviceType)
		{
			return site?.GetService(serviceType) ?? provider?.GetService(serviceType);
		}

		object System.IServiceProvider.GetService(Type serviceType)
		{
			return GetService(serviceType);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				(Window as IDisposable)?.Dispose();
				site?.Dispose();
				site = null;
			}
		}

		#region IVsWindowPane
		int IVsWindowPane.SetSite(OLE.Interop.IServiceProvider psp)
		{
			site = new ServiceProvider(psp);
			Initialize();
			return VSConstants.S_OK;
		}

		int IVsWindowPane.CreatePaneWindow(IntPtr hwndParent, int x, int y, int cx, int cy, out IntPtr hwnd)
		{
			// This stub only returns the control's handle and ignores hwndParent and the position
			// and size. The MPF pane parents its window to hwndParent at that rectangle.
			hwnd = Window?.Handle ?? IntPtr.Zero;
			return VSConstants.S_OK;
		}

		int IVsWindowPane.ClosePane()
		{
			Dispose();
			return VSConstants.S_OK;
		}

		int IVsWindowPane.GetDefaultSize(SIZE[] pSize) => VSConstants.E_NOTIMPL;
		int IVsWindowPane.LoadViewState(IStream pStream) => VSConstants.E_NOTIMPL;
		int IVsWindowPane.SaveViewState(IStream pStream) => VSConstants.E_NOTIMPL;
		int IVsWindowPane.TranslateAccelerator(MSG[] lpmsg) => VSConstants.E_NOTIMPL;
		#endregion
	}
}
