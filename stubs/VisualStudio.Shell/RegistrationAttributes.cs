// Stand-in for Visual Studio's managed package framework (MPF): plain, only the registration attributes the parts use.
// Each keeps only the arguments that the host reads from the package class, as Visual Studio reads a pkgdef.
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
	public enum RegistrationMethod
	{
		Assembly
	}

	public enum VsDockStyle
	{
		Tabbed
	}

	public enum ToolWindowOrientation
	{
		Right
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public abstract class RegistrationAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class PackageRegistrationAttribute : RegistrationAttribute
	{
		public bool UseManagedResourcesOnly { get; set; }
		public RegistrationMethod RegisterUsing { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class DefaultRegistryRootAttribute : Attribute
	{
		public DefaultRegistryRootAttribute(string root)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ProvideBindingPathAttribute : RegistrationAttribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideAutoLoadAttribute : RegistrationAttribute
	{
		public ProvideAutoLoadAttribute(string cmdUIContextGuid)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class InstalledProductRegistrationAttribute : RegistrationAttribute
	{
		public InstalledProductRegistrationAttribute(string productName, string productDetails, string productId)
		{
		}

		public int IconResourceID { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ProvideLoadKeyAttribute : RegistrationAttribute
	{
		public ProvideLoadKeyAttribute(string minimumEdition, string productVersion, string productName, string companyName, short resourceId)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideEditorFactoryAttribute : RegistrationAttribute
	{
		public ProvideEditorFactoryAttribute(Type factoryType, short nameResourceID)
		{
		}

		public __VSEDITORTRUSTLEVEL TrustLevel { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideEditorExtensionAttribute : RegistrationAttribute
	{
		public ProvideEditorExtensionAttribute(Type factoryType, string extension, int priority)
		{
			FactoryType = factoryType;
			Extension = extension;
			Priority = priority;
		}

		public Type FactoryType { get; }
		public string Extension { get; }
		public int Priority { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideEditorLogicalViewAttribute : RegistrationAttribute
	{
		public ProvideEditorLogicalViewAttribute(Type factoryType, string logicalViewGuid)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute : RegistrationAttribute
	{
		public ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute(string name, Type factoryType)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideToolWindowAttribute : RegistrationAttribute
	{
		public ProvideToolWindowAttribute(Type toolType)
		{
			ToolType = toolType;
		}

		public Type ToolType { get; }
		public bool MultiInstances { get; set; }
		public VsDockStyle Style { get; set; }
		public ToolWindowOrientation Orientation { get; set; }
		public string Window { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideToolWindowVisibilityAttribute : RegistrationAttribute
	{
		public ProvideToolWindowVisibilityAttribute(Type toolWindow, string commandUIGuid)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideStaticToolboxGroupAttribute : RegistrationAttribute
	{
		public ProvideStaticToolboxGroupAttribute(string name, string id)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideStaticToolboxItemAttribute : RegistrationAttribute
	{
		public ProvideStaticToolboxItemAttribute(string groupId, string name, string id, string formats, string helpKeyword, string bitmap, int transparentColor)
		{
			Id = id;
			Formats = formats;
		}

		public string Id { get; }
		public string Formats { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ProvideToolboxItemsAttribute : RegistrationAttribute
	{
		public ProvideToolboxItemsAttribute(int version)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideMenuResourceAttribute : RegistrationAttribute
	{
		public ProvideMenuResourceAttribute(string resourceID, int version)
		{
			ResourceID = resourceID;
		}

		public string ResourceID { get; }
	}
}

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideDirectiveProcessorAttribute : Microsoft.VisualStudio.Shell.RegistrationAttribute
	{
		public ProvideDirectiveProcessorAttribute(Type type, string processorName, string description)
		{
			ProcessorType = type;
			ProcessorName = processorName;
		}

		public Type ProcessorType { get; }
		public string ProcessorName { get; }
	}
}
