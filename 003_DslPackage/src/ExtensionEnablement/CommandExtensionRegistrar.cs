/*
 * Supplies the settings the modeling command extension registrar needs: a command set GUID parsed
 * from a constant, a default starting command id of 0x4000, and a metadata filter string; the
 * concrete subclass only adds a parameterless constructor.
 */
using System;
using System.Reflection; // For Assembly
using System.ComponentModel.Design; // For CommandID
using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
using Microsoft.VisualStudio.Modeling.Shell.ExtensionEnablement;

namespace dratenix.DslPackage.ExtensionEnablement
{
    internal abstract class dratenixCommandExtensionRegistrarBase : CommandExtensionRegistrar
    {
        protected override Guid CommandSetGuid
        {
            get { return commandSetGuid; }
        }

        protected override int CommandExtensionDefaultStartId
        {
            get { return 0x4000; }
        }

        protected override string MetadataFilter
        {
            // Matches the filter string returned by the validation extension registrar.
            get { return "dratenixExtensionFilter"; }
        }

        /// <summary>
        /// Parsed once per instance; a malformed constant makes the Guid constructor throw a
        /// FormatException.
        /// </summary>
        private readonly Guid commandSetGuid = new Guid(Constants.dratenixCommandSetId);
    }

	/// <summary>
	/// Defines the CommandExtensionRegistrar for the dratenixDsl domain model within this package.
	/// </summary>
    internal class dratenixCommandExtensionRegistrar : dratenixCommandExtensionRegistrarBase
	{
        public dratenixCommandExtensionRegistrar() : base()
		{
		}
	}
}
