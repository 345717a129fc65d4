// Stand-in for Visual Studio's managed package framework (MPF): plain, only what the parts call.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Shell
{
	// Wraps the host's COM service provider; a managed host is asked directly, any other through QueryService.
	public class ServiceProvider : System.IServiceProvider, IDisposable
	{
		static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
		OLE.Interop.IServiceProvider provider;

		public ServiceProvider(OLE.Interop.IServiceProvider sp)
		{
			provider = sp ?? throw new ArgumentNullException(nameof(sp));
		}

		public object GetService(Type serviceType)
		{
			if (provider == null || serviceType == null)
			{
				return null;
			}
			if (serviceType == typeof(OLE.Interop.IServiceProvider))
			{
				return provider;
			}
			if (provider is System.IServiceProvider managed)
			{
				return managed.GetService(serviceType);
			}
			Guid service = serviceType.GUID, iid = IID_IUnknown;
			if (ErrorHandler.Failed(provider.QueryService(ref service, ref iid, out IntPtr unknown)) || unknown == IntPtr.Zero)
			{
				return null;
			}
			try
			{
				return Marshal.GetObjectForIUnknown(unknown);
			}
			finally
			{
				Marshal.Release(unknown);
			}
		}

		public void Dispose()
		{
			provider = null;
		}
	}
}
