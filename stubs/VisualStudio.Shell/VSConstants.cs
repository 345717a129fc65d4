// Stand-in for Visual Studio's managed package framework (MPF): plain, only the constants and helpers the parts call.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio
{
	public static class VSConstants
	{
		public const int S_OK = 0;
		public const int E_NOTIMPL = unchecked((int)0x80004001);
		public const int E_INVALIDARG = unchecked((int)0x80070057);
		public const int VS_E_INCOMPATIBLEDOCDATA = unchecked((int)0x80041FEA);
		public const uint CEF_OPENFILE = 0x00000002;
		public const uint CEF_SILENT = 0x00000004;
		public const uint VSITEMID_NIL = 0xFFFFFFFF;
		public static readonly Guid LOGVIEWID_Primary = Guid.Empty;
	}

	public static class ErrorHandler
	{
		public static bool Failed(int hr)
		{
			return hr < 0;
		}

		public static int ThrowOnFailure(int hr)
		{
			if (Failed(hr))
			{
				Marshal.ThrowExceptionForHR(hr);
			}
			return hr;
		}
	}
}
