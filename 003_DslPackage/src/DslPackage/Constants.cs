using System.ComponentModel.Design;
using System.Runtime.InteropServices;

namespace dratenix.DslPackage
{
	/// <summary> 
	/// Constants class, to hold GUID constants and anything else appropriated here.
	/// 
	/// The guids are arbitrary numbers used to identify different resources. They need to be unique
	/// per resource, but don't have significance as a set, so the sets of numbers don't need to follow
	/// any special rules. When they appear in .ctc files, they have {} around them.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// Held without the leading dot, unlike DefaultDiagramExtension, which includes it. Code
		/// that builds a file name from this value has to add the dot itself, while the diagram
		/// extension can be appended as it stands.
		/// </summary>
		public const string DesignerFileExtension = "dratenix";

        public const string ProductName = "Examplesoft modelling tools persistent object diagrams";
        public const string CompanyName = "Examplesoft Corp";
        /// <summary>
        /// Kept in four-part major.minor.build.revision form, so System.Version can parse it. A
        /// value with fewer than two or more than four numeric parts would make that parse throw.
        /// </summary>
        public const string ProductVersion = "1.0.0.0";

		#region Guid constants
		/// <summary>The guid of the DslPackage itself.</summary>
		public const string dratenixPackageId = "ef60546c-c562-44bf-b1dd-623385858975";
        
        /// <summary>The guid of the factory for the editor.</summary>
        public const string dratenixEditorFactoryId = "1417b8fd-c9dc-48cd-85b1-b7ffd81eebb9";
		/// <summary>The diagram file extension</summary>
		public const string DefaultDiagramExtension = ".diagram";

		#region Menu guid constants
		/// <summary>The guid id of the model explorer tool window.</summary>
		public const string dratenixModelExplorerToolWindowId = "010a3373-77d1-48b2-b9d8-4215d2ceaaa9";

		/// <summary>The guid id of the command set for the DslPackage.</summary>
		public const string dratenixCommandSetId = "c747ff4d-d857-4d9f-bf65-1436bb161e2f";

		/// <summary>"Group id (ID property) in CTC file." Guid for diagram context menu group id. Placeholder for diagram context menu group. </summary>
		public static readonly System.ComponentModel.Design.CommandID dratenixDiagramMenu = new System.ComponentModel.Design.CommandID(new System.Guid(Constants.dratenixCommandSetId), 0x10000);
		/// <summary>"Group id (ID property) in CTC file." Guid for model explorer context menu group id. Placeholder for model explorer context menu group. </summary>
		public static readonly System.ComponentModel.Design.CommandID dratenixExplorerMenu = new System.ComponentModel.Design.CommandID(new System.Guid(Constants.dratenixCommandSetId), 0x10001);
		/// <summary>Standard tool starter.</summary>
		public static readonly CommandID ViewtaslExplorerCommand = new CommandID(new System.Guid(Constants.dratenixCommandSetId), 1);
		/// <summary>Export image command ID.</summary>
		public static readonly CommandID ExportImageCommandId = new CommandID(new System.Guid(Constants.dratenixCommandSetId), 0x200);
		/// <summary>LayoutDiagram command ID.</summary>
		public static readonly CommandID LayoutDiagramCommandId = new CommandID(new System.Guid(Constants.dratenixCommandSetId), 0x300);
        #endregion
		#endregion
	}
}
