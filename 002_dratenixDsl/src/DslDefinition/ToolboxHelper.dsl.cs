/*
 * Builds toolbox items for a modeling designer and hands out their data in a requested clipboard
 * format. GetToolboxItemData asks a private, cached overload for an item by id. On a cache miss,
 * that overload opens a transaction in a lazily created Store and calls the public
 * GetToolboxItem(itemId, store), which maps each of nine ids to a ModelingToolboxItem carrying
 * localized text, a bitmap, a tab, an F1 keyword, an optional element prototype and filter
 * attributes. The Store is shared by all items and disposed on process exit or app domain unload.
 * A concrete subclass makes the abstract base usable as is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using dratenix.Dsl;

namespace dratenix.Dsl
{
	/// <summary>
	/// Provides toolbox setup for the designer.
	/// </summary>
	public abstract class dratenixToolboxHelperBase
	{
		/// <summary>
		/// Every item carries this string as a Require filter. The four relationship strings below
		/// are added only to the matching connector tools, as a second filter.
		/// </summary>
		public const string ToolboxFilterString = "dratenix.1.0";
		public const string AssociationFilterString = "Association.1.0";
		public const string ContainmentFilterString = "Containment.1.0";
		public const string GeneralizationFilterString = "Generalization.1.0";
		public const string CommentLinkFilterString = "CommentLink.1.0";

		/// <summary>
		/// Created on first use by ToolboxStore and shared by every item built afterwards. The
		/// teardown handler sets it back to null.
		/// </summary>
		private Store toolboxStore;
		private IServiceProvider sp;
		
		/// <summary>
		/// Keyed by item id. It also stores null for ids that GetToolboxItem did not recognize, so
		/// an unknown id is resolved only once and then found in the cache.
		/// </summary>
		private Dictionary<string, ModelingToolboxItem> toolboxItemCache = new Dictionary<string, ModelingToolboxItem>();

		protected dratenixToolboxHelperBase(IServiceProvider serviceProvider)
		{
			// Rejecting null here makes a missing provider fail at construction rather than later,
			// when ToolboxStore first builds a Store with it.
			if (serviceProvider == null) { throw new ArgumentNullException("serviceProvider"); }
			this.sp = serviceProvider;
		}
		
		protected IServiceProvider ServiceProvider { get { return this.sp; } }

		/// <summary>
		/// Returns the localized name of the toolbox tab used by this DSL. 
		/// </summary>
		public static string DefaultToolboxTabName
		{
			get
			{
				// Each item in GetToolboxItem looks up this same resource key for its tab's
				// display name, so they all land on this tab.
				return dratenixDomainModel.SingletonResourceManager.GetString("Persistent Object ModelToolboxTab", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Matches the nine cases in GetToolboxItem's switch.
		/// </summary>
		public static int DefaultToolboxTabToolboxItemsCount { get { return 9; } }
		
		#region Creating toolbox & tools

		/// <summary>
		/// Returns an empty list. Items are instead produced one at a time by id through
		/// GetToolboxItem and GetToolboxItemData.
		/// </summary>
		public virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			List<ModelingToolboxItem> result = new List<ModelingToolboxItem>();

			return result;
		}
		
		/// <summary>
		/// Creates one element of the given domain class and adds it as a graph to a new
		/// ElementGroup in the store's default partition. It then returns the group's prototype,
		/// which the toolbox item carries. Creating the element changes the store, so the caller
		/// must already hold an open transaction, as the private GetToolboxItem overload does.
		/// </summary>
		protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
		{
			ModelElement modelElement = store.ElementFactory.CreateElement(domainClassId);
			ElementGroup elementGroup = new ElementGroup(store.DefaultPartition);
			elementGroup.AddGraph(modelElement, true);
			return elementGroup.CreatePrototype();
		}

		public virtual ModelingToolboxItem GetToolboxItem(string itemId, Store store)
		{
			ModelingToolboxItem toolboxItem = null;

			// An empty id or a null store gives null, the same result as an unknown id.
			// GetToolboxItemData turns that null into an UnresolvedToolboxItem exception.
			if (string.IsNullOrEmpty(itemId)) return null;
			if (store == null) return null;
			
			ResourceManager resources = dratenixDomainModel.SingletonResourceManager;
			CultureInfo culture = CultureInfo.CurrentUICulture;

			// Each case passes the id, an ordinal from 1 to 9, a localized name, a bitmap, the tab
			// id and name, an F1 keyword, a tooltip, a prototype and the filters. Element tools
			// build a prototype through CreateElementToolPrototype. Connector tools pass null and
			// add a second filter.
			switch(itemId)
			{
				case "dratenix.DslPackage.PersistentRootObjectToolToolboxItem": 
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.PersistentRootObjectToolToolboxItem",
						1,
						resources.GetString("PersistentRootObjectToolToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("PersistentRootObjectToolToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"PersistentRootObjectF1Keyword",
						resources.GetString("PersistentRootObjectToolToolboxTooltip", culture),
						CreateElementToolPrototype(store, dratenix.Dsl.PersistentRootObject.DomainClassId),
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)
						});
					break;
				case "dratenix.DslPackage.PersistentObjectToolToolboxItem": 
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.PersistentObjectToolToolboxItem",
						2,
						resources.GetString("PersistentObjectToolToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("PersistentObjectToolToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"PersistentObjectF1Keyword",
						resources.GetString("PersistentObjectToolToolboxTooltip", culture),
						CreateElementToolPrototype(store, dratenix.Dsl.PersistentObject.DomainClassId),
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)
						});
					break;
				case "dratenix.DslPackage.PropertyToolboxItem": 
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.PropertyToolboxItem",
						3,
						resources.GetString("PropertyToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("PropertyToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"PropertyF1Keyword",
						resources.GetString("PropertyToolboxTooltip", culture),
						CreateElementToolPrototype(store, dratenix.Dsl.Property.DomainClassId),
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)
						});
					break;
				case "dratenix.DslPackage.MethodToolboxItem": 
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.MethodToolboxItem",
						4,
						resources.GetString("MethodToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("MethodToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"MethodF1Keyword",
						resources.GetString("MethodToolboxTooltip", culture),
						CreateElementToolPrototype(store, dratenix.Dsl.Method.DomainClassId),
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)
						});
					break;
				// Connector tool: there is no element prototype, and the second filter uses
				// AssociationFilterString with the default filter type, unlike the single Require
				// filter on the element tools.
				case "dratenix.DslPackage.AssociationToolboxItem":
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.AssociationToolboxItem",
						5,
						resources.GetString("AssociationToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("AssociationToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"ConnectAssociationF1Keyword",
						resources.GetString("AssociationToolboxTooltip", culture),
						null,
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require),
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.AssociationFilterString)
						});
					break;
				// Connector tool tagged with ContainmentFilterString.
				case "dratenix.DslPackage.ContainmentToolboxItem":
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.ContainmentToolboxItem",
						6,
						resources.GetString("ContainmentToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("ContainmentToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"ContainmentF1Keyword",
						resources.GetString("ContainmentToolboxTooltip", culture),
						null,
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require),
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ContainmentFilterString)
						});
					break;
				// Connector tool tagged with GeneralizationFilterString.
				case "dratenix.DslPackage.GeneralizationToolboxItem":
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.GeneralizationToolboxItem",
						7,
						resources.GetString("GeneralizationToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("GeneralizationToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"GeneralizationF1Keyword",
						resources.GetString("GeneralizationToolboxTooltip", culture),
						null,
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require),
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.GeneralizationFilterString)
						});
					break;
				// Unlike the comment link below, the comment tool creates a Comment element, so it
				// carries a prototype.
				case "dratenix.DslPackage.CommentToolboxItem": 
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.CommentToolboxItem",
						8,
						resources.GetString("CommentToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("CommentToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"CommentF1Keyword",
						resources.GetString("CommentToolboxTooltip", culture),
						CreateElementToolPrototype(store, dratenix.Dsl.Comment.DomainClassId),
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require)
						});
					break;
				// Connector tool tagged with CommentLinkFilterString. Its F1 keyword does not
				// follow the item-name pattern used by the other cases.
				case "dratenix.DslPackage.CommentLinkToolboxItem":
					toolboxItem = new ModelingToolboxItem (
						"dratenix.DslPackage.CommentLinkToolboxItem",
						9,
						resources.GetString("CommentLinkToolboxItem", culture),
						(Bitmap) ImageHelper.GetImage(resources.GetObject("CommentLinkToolboxBitmap", culture)),
						"dratenix.DslPackage.Persistent Object ModelToolboxTab", 
						resources.GetString("Persistent Object ModelToolboxTab", culture),
						"CommentsReferenceTypesF1Keyword",
						resources.GetString("CommentLinkToolboxTooltip", culture),
						null,
						new ToolboxItemFilterAttribute[] {
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.ToolboxFilterString, ToolboxItemFilterType.Require),
						new ToolboxItemFilterAttribute(dratenixToolboxHelperBase.CommentLinkFilterString)
						});
					break;
			}
			// Still null when no case matched the id.
			return toolboxItem;
		}
		#endregion

		#region toolbox helper store management
		/// <summary>
		/// Provide a <see cref="Store"/> suitable for use with creating toolbox items.  This method lazy-initializes the store.
		/// </summary>
		protected Store ToolboxStore
		{
			get
			{
				// Building a Store is costly, so it is created at most once until teardown clears
				// it.
				if (toolboxStore == null)
				{
					// Creating a store to host the toolbox is expensive.  The helper
					//  will hold on to the store and dispose it on proccess or domain unload.
					toolboxStore = new Store(ServiceProvider, new Type[] {});
					// The same delegate is attached to both ProcessExit and DomainUnload. The null
					// check and the reset keep it from disposing the Store twice if both events
					// fire.
					EventHandler teardown = delegate
					{
						if (toolboxStore != null)
						{
							toolboxStore.Dispose();
						}
						toolboxStore = null;
					};
					AppDomain.CurrentDomain.ProcessExit += new EventHandler(teardown);
					AppDomain.CurrentDomain.DomainUnload += new EventHandler(teardown);
					// Loading this domain model lets store.ElementFactory resolve the
					// DomainClassId values used in CreateElementToolPrototype.
					toolboxStore.LoadDomainModels(typeof(dratenixDomainModel));
				}
				return toolboxStore;
			}
		}
		#endregion

		/// <summary>
		/// Cached path used by GetToolboxItemData. A null itemId makes Dictionary.TryGetValue throw
		/// ArgumentNullException here, before the null checks in the public overload are reached.
		/// </summary>
		private ModelingToolboxItem GetToolboxItem(string itemId)
		{
			ModelingToolboxItem ret = null;
			
			if (!toolboxItemCache.TryGetValue(itemId, out ret))
			{
				Store temporaryStore = ToolboxStore;
				// The transaction wraps the element creation that building a prototype requires.
				// All misses share the one ToolboxStore.
				using (temporaryStore.TransactionManager.BeginTransaction("CreateToolboxItems"))
				{
					// Caches the result even when it is null, so repeated requests for an unknown
					// id skip the switch.
					toolboxItemCache[itemId] = ret = GetToolboxItem(itemId, temporaryStore);
				}
			}

			return ret;
		}

		/// <summary>
		/// Provides the toolbox data of the given item in the given format.  This method caches
		/// <see cref="ModelingToolboxItem"/> creation.
		/// </summary>
		public virtual object GetToolboxItemData(string itemId, DataFormats.Format format)
		{
			ModelingToolboxItem toolboxItem = null;

			ResourceManager resources = dratenixDomainModel.SingletonResourceManager;
			CultureInfo culture = CultureInfo.CurrentUICulture;
			
			// Goes through the private overload, so each item is built once per helper instance.
			toolboxItem = this.GetToolboxItem(itemId); // Cached

			if (toolboxItem != null)
			{
				// The container exposes the item as an IDataObject, and formats are matched by
				// name. For example, a format whose name the container did not register falls
				// through to the UnsupportedToolboxFormat exception.
				ToolboxItemContainer container = new ToolboxItemContainer(toolboxItem);
				IDataObject data = container.ToolboxData;
				if (data.GetDataPresent(format.Name))
				{
					return data.GetData(format.Name);
				}
				// The localized message is a format string, and the format name is inserted as its
				// first argument.
				string message = resources.GetString("UnsupportedToolboxFormat", culture);
				throw new InvalidOperationException(string.Format(culture, message, format.Name));
			}
			else
			{
				// Reached for unknown, empty or cached-null ids. The id is inserted into the
				// localized message.
				string message = resources.GetString("UnresolvedToolboxItem", culture);
				throw new InvalidOperationException(string.Format(culture, message, itemId));
			}
		}

	}
	// A concrete subclass of ToolboxHelper to ensure we always have an instatiable abstract implementation.
	public class dratenixToolboxHelper : dratenixToolboxHelperBase
	{
		/// <summary>
		/// Only forwards the service provider, so the null check in the base constructor applies
		/// here too.
		/// </summary>
		public dratenixToolboxHelper(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}

	}
}
