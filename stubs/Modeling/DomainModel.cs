// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling): domain models and their metadata, read from the generated attributes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling
{
	public abstract class DomainModel
	{
		protected DomainModel(Store store, Guid id)
		{
			Id = id;
		}

		public Guid Id { get; }

		protected virtual Type[] GetGeneratedDomainModelTypes() => Type.EmptyTypes;
		protected virtual Type[] GetCustomDomainModelTypes() => Type.EmptyTypes;
		protected virtual DomainMemberInfo[] GetGeneratedDomainProperties() => new DomainMemberInfo[0];
		protected virtual DomainRolePlayerInfo[] GetGeneratedDomainRoles() => new DomainRolePlayerInfo[0];

		internal IEnumerable<Type> AllTypes => GetGeneratedDomainModelTypes().Concat(GetCustomDomainModelTypes() ?? Type.EmptyTypes);
		internal DomainMemberInfo[] Properties => GetGeneratedDomainProperties();
		internal DomainRolePlayerInfo[] Roles => GetGeneratedDomainRoles();

		public virtual System.Resources.ResourceManager ResourceManager => null;

		public virtual ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			return (ModelElement)Activator.CreateInstance(elementType, partition, propertyAssignments ?? new PropertyAssignment[0]);
		}

		public virtual ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			return (ElementLink)Activator.CreateInstance(elementLinkType, partition, roleAssignments, propertyAssignments);
		}

		public virtual IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements) => null;

		public sealed class DomainMemberInfo
		{
			public DomainMemberInfo(Type implementingType, string propertyName, Guid domainPropertyId, Type propertyHandlerType)
			{
				ImplementingType = implementingType;
				PropertyName = propertyName;
				DomainPropertyId = domainPropertyId;
				PropertyHandlerType = propertyHandlerType;
			}

			internal Type ImplementingType { get; }
			internal string PropertyName { get; }
			internal Guid DomainPropertyId { get; }
			internal Type PropertyHandlerType { get; }
		}

		public sealed class DomainRolePlayerInfo
		{
			public DomainRolePlayerInfo(Type implementingType, string propertyName, Guid domainRoleId)
			{
				ImplementingType = implementingType;
				PropertyName = propertyName;
				DomainRoleId = domainRoleId;
			}

			internal Type ImplementingType { get; }
			internal string PropertyName { get; }
			internal Guid DomainRoleId { get; }
		}
	}

	[DomainObjectId("a1b5e3f2-1c64-4a38-9a64-0f1e3c8a7d01")]
	public class CoreDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("a1b5e3f2-1c64-4a38-9a64-0f1e3c8a7d01");

		public CoreDomainModel(Store store) : base(store, DomainModelId)
		{
		}

		protected override Type[] GetGeneratedDomainModelTypes() => new[] { typeof(ModelElement), typeof(ElementLink), typeof(ExtensionElement) };

		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return type == ClosureType.CopyClosure ? (IElementVisitorFilter)new CoreCopyClosure() : new CoreDeleteClosure();
		}
	}

	public class DomainDataDirectory
	{
		private readonly Store store;
		private readonly Dictionary<Guid, object> byId = new Dictionary<Guid, object>();
		private readonly Dictionary<Type, DomainClassInfo> byType = new Dictionary<Type, DomainClassInfo>();
		private readonly List<DomainClassInfo> classes = new List<DomainClassInfo>();

		internal DomainDataDirectory(Store store)
		{
			this.store = store;
		}

		public DomainClassInfo GetDomainClass(Guid domainClassId)
		{
			return FindDomainClass(domainClassId) ?? throw new ArgumentException("Unknown domain class " + domainClassId);
		}

		public DomainClassInfo FindDomainClass(Guid domainClassId)
		{
			object info;
			return byId.TryGetValue(domainClassId, out info) ? info as DomainClassInfo : null;
		}

		public DomainRoleInfo GetDomainRole(Guid domainRoleId)
		{
			object info;
			return byId.TryGetValue(domainRoleId, out info) ? (DomainRoleInfo)info : throw new ArgumentException("Unknown domain role " + domainRoleId);
		}

		public DomainPropertyInfo FindDomainProperty(Guid domainPropertyId)
		{
			object info;
			return byId.TryGetValue(domainPropertyId, out info) ? info as DomainPropertyInfo : null;
		}

		internal DomainClassInfo ClassOf(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				DomainClassInfo info;
				if (byType.TryGetValue(t, out info))
				{
					return info;
				}
			}
			throw new InvalidOperationException("The type " + type + " belongs to no domain model loaded in the store.");
		}

		internal void Register(DomainModel model)
		{
			var modelInfo = new DomainModelInfo(model);
			foreach (Type type in model.AllTypes)
			{
				if (typeof(Rule).IsAssignableFrom(type))
				{
					store.RuleManager.Register(type);
				}
				else if (typeof(ModelElement).IsAssignableFrom(type) && !byType.ContainsKey(type))
				{
					DomainClassInfo info = typeof(ElementLink).IsAssignableFrom(type) ? new DomainRelationshipInfo(modelInfo, type) : new DomainClassInfo(modelInfo, type);
					byType[type] = info;
					byId[info.Id] = info;
					classes.Add(info);
				}
			}
		}

		internal void Complete(DomainModel model)
		{
			foreach (DomainClassInfo info in classes.Where(c => c.DomainModel.DomainModel == model))
			{
				for (Type t = info.ImplementationClass.BaseType; t != null && info.BaseDomainClass == null; t = t.BaseType)
				{
					DomainClassInfo baseInfo;
					if (byType.TryGetValue(t, out baseInfo))
					{
						info.BaseDomainClass = baseInfo;
						baseInfo.Children.Add(info);
					}
				}
			}
			foreach (DomainModel.DomainMemberInfo member in model.Properties)
			{
				DomainClassInfo owner = byType[member.ImplementingType];
				var property = new DomainPropertyInfo(owner, member);
				owner.OwnProperties.Add(property);
				byId[property.Id] = property;
			}
			foreach (DomainModel.DomainRolePlayerInfo member in model.Roles)
			{
				var relationship = (DomainRelationshipInfo)byType[member.ImplementingType];
				var role = new DomainRoleInfo(relationship, member);
				relationship.OwnRoles.Add(role);
				byId[role.Id] = role;
			}
		}
	}

	public class DomainModelInfo
	{
		internal DomainModelInfo(DomainModel model)
		{
			DomainModel = model;
		}

		public DomainModel DomainModel { get; }
		public Guid Id => DomainModel.Id;
	}

	public class DomainClassInfo
	{
		internal readonly List<DomainClassInfo> Children = new List<DomainClassInfo>();
		internal readonly List<DomainPropertyInfo> OwnProperties = new List<DomainPropertyInfo>();

		internal DomainClassInfo(DomainModelInfo model, Type implementationClass)
		{
			DomainModel = model;
			ImplementationClass = implementationClass;
			var idAttribute = (DomainObjectIdAttribute)implementationClass.GetCustomAttributes(typeof(DomainObjectIdAttribute), false).FirstOrDefault();
			if (idAttribute == null)
			{
				throw new InvalidOperationException("The domain class " + implementationClass + " has no DomainObjectId.");
			}
			Id = idAttribute.Id;
		}

		public Guid Id { get; }
		public string Name => ImplementationClass.Name;
		public Type ImplementationClass { get; }
		public DomainModelInfo DomainModel { get; }
		public DomainClassInfo BaseDomainClass { get; internal set; }

		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get
			{
				var result = new List<DomainClassInfo>();
				foreach (DomainClassInfo child in Children)
				{
					result.Add(child);
					result.AddRange(child.AllDescendants);
				}
				return result.AsReadOnly();
			}
		}

		public IEnumerable<DomainPropertyInfo> AllDomainProperties => (BaseDomainClass == null ? Enumerable.Empty<DomainPropertyInfo>() : BaseDomainClass.AllDomainProperties).Concat(OwnProperties);

		public DomainPropertyInfo NameDomainProperty => AllDomainProperties.FirstOrDefault(p => p.IsElementName);

		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass)
			{
				if (c.Id == domainClassId)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsDerivedFrom(DomainClassInfo domainClass) => IsDerivedFrom(domainClass.Id);

		public static ModelElement FindEmbeddingElement(ModelElement element)
		{
			if (element == null)
			{
				return null;
			}
			foreach (ElementLink link in element.Links)
			{
				DomainRelationshipInfo relationship = link.GetDomainRelationship();
				if (relationship.IsEmbedding && link.Target == element)
				{
					return link.Source;
				}
			}
			return null;
		}

		public static bool HasNameProperty(ModelElement element) => element.GetDomainClass().NameDomainProperty != null;

		private static HashSet<string> SiblingNames(ModelElement element, DomainPropertyInfo nameProperty)
		{
			ModelElement parent = FindEmbeddingElement(element);
			IEnumerable<ModelElement> siblings = parent != null
				? parent.Links.Where(l => l.GetDomainRelationship().IsEmbedding && l.Source == parent).Select(l => l.Target)
				: element.Partition.ElementDirectory.FindElements(element.GetDomainClass().Id);
			return new HashSet<string>(siblings.Where(s => s != element && s != null && s.GetDomainClass().NameDomainProperty == nameProperty).Select(s => nameProperty.GetValue(s) as string));
		}

		internal static bool HasUniqueName(ModelElement element)
		{
			DomainPropertyInfo nameProperty = element.GetDomainClass().NameDomainProperty;
			string name = nameProperty.GetValue(element) as string;
			return !string.IsNullOrEmpty(name) && !SiblingNames(element, nameProperty).Contains(name);
		}

		public static void SetUniqueName(ModelElement element)
		{
			DomainPropertyInfo nameProperty = element.GetDomainClass().NameDomainProperty;
			if (nameProperty == null)
			{
				return;
			}
			HashSet<string> taken = SiblingNames(element, nameProperty);
			string baseName = element.GetDomainClass().Name;
			int i = 1;
			while (taken.Contains(baseName + i))
			{
				i++;
			}
			nameProperty.SetValue(element, baseName + i);
		}
	}

	public class DomainRelationshipInfo : DomainClassInfo
	{
		internal readonly List<DomainRoleInfo> OwnRoles = new List<DomainRoleInfo>();

		internal DomainRelationshipInfo(DomainModelInfo model, Type implementationClass) : base(model, implementationClass)
		{
			var attribute = (DomainRelationshipAttribute)implementationClass.GetCustomAttributes(typeof(DomainRelationshipAttribute), false).FirstOrDefault();
			IsEmbedding = attribute != null && attribute.IsEmbedding;
			AllowsDuplicates = attribute != null && attribute.AllowsDuplicates;
		}

		public bool IsEmbedding { get; }
		public bool AllowsDuplicates { get; }

		public ReadOnlyCollection<DomainRoleInfo> DomainRoles
		{
			get
			{
				if (OwnRoles.Count == 2 || !(BaseDomainClass is DomainRelationshipInfo))
				{
					return OwnRoles.OrderBy(r => r.IsSource ? 0 : 1).ToList().AsReadOnly();
				}
				return ((DomainRelationshipInfo)BaseDomainClass).DomainRoles;
			}
		}
	}

	public class DomainPropertyInfo
	{
		private readonly DomainPropertyValueHandler handler;

		internal DomainPropertyInfo(DomainClassInfo owner, DomainModel.DomainMemberInfo member)
		{
			Name = member.PropertyName;
			Id = member.DomainPropertyId;
			PropertyInfo clrProperty = member.ImplementingType.GetProperty(member.PropertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			IsElementName = clrProperty != null && clrProperty.IsDefined(typeof(ElementNameAttribute), false);
			var propertyAttribute = (DomainPropertyAttribute)clrProperty?.GetCustomAttributes(typeof(DomainPropertyAttribute), false).FirstOrDefault();
			IsCustomStorage = propertyAttribute != null && propertyAttribute.Kind == DomainPropertyKind.CustomStorage;
			FieldInfo instance = member.PropertyHandlerType.GetField("Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
			handler = (DomainPropertyValueHandler)(instance != null ? instance.GetValue(null) : Activator.CreateInstance(member.PropertyHandlerType, true));
		}

		public Guid Id { get; }
		public string Name { get; }
		public bool IsElementName { get; }
		internal bool IsCustomStorage { get; }

		public object GetValue(ModelElement element) => handler.GetValueAsObject(element);

		public void SetValue(ModelElement element, object value) => handler.SetValueAsObject(element, value);
	}

	public class DomainRoleInfo
	{
		internal DomainRoleInfo(DomainRelationshipInfo relationship, DomainModel.DomainRolePlayerInfo member)
		{
			DomainRelationship = relationship;
			Id = member.DomainRoleId;
			PropertyInfo clrProperty = member.ImplementingType.GetProperty(member.PropertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			var attribute = (DomainRoleAttribute)clrProperty.GetCustomAttributes(typeof(DomainRoleAttribute), false).First();
			IsSource = attribute.Order == DomainRoleOrder.Source;
			PropagatesDelete = attribute.PropagatesDelete;
			PropagatesCopy = attribute.PropagatesCopy;
		}

		public Guid Id { get; }
		public bool IsSource { get; }
		public bool PropagatesDelete { get; }
		public PropagatesCopyOption PropagatesCopy { get; }
		public DomainRelationshipInfo DomainRelationship { get; }
		public DomainRoleInfo OppositeDomainRole => DomainRelationship.DomainRoles[IsSource ? 1 : 0];
		internal int Index => IsSource ? 0 : 1;

		private static DomainRoleInfo Role(ModelElement element, Guid domainRoleId) => element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);

		public static ReadOnlyCollection<T> GetElementLinks<T>(ModelElement element, Guid domainRoleId) where T : ElementLink
		{
			DomainRoleInfo role = Role(element, domainRoleId);
			return element.LinksPlaying(role).OfType<T>().ToList().AsReadOnly();
		}

		public static ModelElement GetLinkedElement(ModelElement element, Guid domainRoleId)
		{
			DomainRoleInfo role = Role(element, domainRoleId);
			ElementLink link = element.LinksPlaying(role).FirstOrDefault();
			return link?.GetRolePlayer(role.OppositeDomainRole.Index);
		}

		public static void SetLinkedElement(ModelElement element, Guid domainRoleId, ModelElement newValue)
		{
			DomainRoleInfo role = Role(element, domainRoleId);
			foreach (ElementLink link in element.LinksPlaying(role).ToList())
			{
				if (newValue != null && link.GetRolePlayer(role.OppositeDomainRole.Index) == newValue)
				{
					return;
				}
				link.Delete(role.Id, role.OppositeDomainRole.Id);
			}
			if (newValue != null)
			{
				element.Store.ElementFactory.CreateElementLink(element.Partition, role.DomainRelationship.Id,
					new[] { new RoleAssignment(role.Id, element), new RoleAssignment(role.OppositeDomainRole.Id, newValue) }, null);
			}
		}

		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId) => link.GetRolePlayer(Role(link, domainRoleId).Index);

		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer) => link.SetRolePlayer(Role(link, domainRoleId), rolePlayer);

		public static void SetRolePlayerMoniker(ElementLink link, Guid domainRoleId, Moniker moniker)
		{
			moniker.Role = Role(link, domainRoleId);
			link.Store.PendingMonikers.Add(new KeyValuePair<ElementLink, Moniker>(link, moniker));
		}
	}

	public abstract class DomainPropertyValueHandler
	{
		public abstract Guid DomainPropertyId { get; }
		internal abstract object GetValueAsObject(ModelElement element);
		internal abstract void SetValueAsObject(ModelElement element, object value);
	}

	public abstract class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler where TElement : ModelElement
	{
		protected DomainPropertyValueHandler()
		{
		}

		public abstract TValue GetValue(TElement element);
		public abstract void SetValue(TElement element, TValue newValue);

		internal override object GetValueAsObject(ModelElement element) => GetValue((TElement)element);

		internal override void SetValueAsObject(ModelElement element, object value) => SetValue((TElement)element, (TValue)value);

		protected virtual void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
		}

		protected virtual void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			if (element.Initializing || element.Store.InRollback)
			{
				return;
			}
			Store store = element.Store;
			if (store.TransactionActive)
			{
				store.TransactionManager.CurrentTransaction.UndoLog.Add(() => SetValue(element, oldValue));
			}
			store.RuleManager.Raise(element, new ElementPropertyChangedEventArgs(element, store.DomainDataDirectory.FindDomainProperty(DomainPropertyId), oldValue));
		}
	}

	public enum DomainRoleOrder
	{
		Source,
		Target
	}

	/// <summary>
	/// Only three multiplicities exist in this stub, whereas the DSL Tools enum also has OneMany.
	/// Code or attributes that name OneMany will not compile against this stub.
	/// </summary>
	public enum Multiplicity
	{
		ZeroOne,
		ZeroMany,
		One
	}

	/// <summary>
	/// The DSL Tools enum also has PropagateCopyToLinkOnly, which this stub lacks.
	/// </summary>
	public enum PropagatesCopyOption
	{
		DoNotPropagateCopy,
		PropagateCopyToLinkAndOppositeRolePlayer
	}

	/// <summary>
	/// The DSL Tools enum also has Calculated, which this stub lacks. DomainPropertyInfo treats any
	/// Kind other than CustomStorage as not custom storage.
	/// </summary>
	public enum DomainPropertyKind
	{
		Normal,
		CustomStorage
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DomainObjectIdAttribute : Attribute
	{
		public DomainObjectIdAttribute(string id)
		{
			Id = new Guid(id);
		}

		public Guid Id { get; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DomainModelOwnerAttribute : Attribute
	{
		public DomainModelOwnerAttribute(Type domainModelType)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class DependsOnDomainModelAttribute : Attribute
	{
		public DependsOnDomainModelAttribute(Type extendedDomainModelType)
		{
			ExtendedDomainModelType = extendedDomainModelType;
		}

		public Type ExtendedDomainModelType { get; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DomainRelationshipAttribute : Attribute
	{
		public bool IsEmbedding { get; set; }
		public bool AllowsDuplicates { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class DomainRoleAttribute : Attribute
	{
		public DomainRoleAttribute(DomainRoleOrder order)
		{
			Order = order;
		}

		public DomainRoleOrder Order { get; }
		public string PropertyName { get; set; }
		public string PropertyDisplayNameKey { get; set; }
		public Multiplicity Multiplicity { get; set; }
		public bool PropagatesDelete { get; set; }
		public PropagatesCopyOption PropagatesCopy { get; set; }
		public Type RolePlayer { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class DomainPropertyAttribute : Attribute
	{
		public DomainPropertyKind Kind { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ElementNameAttribute : Attribute
	{
	}
}
