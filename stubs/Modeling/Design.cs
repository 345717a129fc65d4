// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Design): resource-backed display names and descriptions, the modeling toolbox item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling.Design
{
	internal static class ResourceText
	{
		internal static string Get(string key, Type resourceType, string resourceBaseName)
		{
			try
			{
				return new ResourceManager(resourceBaseName, resourceType.Assembly).GetString(key) ?? key;
			}
			catch (MissingManifestResourceException)
			{
				return key;
			}
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DisplayNameResourceAttribute : DisplayNameAttribute
	{
		private readonly Type resourceType;
		private readonly string resourceBaseName;

		public DisplayNameResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName) : base(resourceKey)
		{
			this.resourceType = resourceType;
			this.resourceBaseName = resourceBaseName;
		}

		public override string DisplayName => ResourceText.Get(DisplayNameValue, resourceType, resourceBaseName);
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DescriptionResourceAttribute : DescriptionAttribute
	{
		private readonly Type resourceType;
		private readonly string resourceBaseName;

		public DescriptionResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName) : base(resourceKey)
		{
			this.resourceType = resourceType;
			this.resourceBaseName = resourceBaseName;
		}

		public override string Description => ResourceText.Get(DescriptionValue, resourceType, resourceBaseName);
	}

	public class ModelingToolboxItem : ToolboxItem
	{
		/// <summary>
		/// This stub keeps only the display name, bitmap, description, prototype and filters, and
		/// drops id, position, tab names and help keyword. The Visual Studio class keeps those as
		/// properties.
		/// </summary>
		public ModelingToolboxItem(string id, int position, string displayName, Bitmap bitmap, string tabNameId, string tabName,
			string contextSensitiveHelpKeyword, string description, ElementGroupPrototype prototype, ICollection<ToolboxItemFilterAttribute> filters)
		{
			DisplayName = displayName;
			Bitmap = bitmap;
			Description = description;
			Prototype = prototype;
			Filter = new List<ToolboxItemFilterAttribute>(filters ?? new ToolboxItemFilterAttribute[0]).ToArray();
		}

		public ElementGroupPrototype Prototype { get; }
	}
}

namespace Microsoft.VisualStudio.Modeling.Design.Serialization
{
	// 002 imports this namespace without using a type of it; it holds nothing else in this stand-in.
	internal static class NamespaceAnchor
	{
	}
}
