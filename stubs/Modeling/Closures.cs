// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling): walkers, closures, element groups, prototypes and merge.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// Walks the element graph and copies parts of it. Filters decide, for each link and each
	/// opposite role player, whether a walk goes on: ChainingElementVisitorFilter lets any Never
	/// veto, and otherwise any Yes wins. ElementWalker visits each element once. For each link in
	/// which the element plays a role, it asks the filter about the relationship and then about the
	/// opposite player, and walks on into that player on Yes. ElementGroup.AddGraph uses such a
	/// walk to gather an element's copy closure, plus its embeddings when asked.
	/// ElementGroupPrototype records the gathered elements, and only those links whose players are
	/// all in the group. Merge creates them again in the target's partition, relates the roots to
	/// the target and gives duplicate names unique ones.
	/// </summary>
	public enum ClosureType
	{
		CopyClosure,
		DeleteClosure
	}

	public enum VisitorFilterResult
	{
		DoNotCare,
		Yes,
		Never
	}

	public interface IElementVisitorFilter
	{
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);

		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	public interface IElementVisitor
	{
		void StartTraverse(ElementWalker walker);

		bool Visit(ElementWalker walker, ModelElement element);

		void EndTraverse(ElementWalker walker);
	}

	public class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();

		public void AddFilter(IElementVisitorFilter filter)
		{
			if (filter != null && !filters.Contains(filter))
			{
				filters.Add(filter);
			}
		}

		private static VisitorFilterResult Combine(IEnumerable<VisitorFilterResult> results)
		{
			List<VisitorFilterResult> all = results.ToList();
			return all.Contains(VisitorFilterResult.Never) ? VisitorFilterResult.Never
				: all.Contains(VisitorFilterResult.Yes) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return Combine(filters.Select(f => f.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship)));
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return Combine(filters.Select(f => f.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer)));
		}
	}

	public class CoreCopyClosure : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return sourceRoleInfo.OppositeDomainRole.PropagatesCopy != PropagatesCopyOption.DoNotPropagateCopy ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.PropagatesCopy == PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	public class CoreDeleteClosure : IElementVisitorFilter
	{
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.Yes;
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.PropagatesDelete ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	public class EmbeddingVisitorFilter : IElementVisitorFilter
	{
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return domainRelationshipInfo.IsEmbedding && sourceRoleInfo.IsSource ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.DomainRelationship.IsEmbedding && !targetDomainRole.IsSource ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	public abstract class ElementWalker
	{
		private readonly IElementVisitor visitor;
		private readonly IElementVisitorFilter filter;
		private readonly bool includeLinks;
		private readonly HashSet<ModelElement> visited = new HashSet<ModelElement>();

		protected ElementWalker(IElementVisitor visitor, IElementVisitorFilter filter, bool includeLinks)
		{
			this.visitor = visitor;
			this.filter = filter;
			this.includeLinks = includeLinks;
		}

		public void DoTraverse(ModelElement element)
		{
			visitor.StartTraverse(this);
			Walk(element);
			visitor.EndTraverse(this);
		}

		private void Walk(ModelElement element)
		{
			if (!visited.Add(element) || !visitor.Visit(this, element))
			{
				return;
			}
			foreach (ElementLink link in element.Links.ToList())
			{
				DomainRelationshipInfo relationship = link.GetDomainRelationship();
				foreach (DomainRoleInfo role in relationship.DomainRoles.Where(r => link.GetRolePlayer(r.Index) == element))
				{
					if (filter.ShouldVisitRelationship(this, element, role, relationship, link) != VisitorFilterResult.Yes)
					{
						continue;
					}
					if (includeLinks && !visited.Contains(link))
					{
						visited.Add(link);
						visitor.Visit(this, link);
					}
					DomainRoleInfo opposite = role.OppositeDomainRole;
					ModelElement player = link.GetRolePlayer(opposite.Index);
					if (player != null && filter.ShouldVisitRolePlayer(this, element, link, opposite, player) == VisitorFilterResult.Yes)
					{
						Walk(player);
					}
				}
			}
		}
	}

	public class DepthFirstElementWalker : ElementWalker
	{
		public DepthFirstElementWalker(IElementVisitor visitor, IElementVisitorFilter filter, bool includeLinks) : base(visitor, filter, includeLinks)
		{
		}
	}

	// Hands on each element that a walk visits (an element group's members, a diagram's embedded elements).
	internal sealed class ElementCollector : IElementVisitor
	{
		private readonly Action<ModelElement> collect;

		public ElementCollector(Action<ModelElement> collect)
		{
			this.collect = collect;
		}

		public void StartTraverse(ElementWalker walker)
		{
		}

		public bool Visit(ElementWalker walker, ModelElement element)
		{
			collect(element);
			return true;
		}

		public void EndTraverse(ElementWalker walker)
		{
		}
	}

	public class ElementGroup
	{
		private readonly List<ModelElement> elements = new List<ModelElement>();
		private readonly List<ModelElement> roots = new List<ModelElement>();

		public ElementGroup(Partition partition)
		{
			if (partition == null)
			{
				throw new ArgumentNullException(nameof(partition));
			}
		}

		public ReadOnlyCollection<ModelElement> RootElements => roots.AsReadOnly();
		public ReadOnlyCollection<ModelElement> Elements => elements.AsReadOnly();

		internal void Add(ModelElement element, bool root)
		{
			if (!elements.Contains(element))
			{
				elements.Add(element);
			}
			if (root && !roots.Contains(element))
			{
				roots.Add(element);
			}
		}

		public void AddGraph(ModelElement element, bool includeEmbeddings)
		{
			Add(element, true);
			var filter = new ChainingElementVisitorFilter();
			filter.AddFilter(element.Store.GetClosureFilter(ClosureType.CopyClosure, new[] { element }));
			if (includeEmbeddings)
			{
				filter.AddFilter(new EmbeddingVisitorFilter());
			}
			new DepthFirstElementWalker(new ElementCollector(e => Add(e, false)), filter, true).DoTraverse(element);
		}

		public ElementGroupPrototype CreatePrototype() => new ElementGroupPrototype(this);
	}

	[Serializable]
	public abstract class ProtoElementBase
	{
		internal readonly Dictionary<Guid, object> Values = new Dictionary<Guid, object>();

		internal ProtoElementBase(ModelElement element)
		{
			DomainClassId = element.GetDomainClass().Id;
			ElementId = element.Id;
			foreach (DomainPropertyInfo property in element.GetDomainClass().AllDomainProperties.Where(p => !p.IsCustomStorage))
			{
				Values[property.Id] = property.GetValue(element);
			}
		}

		public Guid DomainClassId { get; }
		public Guid ElementId { get; }

		internal PropertyAssignment[] Assignments => Values.Select(v => new PropertyAssignment(v.Key, v.Value)).ToArray();
	}

	[Serializable]
	public class ProtoElement : ProtoElementBase
	{
		internal ProtoElement(ModelElement element) : base(element)
		{
		}
	}

	[Serializable]
	public class ProtoLink : ProtoElementBase
	{
		internal readonly Guid[] RoleIds = new Guid[2];
		internal readonly Guid[] PlayerIds = new Guid[2];

		internal ProtoLink(ElementLink link) : base(link)
		{
			ReadOnlyCollection<DomainRoleInfo> roles = link.GetDomainRelationship().DomainRoles;
			for (int i = 0; i < 2; i++)
			{
				RoleIds[i] = roles[i].Id;
				PlayerIds[i] = link.GetRolePlayer(i).Id;
			}
		}
	}

	[Serializable]
	public class ElementGroupPrototype
	{
		private readonly List<ProtoElement> elements = new List<ProtoElement>();
		private readonly List<ProtoLink> links = new List<ProtoLink>();
		private readonly List<Guid> rootIds;

		internal ElementGroupPrototype(ElementGroup group)
		{
			var ids = new HashSet<Guid>(group.Elements.Where(e => !(e is ElementLink)).Select(e => e.Id));
			elements.AddRange(group.Elements.Where(e => !(e is ElementLink)).Select(e => new ProtoElement(e)));
			links.AddRange(group.Elements.OfType<ElementLink>()
				.Where(l => l.LinkedElements.All(p => p != null && ids.Contains(p.Id))).Select(l => new ProtoLink(l)));
			rootIds = group.RootElements.Select(e => e.Id).ToList();
		}

		public ReadOnlyCollection<ProtoElement> RootProtoElements => elements.Where(e => rootIds.Contains(e.ElementId)).ToList().AsReadOnly();

		internal bool CanMerge(ModelElement target)
		{
			return RootProtoElements.Count > 0 && RootProtoElements.All(r => target.Store.DomainDataDirectory.FindDomainClass(r.DomainClassId) != null && target.CanMerge(r, this));
		}

		internal ElementGroup Merge(ModelElement target)
		{
			Partition partition = target.Partition;
			var group = new ElementGroup(partition);
			var created = new Dictionary<Guid, ModelElement>();
			foreach (ProtoElement proto in elements)
			{
				ModelElement element = partition.Store.ElementFactory.CreateElement(partition, proto.DomainClassId, proto.Assignments);
				created[proto.ElementId] = element;
				group.Add(element, rootIds.Contains(proto.ElementId));
			}
			foreach (ProtoLink proto in links)
			{
				var roles = new[] { new RoleAssignment(proto.RoleIds[0], created[proto.PlayerIds[0]]), new RoleAssignment(proto.RoleIds[1], created[proto.PlayerIds[1]]) };
				group.Add(partition.Store.ElementFactory.CreateElementLink(partition, proto.DomainClassId, roles, proto.Assignments), false);
			}
			foreach (ModelElement root in group.RootElements)
			{
				target.MergeRelate(root, group);
			}
			foreach (ModelElement element in group.Elements)
			{
				if (DomainClassInfo.HasNameProperty(element) && !DomainClassInfo.HasUniqueName(element))
				{
					DomainClassInfo.SetUniqueName(element);
				}
			}
			return group;
		}
	}
}
