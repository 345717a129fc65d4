using System.Diagnostics;
using Microsoft.VisualStudio.Modeling.ExtensionEnablement;

namespace dratenix.DslPackage.ExtensionEnablement
{
	/// <summary>
	/// This class provides a hook to Visual Studio
	/// to direct the loading of the extension Validator at runtime only as needed.
	/// </summary>
    internal abstract class dratenixValidationExtensionRegistrarBase : ValidationExtensionRegistrar
	{
		protected override string MetadataFilter
		{
			[DebuggerStepThrough]
			get { return "dratenixExtensionFilter"; }
		}
	}

	/// <summary>
	/// This class provides a hook to Visual Studio to direct the loading of the extension Validator at runtime only as needed.
	/// </summary>
    internal class dratenixValidationExtensionRegistrar : dratenixValidationExtensionRegistrarBase
	{
	}
}
