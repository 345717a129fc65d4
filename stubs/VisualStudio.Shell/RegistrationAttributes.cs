// Stand-in for Visual Studio's managed package framework (MPF): plain, only the registration attributes the parts use.
// Each keeps its arguments; the host reads them from the package class as Visual Studio reads a pkgdef.
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
	/// <summary>
	/// This stub lacks the MPF's CodeBase member, so Assembly is 1 here where the MPF has 2.
	/// </summary>
	public enum RegistrationMethod
	{
		Default,
		Assembly
	}

	/// <summary>
	/// The MPF enum also has MDI, Float, Linked and AlwaysFloat, and ToolWindowOrientation also has
	/// Top, Left and Bottom. The members this stub keeps can differ in number from the MPF ones.
	/// </summary>
	public enum VsDockStyle
	{
		none,
		Tabbed
	}

	public enum ToolWindowOrientation
	{
		none,
		Right
	}

	/// <summary>
	/// This base is empty in this stub. The MPF base declares abstract Register and Unregister
	/// methods that take a registration context, and each subclass implements them to write or
	/// remove its registry entries.
	/// </summary>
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
			Root = root;
		}

		public string Root { get; }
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
			LoadGuid = new Guid(cmdUIContextGuid);
		}

		public Guid LoadGuid { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class InstalledProductRegistrationAttribute : RegistrationAttribute
	{
		public InstalledProductRegistrationAttribute(string productName, string productDetails, string productId)
		{
			ProductName = productName;
			ProductDetails = productDetails;
			ProductId = productId;
		}

		public string ProductName { get; }
		public string ProductDetails { get; }
		public string ProductId { get; }
		public int IconResourceID { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ProvideLoadKeyAttribute : RegistrationAttribute
	{
		public ProvideLoadKeyAttribute(string minimumEdition, string productVersion, string productName, string companyName, short resourceId)
		{
			MinimumEdition = minimumEdition;
			ProductVersion = productVersion;
			ProductName = productName;
			CompanyName = companyName;
			ResourceId = resourceId;
		}

		public string MinimumEdition { get; }
		public string ProductVersion { get; }
		public string ProductName { get; }
		public string CompanyName { get; }
		public short ResourceId { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideEditorFactoryAttribute : RegistrationAttribute
	{
		public ProvideEditorFactoryAttribute(Type factoryType, short nameResourceID)
		{
			FactoryType = factoryType;
			NameResourceID = nameResourceID;
		}

		public Type FactoryType { get; }
		public short NameResourceID { get; }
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
			FactoryType = factoryType;
			LogicalView = new Guid(logicalViewGuid);
		}

		public Type FactoryType { get; }
		public Guid LogicalView { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute : RegistrationAttribute
	{
		public ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute(string name, Type factoryType)
		{
			Name = name;
			FactoryType = factoryType;
		}

		public string Name { get; }
		public Type FactoryType { get; }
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
			ToolWindow = toolWindow;
			CommandUIGuid = new Guid(commandUIGuid);
		}

		public Type ToolWindow { get; }
		public Guid CommandUIGuid { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideStaticToolboxGroupAttribute : RegistrationAttribute
	{
		public ProvideStaticToolboxGroupAttribute(string name, string id)
		{
			Name = name;
			Id = id;
		}

		public string Name { get; }
		public string Id { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideStaticToolboxItemAttribute : RegistrationAttribute
	{
		public ProvideStaticToolboxItemAttribute(string groupId, string name, string id, string formats, string helpKeyword, string bitmap, int transparentColor)
		{
			GroupId = groupId;
			Name = name;
			Id = id;
			Formats = formats;
			HelpKeyword = helpKeyword;
			Bitmap = bitmap;
			TransparentColor = transparentColor;
		}

		public string GroupId { get; }
		public string Name { get; }
		public string Id { get; }
		public string Formats { get; }
		public string HelpKeyword { get; }
		public string Bitmap { get; }
		public int TransparentColor { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ProvideToolboxItemsAttribute : RegistrationAttribute
	{
		public ProvideToolboxItemsAttribute(int version)
		{
			Version = version;
		}

		public int Version { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideMenuResourceAttribute : RegistrationAttribute
	{
		public ProvideMenuResourceAttribute(string resourceID, int version)
		{
			ResourceID = resourceID;
			Version = version;
		}

		public string ResourceID { get; }
		public int Version { get; }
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
			Description = description;
		}

		public Type ProcessorType { get; }
		public string ProcessorName { get; }
		public string Description { get; }
	}
}
