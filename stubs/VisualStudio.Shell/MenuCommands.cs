// Stand-in for Visual Studio's managed package framework (MPF): plain, only what the parts and the other stand-ins call.
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Shell
{
	// A menu command whose status is asked for (BeforeQueryStatus) each time the host queries it.
	public class OleMenuCommand : MenuCommand
	{
		public event EventHandler BeforeQueryStatus;

		public OleMenuCommand(EventHandler invokeHandler, CommandID id)
			: base(invokeHandler, id)
		{
		}

		public OleMenuCommand(EventHandler invokeHandler, EventHandler changeHandler, EventHandler beforeQueryStatus, CommandID id)
			: base(invokeHandler, id)
		{
			if (changeHandler != null)
			{
				CommandChanged += changeHandler;
			}
			BeforeQueryStatus += beforeQueryStatus;
		}

		public override int OleStatus
		{
			get
			{
				BeforeQueryStatus?.Invoke(this, EventArgs.Empty);
				return base.OleStatus;
			}
		}
	}

	// The menu command service that dispatches the host's QueryStatus/Exec to the commands added to it.
	public class OleMenuCommandService : MenuCommandService, IOleCommandTarget
	{
		public OleMenuCommandService(System.IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			for (int i = 0; i < cCmds; i++)
			{
				MenuCommand command = FindCommand(new CommandID(pguidCmdGroup, (int)prgCmds[i].cmdID));
				if (command == null)
				{
					return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
				}
				prgCmds[i].cmdf = (uint)command.OleStatus;
			}
			return VSConstants.S_OK;
		}

		public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			MenuCommand command = FindCommand(new CommandID(pguidCmdGroup, (int)nCmdID));
			if (command == null)
			{
				return (int)Constants.OLECMDERR_E_NOTSUPPORTED;
			}
			if (pvaIn == IntPtr.Zero)
			{
				command.Invoke();
			}
			else
			{
				command.Invoke(Marshal.GetObjectForNativeVariant(pvaIn));
			}
			return VSConstants.S_OK;
		}
	}
}
