// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling): model elements, links and their role players.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	[DomainObjectId("a1b5e3f2-1c64-4a38-9a64-0f1e3c8a7d02")]
	public abstract class ModelElement
	{
		internal readonly List<ElementLink> LinkList = new List<ElementLink>();
		internal bool Initializing;

		protected ModelElement(Partition partition, params PropertyAssignment[] propertyAssignments)
		{
			Partition = partition ?? throw new ArgumentNullException(nameof(partition));
			propertyAssignments = propertyAssignments ?? new PropertyAssignment[0];
			PropertyAssignment id = propertyAssignments.FirstOrDefault(p => p.PropertyId == ElementFactory.IdPropertyAssignment);
			Id = id != null ? (Guid)id.Value : Guid.NewGuid();
			Attach();
			// DSL Tools throws when an element is created outside a transaction, but this stub
			// creates it anyway. With no current transaction, no undo step is recorded.
			Store.TransactionManager.CurrentTransaction?.UndoLog.Add(Detach);
			Initializing = true;
			foreach (PropertyAssignment assignment in propertyAssignments.Where(p => p != id))
			{
				Store.DomainDataDirectory.FindDomainProperty(assignment.PropertyId)?.SetValue(this, assignment.Value);
			}
			Initializing = false;
			if (!(this is ElementLink))
			{
				RaiseAdded();
			}
		}

		public Guid Id { get; }
		public Partition Partition { get; }
		public Store Store => Partition.Store;
		public bool IsDeleted { get; private set; }

		internal IEnumerable<ElementLink> Links => LinkList;

		internal IEnumerable<ElementLink> LinksPlaying(DomainRoleInfo role)
		{
			return LinkList.Where(l => l.GetRolePlayer(role.Index) == this && l.GetDomainClass().IsDerivedFrom(role.DomainRelationship)).ToList();
		}

		public DomainClassInfo GetDomainClass() => Store.DomainDataDirectory.ClassOf(GetType());

		internal void RaiseAdded()
		{
			Store.RuleManager.Raise(this, new ElementAddedEventArgs(this));
		}

		internal virtual void Attach()
		{
			IsDeleted = false;
			Store.ElementDirectory.Add(this);
			Partition.ElementDirectory.Add(this);
		}

		internal virtual void Detach()
		{
			IsDeleted = true;
			Store.ElementDirectory.Remove(this);
			Partition.ElementDirectory.Remove(this);
		}

		public void Delete(params Guid[] domainRolesToNotPropagate)
		{
			if (IsDeleted)
			{
				return;
			}
			var doomed = new List<ModelElement>();
			var filter = Store.GetClosureFilter(ClosureType.DeleteClosure, new[] { this });
			Collect(this, new HashSet<Guid>(domainRolesToNotPropagate ?? new Guid[0]), filter, doomed, new HashSet<ModelElement>());
			// As with creation, deletion here goes ahead with no open transaction, where DSL Tools
			// would throw. The detach steps are then simply not added to any undo log.
			Transaction transaction = Store.TransactionManager.CurrentTransaction;
			foreach (ModelElement element in doomed.OfType<ElementLink>().Concat(doomed.Where(e => !(e is ElementLink))))
			{
				element.Detach();
				transaction?.UndoLog.Add(element.Attach);
			}
			foreach (ModelElement element in doomed)
			{
				Store.RuleManager.Raise(element, new ElementDeletedEventArgs(element));
			}
		}

		private static void Collect(ModelElement element, HashSet<Guid> skip, IElementVisitorFilter filter, List<ModelElement> doomed, HashSet<ModelElement> seen)
		{
			if (!seen.Add(element))
			{
				return;
			}
			doomed.Add(element);
			var link = element as ElementLink;
			if (link != null)
			{
				foreach (DomainRoleInfo role in link.GetDomainRelationship().DomainRoles)
				{
					ModelElement player = link.GetRolePlayer(role.Index);
					if (player != null && !player.IsDeleted && !skip.Contains(role.Id)
						&& filter.ShouldVisitRolePlayer(null, link, link, role, player) == VisitorFilterResult.Yes)
					{
						Collect(player, new HashSet<Guid>(), filter, doomed, seen);
					}
				}
			}
			foreach (ElementLink other in element.LinkList.ToList())
			{
				Collect(other, new HashSet<Guid>(), filter, doomed, seen);
			}
		}

		public TCollection GetRoleCollection<TCollection, TElement>(Guid domainRoleId) where TCollection : class, IEnumerable where TElement : ModelElement
		{
			return GetRoleCollection<TCollection, TElement>(this, domainRoleId);
		}

		public static TCollection GetRoleCollection<TCollection, TElement>(ModelElement element, Guid domainRoleId) where TCollection : class, IEnumerable where TElement : ModelElement
		{
			return (TCollection)Activator.CreateInstance(typeof(TCollection), element, domainRoleId);
		}

		protected internal virtual bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype) => false;

		protected internal virtual void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
		}

		protected internal virtual void MergeDisconnect(ModelElement sourceElement)
		{
		}
	}

	[DomainObjectId("a1b5e3f2-1c64-4a38-9a64-0f1e3c8a7d03")]
	public abstract class ElementLink : ModelElement
	{
		private readonly ModelElement[] players = new ModelElement[2];

		protected ElementLink(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			foreach (RoleAssignment assignment in roleAssignments ?? new RoleAssignment[0])
			{
				int index = Store.DomainDataDirectory.GetDomainRole(assignment.DomainRoleId).Index;
				players[index] = assignment.RolePlayer;
				// A link is listed once in its player's links, whichever roles the player plays in it.
				if (assignment.RolePlayer != null && !assignment.RolePlayer.LinkList.Contains(this))
				{
					assignment.RolePlayer.LinkList.Add(this);
				}
				if (assignment.RolePlayerMoniker != null)
				{
					DomainRoleInfo.SetRolePlayerMoniker(this, assignment.DomainRoleId, assignment.RolePlayerMoniker);
				}
			}
			RaiseAdded();
		}

		public ReadOnlyCollection<ModelElement> LinkedElements => new ReadOnlyCollection<ModelElement>(players.ToList());

		internal ModelElement Source => players[0];
		internal ModelElement Target => players[1];

		public DomainRelationshipInfo GetDomainRelationship() => (DomainRelationshipInfo)GetDomainClass();

		internal ModelElement GetRolePlayer(int index) => players[index];

		internal void SetRolePlayer(DomainRoleInfo role, ModelElement player)
		{
			ModelElement old = players[role.Index];
			if (old == player)
			{
				return;
			}
			int oldPosition = old != null ? old.LinkList.IndexOf(this) : -1;
			Replace(role.Index, player, -1);
			Store.TransactionManager.CurrentTransaction?.UndoLog.Add(() => Replace(role.Index, old, oldPosition));
			if (old != null)
			{
				Store.RuleManager.Raise(this, new RolePlayerChangedEventArgs(this, role, player));
			}
		}

		private void Replace(int index, ModelElement player, int position)
		{
			if (players[index] != null && players[index] != players[1 - index] && !IsDeleted)
			{
				players[index].LinkList.Remove(this);
			}
			players[index] = player;
			if (player != null && !player.LinkList.Contains(this) && !IsDeleted)
			{
				player.LinkList.Insert(position < 0 || position > player.LinkList.Count ? player.LinkList.Count : position, this);
			}
		}

		private readonly int[] positions = new int[2];

		internal override void Attach()
		{
			base.Attach();
			for (int i = 0; i < 2; i++)
			{
				if (players[i] != null && !players[i].LinkList.Contains(this))
				{
					players[i].LinkList.Insert(Math.Min(positions[i], players[i].LinkList.Count), this);
				}
			}
		}

		internal override void Detach()
		{
			base.Detach();
			for (int i = 0; i < 2; i++)
			{
				if (players[i] != null)
				{
					positions[i] = players[i].LinkList.IndexOf(this);
					players[i].LinkList.Remove(this);
				}
			}
		}
	}

	[DomainObjectId("a1b5e3f2-1c64-4a38-9a64-0f1e3c8a7d04")]
	public abstract class ExtensionElement : ModelElement
	{
		protected ExtensionElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}
	}

	public class LinkedElementCollection<T> : IList<T>, IList where T : ModelElement
	{
		private readonly ModelElement element;
		private readonly DomainRoleInfo role;

		public LinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
		{
			element = sourceElement ?? throw new ArgumentNullException(nameof(sourceElement));
			role = sourceElement.Store.DomainDataDirectory.GetDomainRole(sourceDomainRoleId);
		}

		private List<ElementLink> Links => element.LinksPlaying(role).ToList();

		private List<T> Items => Links.Select(l => l.GetRolePlayer(role.OppositeDomainRole.Index)).OfType<T>().ToList();

		public int Count => Items.Count;
		public bool IsReadOnly => false;

		public T this[int index]
		{
			get => Items[index];
			set
			{
				RemoveAt(index);
				Insert(index, value);
			}
		}

		public void Add(T item)
		{
			element.Store.ElementFactory.CreateElementLink(element.Partition, role.DomainRelationship.Id,
				new[] { new RoleAssignment(role.Id, element), new RoleAssignment(role.OppositeDomainRole.Id, item) }, null);
		}

		public void Insert(int index, T item)
		{
			List<ElementLink> before = Links;
			Add(item);
			if (index < before.Count)
			{
				ElementLink added = element.LinkList[element.LinkList.Count - 1];
				element.LinkList.Remove(added);
				element.LinkList.Insert(element.LinkList.IndexOf(before[index]), added);
			}
		}

		public bool Remove(T item)
		{
			ElementLink link = Links.FirstOrDefault(l => l.GetRolePlayer(role.OppositeDomainRole.Index) == item);
			link?.Delete();
			return link != null;
		}

		public void RemoveAt(int index) => Links[index].Delete();

		public void Clear() => Links.ForEach(l => l.Delete());

		public bool Contains(T item) => Items.Contains(item);
		public int IndexOf(T item) => Items.IndexOf(item);
		public void CopyTo(T[] array, int arrayIndex) => Items.CopyTo(array, arrayIndex);
		public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		object IList.this[int index] { get => this[index]; set => this[index] = (T)value; }
		bool IList.IsFixedSize => false;
		bool ICollection.IsSynchronized => false;
		object ICollection.SyncRoot => this;
		int IList.Add(object value) { Add((T)value); return Count - 1; }
		bool IList.Contains(object value) => Contains(value as T);
		int IList.IndexOf(object value) => IndexOf(value as T);
		void IList.Insert(int index, object value) => Insert(index, (T)value);
		void IList.Remove(object value) => Remove((T)value);
		void ICollection.CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
	}

	public class ReadOnlyLinkedElementCollection<T> : ReadOnlyCollection<T> where T : ModelElement
	{
		public ReadOnlyLinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
			: base(new LinkedElementCollection<T>(sourceElement, sourceDomainRoleId).ToList())
		{
		}
	}
}
