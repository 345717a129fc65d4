// Plain stand-in for Visual Studio: the project system over one MSBuild project file (hierarchy, item metadata, browse objects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace VisualStudio
{
	// One node of the project: a file item, or a folder of the item paths. Item ids are 1-based indexes in Nodes.
	sealed class ProjectNode
	{
		public uint Id;
		public string Name;
		public string FullPath;
		public XElement Element;
		public ProjectNode Parent;
		public readonly List<ProjectNode> Children = new List<ProjectNode>();
		public FileProperties BrowseObject;
	}

	// The project file: its explicit items (references aside) nested by folder and DependentUpon, as Solution Explorer shows them.
	sealed class ProjectFile
	{
		const string CSharpFileBrowseObject = "{8D58E6AF-ED4E-48B0-8C7B-C74EF0735451}", VBFileBrowseObject = "{EA5BD05D-3C72-40A5-95A0-28A2773311CA}";
		static readonly string[] references = { "Reference", "ProjectReference", "PackageReference", "COMReference", "Folder" };
		readonly XDocument xml;
		readonly bool byteOrderMark;

		public ProjectFile(string path)
		{
			FullName = Path.GetFullPath(path);
			xml = XDocument.Load(FullName);
			byteOrderMark = File.ReadAllBytes(FullName).Take(3).SequenceEqual(new byte[] { 0xEF, 0xBB, 0xBF });
			Hierarchy = ComProxy.Create<IVsHierarchy>(new ProjectHierarchy(this), typeof(IVsBuildPropertyStorage), typeof(IVsBuildMacroInfo));
			BrowseCatid = FullName.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) ? VBFileBrowseObject : CSharpFileBrowseObject;
			var folders = new Dictionary<string, ProjectNode>(StringComparer.OrdinalIgnoreCase);
			foreach (XElement item in xml.Root.Elements().Where(e => e.Name.LocalName == "ItemGroup").Elements())
			{
				string include = (string)item.Attribute("Include");
				if (include == null || references.Contains(item.Name.LocalName))
				{
					continue;
				}
				string relative = include.Replace('\\', Path.DirectorySeparatorChar);
				var node = Add(Path.GetFileName(relative), Path.Combine(Directory, relative), Folder(Path.GetDirectoryName(relative), folders));
				node.Element = item;
				node.BrowseObject = new FileProperties(this, node);
			}
			foreach (ProjectNode node in Nodes.Where(n => n.Element != null).ToList())
			{
				string parent = Metadata(node, "DependentUpon");
				ProjectNode owner = parent == null ? null : Nodes.FirstOrDefault(n => n.Element != null && n.Parent == node.Parent && string.Equals(n.Name, parent, StringComparison.OrdinalIgnoreCase));
				if (owner != null)
				{
					(node.Parent?.Children ?? Roots).Remove(node);
					node.Parent = owner;
					owner.Children.Add(node);
				}
			}
		}

		public string FullName { get; }
		public string Name => Path.GetFileNameWithoutExtension(FullName);
		public string Directory => Path.GetDirectoryName(FullName);
		public string BrowseCatid { get; }
		public IVsHierarchy Hierarchy { get; }
		public readonly List<ProjectNode> Nodes = new List<ProjectNode>();
		public readonly List<ProjectNode> Roots = new List<ProjectNode>();

		ProjectNode Folder(string relative, Dictionary<string, ProjectNode> folders)
		{
			if (string.IsNullOrEmpty(relative))
			{
				return null;
			}
			if (!folders.TryGetValue(relative, out ProjectNode folder))
			{
				folder = folders[relative] = Add(Path.GetFileName(relative), Path.Combine(Directory, relative), Folder(Path.GetDirectoryName(relative), folders));
			}
			return folder;
		}

		ProjectNode Add(string name, string fullPath, ProjectNode parent)
		{
			var node = new ProjectNode { Id = (uint)Nodes.Count + 1, Name = name, FullPath = fullPath, Parent = parent };
			Nodes.Add(node);
			(parent?.Children ?? Roots).Add(node);
			return node;
		}

		public ProjectNode Node(uint id) => id >= 1 && id <= Nodes.Count ? Nodes[(int)id - 1] : null;

		public ProjectNode Find(string path) => Nodes.FirstOrDefault(n => string.Equals(n.FullPath, Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase));

		public string Metadata(ProjectNode node, string name)
		{
			return (string)node.Element?.Attribute(name) ?? (string)node.Element?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
		}

		// Item metadata is written into the project file at once, as a property set in Visual Studio is saved with the project.
		public void SetMetadata(ProjectNode node, string name, string value)
		{
			XElement metadata = node.Element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
			if (metadata == null)
			{
				node.Element.Add(new XElement(node.Element.Name.Namespace + name, value));
			}
			else
			{
				metadata.Value = value;
			}
			using (XmlWriter writer = XmlWriter.Create(FullName, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(byteOrderMark) }))
			{
				xml.Save(writer);
			}
		}

		public string Property(string name)
		{
			switch (name)
			{
				case "ProjectDir": return Directory + Path.DirectorySeparatorChar;
				case "ProjectName": return Name;
				case "ProjectPath": return FullName;
				case "ProjectFileName": return Path.GetFileName(FullName);
			}
			// A property is read as the raw text of its last element in any PropertyGroup, without
			// conditions, imports or $(...) expansion, so it can differ from the evaluated value
			// Visual Studio gets from MSBuild; only the four macros above are computed.
			return (string)xml.Root.Elements().Where(e => e.Name.LocalName == "PropertyGroup").Elements().LastOrDefault(e => e.Name.LocalName == name);
		}
	}

	// The project's IVsHierarchy with IVsBuildPropertyStorage over the item metadata and IVsBuildMacroInfo over its properties.
	sealed class ProjectHierarchy
	{
		const uint VSITEMID_ROOT = 0xFFFFFFFE;
		readonly ProjectFile project;

		public ProjectHierarchy(ProjectFile project)
		{
			this.project = project;
		}

		public int GetItemAttribute(uint item, string pszAttributeName, out string pbstrAttributeValue)
		{
			ProjectNode node = project.Node(item);
			pbstrAttributeValue = node == null ? null : project.Metadata(node, pszAttributeName);
			return node == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
		}

		public int SetItemAttribute(uint item, string pszAttributeName, string pszAttributeValue)
		{
			ProjectNode node = project.Node(item);
			if (node?.Element == null)
			{
				return VSConstants.E_INVALIDARG;
			}
			project.SetMetadata(node, pszAttributeName, pszAttributeValue);
			return VSConstants.S_OK;
		}

		public int GetBuildMacroValue(string bstrBuildMacroName, out string pbstrBuildMacroValue)
		{
			pbstrBuildMacroValue = project.Property(bstrBuildMacroName);
			return pbstrBuildMacroValue == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
		}

		public int GetCanonicalName(uint itemid, out string pbstrName)
		{
			pbstrName = itemid == VSITEMID_ROOT ? project.FullName : project.Node(itemid)?.FullPath;
			return pbstrName == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
		}

		// Walks the tree: first child and next sibling, as the shell and the designers do.
		public int GetProperty(uint itemid, int propid, out object pvar)
		{
			ProjectNode node = project.Node(itemid);
			List<ProjectNode> siblings = node?.Parent?.Children ?? project.Roots;
			// Only the first child, next sibling and name are answered here, and any other
			// property id gives E_NOTIMPL; a Visual Studio project hierarchy answers many more,
			// such as parent, caption and icon.
			switch ((__VSHPROPID)propid)
			{
				case __VSHPROPID.VSHPROPID_FirstChild:
					List<ProjectNode> children = itemid == VSITEMID_ROOT ? project.Roots : node?.Children;
					pvar = (int)(children?.FirstOrDefault()?.Id ?? VSConstants.VSITEMID_NIL);
					return VSConstants.S_OK;
				case __VSHPROPID.VSHPROPID_NextSibling:
					int next = node == null ? -1 : siblings.IndexOf(node) + 1;
					pvar = (int)(next > 0 && next < siblings.Count ? siblings[next].Id : VSConstants.VSITEMID_NIL);
					return VSConstants.S_OK;
				case __VSHPROPID.VSHPROPID_Name:
					pvar = itemid == VSITEMID_ROOT ? project.Name : node?.Name;
					return pvar == null ? VSConstants.E_INVALIDARG : VSConstants.S_OK;
			}
			pvar = null;
			return VSConstants.E_NOTIMPL;
		}
	}

	// The browse object of a file item (what the Properties window shows); extenders extend it by its ExtenderCATID.
	sealed class FileProperties : IVsBrowseObject
	{
		readonly ProjectFile project;
		readonly ProjectNode node;

		public FileProperties(ProjectFile project, ProjectNode node)
		{
			this.project = project;
			this.node = node;
		}

		public string FileName => node.Name;
		public string FullPath => node.FullPath;
		public string Extension => Path.GetExtension(node.Name);
		public string ExtenderCATID => project.BrowseCatid;

		public int GetProjectItem(out IVsHierarchy pHier, out uint pItemid)
		{
			pHier = project.Hierarchy;
			pItemid = node.Id;
			return VSConstants.S_OK;
		}
	}
}
