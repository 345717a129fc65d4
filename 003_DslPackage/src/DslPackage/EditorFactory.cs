using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Modeling.Shell;

namespace dratenix.DslPackage
{
	/// <summary>
	/// The editor factory used to create the custom editor
	/// </summary>
	[Guid(Constants.dratenixEditorFactoryId)]
	internal class dratenixEditorFactory : dratenixEditorFactoryBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public dratenixEditorFactory(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}
}
