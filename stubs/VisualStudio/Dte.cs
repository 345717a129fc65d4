// Plain stand-in for Visual Studio: the automation object model (EnvDTE) over the one project of the solution.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using EnvDTE;

namespace VisualStudio
{
	// DTE: the solution, item operations, object extenders, build events and the Fonts and Colors options. It is also a
	// service provider (COM and managed) over the host's services, as Visual Studio's DTE is.
	sealed class Dte
	{
		readonly Host host;
		readonly Dictionary<int, (string Catid, string Name, EnvDTE.IExtenderProvider Provider)> extenderProviders = new Dictionary<int, (string, string, EnvDTE.IExtenderProvider)>();
		int lastCookie;

		public Dte(Host host)
		{
			this.host = host;
			Solution = ComProxy.Create<Solution>(new SolutionModel(this));
			ItemOperations = ComProxy.Create<ItemOperations>(new ItemOperationsModel(host));
			ObjectExtenders = ComProxy.Create<ObjectExtenders>(this);
			Events = ComProxy.Create<Events>(this);
			BuildEventSource = new BuildEventsModel();
		}

		public Solution Solution { get; }
		public ItemOperations ItemOperations { get; }
		public ObjectExtenders ObjectExtenders { get; }
		public Events Events { get; }
		public BuildEventsModel BuildEventSource { get; }
		public ProjectFile Project => host.Project;

		public BuildEvents get_BuildEvents() => ComProxy.Create<BuildEvents>(BuildEventSource);

		public object GetService(Type serviceType) => host.Site.GetService(serviceType);

		public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject) => host.Site.QueryService(ref guidService, ref riid, out ppvObject);

		// Tools > Options > Environment > Fonts and Colors, Text Editor page.
		public Properties get_Properties(string Category, string Page)
		{
			// Only the Text Editor page of Fonts and Colors exists in this stub, and any other
			// category or page throws ArgumentException, whereas Visual Studio's DTE serves many
			// option pages.
			if (Category != "FontsAndColors" || Page != "TextEditor")
			{
				throw new ArgumentException(Category + ", " + Page);
			}
			// The font and the one Plain Text item are fixed values, unlike Visual Studio, which
			// reports the user's current settings and every display item.
			var plainText = ComProxy.Create<ColorableItems>(new ColorableItemsModel { Name = "Plain Text", Background = 0xFFFFFF, Foreground = 0 });
			var items = ComProxy.Create<FontsAndColorsItems>(new CollectionModel<ColorableItems>(new[] { plainText }, c => c.Name));
			return ComProxy.Create<Properties>(new CollectionModel<Property>(new[]
			{
				PropertyModel.Create("FontFamily", () => "Courier New"),
				PropertyModel.Create("FontSize", () => (short)10),
				PropertyModel.Create("FontsAndColorsItems", () => items, items),
			}, p => p.Name));
		}

		public int RegisterExtenderProvider(string ExtenderCATID, string ExtenderName, EnvDTE.IExtenderProvider ExtenderProvider, string LocalizedName)
		{
			extenderProviders[++lastCookie] = (ExtenderCATID, ExtenderName, ExtenderProvider);
			return lastCookie;
		}

		public void UnregisterExtenderProvider(int Cookie)
		{
			extenderProviders.Remove(Cookie);
		}

		// The properties of an item: those of its browse object, then "<extender>.<property>" of each extender that takes it.
		public Properties ItemProperties(FileProperties browseObject)
		{
			var properties = TypeDescriptor.GetProperties(browseObject).Cast<PropertyDescriptor>().Select(p => PropertyModel.Create(p, browseObject, p.Name)).ToList();
			foreach (var provider in extenderProviders.Where(p => string.Equals(p.Value.Catid, browseObject.ExtenderCATID, StringComparison.OrdinalIgnoreCase)).ToList())
			{
				if (!provider.Value.Provider.CanExtend(provider.Value.Catid, provider.Value.Name, browseObject))
				{
					continue;
				}
				object extender = provider.Value.Provider.GetExtender(provider.Value.Catid, provider.Value.Name, browseObject, new ExtenderSite(), provider.Key);
				if (extender != null)
				{
					properties.AddRange(TypeDescriptor.GetProperties(extender).Cast<PropertyDescriptor>().Select(p => PropertyModel.Create(p, extender, provider.Value.Name + "." + p.Name)));
				}
			}
			return ComProxy.Create<Properties>(new CollectionModel<Property>(properties, p => p.Name));
		}

		public ProjectItem Item(ProjectNode node) => ComProxy.Create<ProjectItem>(new ProjectItemModel(this, node));

