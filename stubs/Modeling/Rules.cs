// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling): rules, their fire times and the rule manager.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>
	/// This stub's enum has no LocalCommit member, unlike the DSL Tools runtime, whose rules can
	/// also fire when the innermost transaction commits.
	/// </summary>
	public enum TimeToFire
	{
		Inline,
		TopLevelCommit
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RuleOnAttribute : Attribute
	{
		public RuleOnAttribute(Type typeRuleIsDefinedOn)
		{
			TypeRuleIsDefinedOn = typeRuleIsDefinedOn;
		}

		public Type TypeRuleIsDefinedOn { get; }
		public TimeToFire FireTime { get; set; } = TimeToFire.TopLevelCommit;
		public int Priority { get; set; }
		public bool InitiallyDisabled { get; set; }
	}

	public abstract class Rule
	{
	}

	public abstract class AddRule : Rule
	{
		public virtual void ElementAdded(ElementAddedEventArgs e)
		{
		}
	}

	public abstract class DeleteRule : Rule
	{
		public virtual void ElementDeleted(ElementDeletedEventArgs e)
		{
		}
	}

	public abstract class ChangeRule : Rule
	{
		public virtual void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
		}
	}

	public abstract class RolePlayerChangeRule : Rule
	{
		public virtual void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
		}
	}

	/// <summary>
	/// In this stub such rules never fire, because the rule manager's Handler maps no event to
	/// RolePlayerPositionChanged; the runtime calls it when a link moves in a role player's order.
	/// </summary>
	public abstract class RolePlayerPositionChangeRule : Rule
	{
		public virtual void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e)
		{
		}
	}

	public class ElementAddedEventArgs : EventArgs
	{
		public ElementAddedEventArgs(ModelElement element)
		{
			ModelElement = element;
		}

		public ModelElement ModelElement { get; }
	}

	public class ElementDeletedEventArgs : EventArgs
	{
		public ElementDeletedEventArgs(ModelElement element)
		{
			ModelElement = element;
		}

		public ModelElement ModelElement { get; }
	}

	public class ElementPropertyChangedEventArgs : EventArgs
	{
		public ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo domainProperty, object oldValue)
		{
			ModelElement = element;
			DomainProperty = domainProperty;
			OldValue = oldValue;
		}

		public ModelElement ModelElement { get; }
		public DomainPropertyInfo DomainProperty { get; }
		public object OldValue { get; }
	}

	public class RolePlayerChangedEventArgs : EventArgs
	{
		public RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo domainRole, ModelElement newRolePlayer)
		{
			ElementLink = link;
			DomainRole = domainRole;
			NewRolePlayer = newRolePlayer;
		}

		public ElementLink ElementLink { get; }
		public DomainRoleInfo DomainRole { get; }
		public DomainRelationshipInfo DomainRelationship => DomainRole.DomainRelationship;
		public ModelElement NewRolePlayer { get; }
	}

	/// <summary>
	/// This stub has no constructor, so the counterpart role and player stay null; the runtime
	/// fills them in.
	/// </summary>
	public class RolePlayerOrderChangedEventArgs : EventArgs
	{
		public DomainRoleInfo CounterpartDomainRole { get; }
		public ModelElement CounterpartRolePlayer { get; }
		public DomainRelationshipInfo DomainRelationship => CounterpartDomainRole.DomainRelationship;
	}

	// A top-level transaction that changed the store (not a load's) has committed.
	public class TransactionCommitEventArgs : EventArgs
	{
	}

	public class StoreEventManager<TEventArgs> where TEventArgs : EventArgs
	{
		private readonly List<EventHandler<TEventArgs>> handlers = new List<EventHandler<TEventArgs>>();

		/// <summary>
		/// Handlers here take every event of the kind and cannot be removed; the runtime's event
		/// managers can also filter by domain class and remove handlers.
		/// </summary>
		public void Add(EventHandler<TEventArgs> handler) => handlers.Add(handler);

		internal void Raise(object sender, TEventArgs args) => handlers.ToList().ForEach(h => h(sender, args));
	}

	public class EventManagerDirectory
	{
		private readonly Store store;

		internal EventManagerDirectory(Store store)
		{
			this.store = store;
		}

		public StoreEventManager<ElementAddedEventArgs> ElementAdded { get; } = new StoreEventManager<ElementAddedEventArgs>();
		public StoreEventManager<ElementDeletedEventArgs> ElementDeleted { get; } = new StoreEventManager<ElementDeletedEventArgs>();
		public StoreEventManager<ElementPropertyChangedEventArgs> ElementPropertyChanged { get; } = new StoreEventManager<ElementPropertyChangedEventArgs>();
		public StoreEventManager<RolePlayerChangedEventArgs> RolePlayerChanged { get; } = new StoreEventManager<RolePlayerChangedEventArgs>();
		public StoreEventManager<RolePlayerOrderChangedEventArgs> RolePlayerOrderChanged { get; } = new StoreEventManager<RolePlayerOrderChangedEventArgs>();
		public StoreEventManager<TransactionCommitEventArgs> TransactionCommitted { get; } = new StoreEventManager<TransactionCommitEventArgs>();

		/// <summary>
		/// This stub passes on no order change or commit from here, so those handlers get nothing
		/// through Raise.
		/// </summary>
		internal void Raise(EventArgs args)
		{
			if (args is ElementAddedEventArgs added)
			{
				ElementAdded.Raise(store, added);
			}
			else if (args is ElementDeletedEventArgs deleted)
			{
				ElementDeleted.Raise(store, deleted);
			}
			else if (args is ElementPropertyChangedEventArgs changed)
			{
				ElementPropertyChanged.Raise(store, changed);
			}
			else if (args is RolePlayerChangedEventArgs rolePlayerChanged)
			{
				RolePlayerChanged.Raise(store, rolePlayerChanged);
			}
		}
	}

	internal sealed class PendingRule
	{
		public int Priority;
		public long Sequence;
		public Action Fire;
	}

	public class RuleManager
	{
		private sealed class Entry
		{
			public Rule Rule;
			public RuleOnAttribute On;
		}

		private readonly Store store;
		private readonly List<Entry> entries = new List<Entry>();
		private readonly HashSet<Type> disabled = new HashSet<Type>();
		private long sequence;

		internal RuleManager(Store store)
		{
			this.store = store;
		}

		internal void Register(Type ruleType)
		{
			if (ruleType.IsAbstract || entries.Any(e => e.Rule.GetType() == ruleType))
			{
				return;
			}
			var rule = (Rule)Activator.CreateInstance(ruleType, true);
			foreach (RuleOnAttribute on in ruleType.GetCustomAttributes(typeof(RuleOnAttribute), false))
			{
				entries.Add(new Entry { Rule = rule, On = on });
				if (on.InitiallyDisabled)
				{
					disabled.Add(ruleType);
				}
			}
		}

		public void EnableRule(Type ruleType) => disabled.Remove(ruleType);

		public void DisableRule(Type ruleType) => disabled.Add(ruleType);

		// The rule's handler of the event; null when the rule takes no event of that kind.
		private static Action Handler(Rule rule, EventArgs args)
		{
			if (rule is AddRule addRule && args is ElementAddedEventArgs added)
			{
				return () => addRule.ElementAdded(added);
			}
			if (rule is DeleteRule deleteRule && args is ElementDeletedEventArgs deleted)
			{
				return () => deleteRule.ElementDeleted(deleted);
			}
			if (rule is ChangeRule changeRule && args is ElementPropertyChangedEventArgs changed)
			{
				return () => changeRule.ElementPropertyChanged(changed);
			}
			if (rule is RolePlayerChangeRule rolePlayerChangeRule && args is RolePlayerChangedEventArgs rolePlayerChanged)
			{
				return () => rolePlayerChangeRule.RolePlayerChanged(rolePlayerChanged);
			}
			return null;
		}

		internal void Raise(ModelElement element, EventArgs args)
		{
			if (store.InRollback)
			{
				return;
			}
			var fired = new HashSet<Rule>();
			Transaction transaction = store.TransactionManager.CurrentTransaction;
			foreach (Entry entry in entries.ToList())
			{
				Action fire = Handler(entry.Rule, args);
				if (fire == null || disabled.Contains(entry.Rule.GetType()) || !entry.On.TypeRuleIsDefinedOn.IsInstanceOfType(element) || !fired.Add(entry.Rule))
				{
					continue;
				}
				if (entry.On.FireTime == TimeToFire.Inline || transaction == null)
				{
					fire();
				}
				else
				{
					transaction.PendingRules.Add(new PendingRule { Priority = entry.On.Priority, Sequence = sequence++, Fire = fire });
				}
			}
			if (transaction == null)
			{
				store.EventManagerDirectory.Raise(args);
			}
			else
			{
				transaction.PendingEvents.Add(args);
			}
		}

		internal void FirePending(Transaction transaction)
		{
			List<PendingRule> pending = transaction.PendingRules;
			while (pending.Count > 0)
			{
				PendingRule next = pending.OrderBy(p => p.Priority).ThenBy(p => p.Sequence).First();
				pending.Remove(next);
				next.Fire();
			}
		}
	}
}
