// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Shell): the modeling package, its registration attributes and shell helpers, plain.
// The shell layer sits on the MPF and the interop assemblies, which are not CLS-compliant.
#pragma warning disable CS3001, CS3002, CS3003, CS3009
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	// The package of a DSL designer: MPF's package with the designer's tool windows, created on demand and framed by the host.
	public abstract class ModelingPackage : Package
	{
		private readonly Dictionary<Type, ToolWindow> toolWindows = new Dictionary<Type, ToolWindow>();

		protected void AddToolWindow(Type toolWindowType)
		{
			if (!toolWindows.ContainsKey(toolWindowType))
			{
				toolWindows.Add(toolWindowType, null);
			}
		}

		public ToolWindow GetToolWindow(Type toolWindowType, bool forceCreate)
		{
			if (!toolWindows.TryGetValue(toolWindowType, out ToolWindow window) || window != null || !forceCreate)
			{
				return window;
			}
			window = (ToolWindow)Activator.CreateInstance(toolWindowType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
			var uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
			Guid empty = Guid.Empty, slot = toolWindowType.GUID;
			ErrorHandler.ThrowOnFailure(uiShell.CreateToolWindow(0, 0, window, ref empty, ref slot, ref empty, null, window.WindowTitle, null, out IVsWindowFrame frame));
			window.Frame = frame;
			return toolWindows[toolWindowType] = window;
		}

		protected virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			return new List<ModelingToolboxItem>();
		}

		// The host's Toolbox shows the static items (ProvideStaticToolboxItem) and has no dynamic toolbox to set up.
		protected void SetupDynamicToolbox()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (ToolWindow window in toolWindows.Values)
				{
					window?.Dispose();
				}
				toolWindows.Clear();
			}
			base.Dispose(disposing);
		}
	}

	// Registration that the host doesn't read: the attributes keep only what the parts set.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class RegisterAsDslToolsEditorAttribute : RegistrationAttribute
	{
	}

	public enum RelatedFileType
	{
		FileName = 1
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideRelatedFileAttribute : RegistrationAttribute
	{
		/// <summary>
		/// Both extensions are ignored in this stub; the DSL Tools attribute registers the related
		/// file from them.
		/// </summary>
		public ProvideRelatedFileAttribute(string fileExtension, string relatedFileExtension)
		{
		}

		public string ProjectSystem { get; set; }
		public RelatedFileType FileOptions { get; set; }
	}

	// Visual Studio's MEF catalog of DSL extensions; the host has none, so there is no composition service and no exports.
	public static class ModelingCompositionContainer
	{
		public static ICompositionService CompositionService => null;

		public static ExportProvider ExportProvider => null;
	}

	// Visual Studio's XML schema cache; the host holds no schemas, so no target namespace resolves to a schema file.
	public class ModelingSchemaResolver : ISchemaResolver
	{
		public ModelingSchemaResolver(IServiceProvider serviceProvider)
		{
		}
	}

	public static class PackageUtility
	{
		// A test's own answer to the message box (it gets the message); null: the real message box asks a person.
		public static Func<string, DialogResult> Answer { get; set; }

		public static DialogResult ShowMessageBox(IServiceProvider serviceProvider, string message, OLEMSGBUTTON buttons, OLEMSGDEFBUTTON defaultButton, OLEMSGICON icon)
		{
			if (Answer != null)
			{
				return Answer(message);
			}
			// The OLE values map one to one: buttons as they are, the default button in steps of 0x100, the icon in steps of 0x10.
			return MessageBox.Show(message, "Microsoft Visual Studio", (MessageBoxButtons)buttons, (MessageBoxIcon)((int)icon * 0x10), (MessageBoxDefaultButton)((int)defaultButton * 0x100));
		}
	}
}
