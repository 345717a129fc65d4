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
	[Guid("1417b8fd-c9dc-48cd-85b1-b7ffd81eebb9")]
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