		public Project ProjectObject() => ComProxy.Create<Project>(new ProjectModel(this));
	}

	sealed class ExtenderSite : IExtenderSite
	{
		public void NotifyDelete(int Cookie)
		{
		}

		public object GetObject(string Name) => null;
	}

	sealed class BuildEventsModel
	{
		public event _dispBuildEvents_OnBuildBeginEventHandler OnBuildBegin;
		public event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone;

		public void RaiseBegin(vsBuildScope scope, vsBuildAction action) => OnBuildBegin?.Invoke(scope, action);
		public void RaiseDone(vsBuildScope scope, vsBuildAction action) => OnBuildDone?.Invoke(scope, action);
	}

	// A COM collection (Projects, ProjectItems, Properties, ...): Count, Item by 1-based index or by name, enumeration.
	sealed class CollectionModel<T>
	{
		readonly IList<T> items;
		readonly Func<T, string> name;

		public CollectionModel(IList<T> items, Func<T, string> name)
		{
			this.items = items;
			this.name = name;
		}

		public int Count => items.Count;

		public T Item(object index)
		{
			T found = index is string key ? items.FirstOrDefault(i => string.Equals(name(i), key, StringComparison.OrdinalIgnoreCase)) : items.ElementAtOrDefault(Convert.ToInt32(index) - 1);
			if (found == null)
			{
				throw new ArgumentException("No item " + index);
			}
			return found;
		}

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	sealed class PropertyModel
	{
		public string Name { get; set; }
		public Func<object> Get;
		public Action<object> Set;
		public object Object { get; set; }

		public object Value
		{
			get => Get();
			set => (Set ?? throw new InvalidOperationException(Name + " is read-only"))(value);
		}

		public static Property Create(string name, Func<object> get, object obj = null)
		{
			return ComProxy.Create<Property>(new PropertyModel { Name = name, Get = get, Object = obj });
		}

		// A property of a browse object or an extender; a value given as text is converted, as the Properties window does.
		public static Property Create(PropertyDescriptor descriptor, object component, string name)
		{
			return ComProxy.Create<Property>(new PropertyModel
			{
				Name = name,
				Get = () => descriptor.GetValue(component),
				Set = descriptor.IsReadOnly ? null : (Action<object>)(v => descriptor.SetValue(component, v is string s && descriptor.PropertyType != typeof(string) ? descriptor.Converter.ConvertFromInvariantString(s) : v)),
			});
		}
	}

	sealed class ColorableItemsModel
	{
		public string Name { get; set; }
		public uint Background { get; set; }
		public uint Foreground { get; set; }
	}

	sealed class SolutionModel
	{
		readonly Dte dte;

		public SolutionModel(Dte dte)
		{
			this.dte = dte;
		}

		public Projects Projects => ComProxy.Create<Projects>(new CollectionModel<Project>(dte.Project == null ? new Project[0] : new[] { dte.ProjectObject() }, p => p.Name));

		public ProjectItem FindProjectItem(string FileName)
		{
			ProjectNode node = dte.Project?.Find(FileName);
			return node == null ? null : dte.Item(node);
		}
	}

	sealed class ProjectModel
	{
		readonly Dte dte;

		public ProjectModel(Dte dte)
		{
			this.dte = dte;
		}

		public string Name => dte.Project.Name;
		/// <summary>
		/// Visual Studio gives the project file's path relative to the solution folder; the stub
		/// gives the file name alone, which agrees only when the project sits in that folder.
		/// </summary>
		public string UniqueName => Path.GetFileName(dte.Project.FullName);
		public string FullName => dte.Project.FullName;
		public ProjectItems ProjectItems => ComProxy.Create<ProjectItems>(new CollectionModel<ProjectItem>(dte.Project.Roots.Select(dte.Item).ToList(), i => i.Name));
	}

	sealed class ProjectItemModel
	{
		readonly Dte dte;
		readonly ProjectNode node;

		public ProjectItemModel(Dte dte, ProjectNode node)
		{
			this.dte = dte;
			this.node = node;
		}

		public string Name => node.Name;
		public Project ContainingProject => dte.ProjectObject();
		public ProjectItems ProjectItems => ComProxy.Create<ProjectItems>(new CollectionModel<ProjectItem>(node.Children.Select(dte.Item).ToList(), i => i.Name));
		public Properties Properties => node.BrowseObject == null ? null : dte.ItemProperties(node.BrowseObject);
		/// <summary>
		/// Visual Studio gives a language-specific object for a project item here; the stub always
		/// gives null.
		/// </summary>
		public object Object => null;
	}

	sealed class ItemOperationsModel
	{
		readonly Host host;

		public ItemOperationsModel(Host host)
		{
			this.host = host;
		}

		// The stand-in opens no browser: it prints where the web browser would go.
		public Window Navigate(string URL, vsNavigateOptions Options)
		{
			host.Print("Navigate: " + URL);
			return null;
		}

		/// <summary>
		/// The stub ignores ViewKind and returns null, where Visual Studio opens the file in that
		/// view and returns its window.
		/// </summary>
		public Window OpenFile(string FileName, string ViewKind)
		{
			host.Open(FileName);
			return null;
		}
	}
}
