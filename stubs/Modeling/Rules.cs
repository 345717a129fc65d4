// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling): rules, their fire times and the rule manager.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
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
		public ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo domainProperty, object oldValue, object newValue)
		{
			ModelElement = element;
			DomainProperty = domainProperty;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public ModelElement ModelElement { get; }
		public DomainPropertyInfo DomainProperty { get; }
		public object OldValue { get; }
		public object NewValue { get; }
	}

	public class RolePlayerChangedEventArgs : EventArgs
	{
		public RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo domainRole, ModelElement oldRolePlayer, ModelElement newRolePlayer)
		{
			ElementLink = link;
			DomainRole = domainRole;
			OldRolePlayer = oldRolePlayer;
			NewRolePlayer = newRolePlayer;
		}

		public ElementLink ElementLink { get; }
		public DomainRoleInfo DomainRole { get; }
		public DomainRelationshipInfo DomainRelationship => DomainRole.DomainRelationship;
		public ModelElement OldRolePlayer { get; }
		public ModelElement NewRolePlayer { get; }
	}

	public class RolePlayerOrderChangedEventArgs : EventArgs
	{
		public RolePlayerOrderChangedEventArgs(DomainRoleInfo counterpartDomainRole, ModelElement counterpartRolePlayer)
		{
			CounterpartDomainRole = counterpartDomainRole;
			CounterpartRolePlayer = counterpartRolePlayer;
		}

		public DomainRoleInfo CounterpartDomainRole { get; }
		public ModelElement CounterpartRolePlayer { get; }
		public DomainRelationshipInfo DomainRelationship => CounterpartDomainRole.DomainRelationship;
	}

	public class StoreEventManager<TEventArgs> where TEventArgs : EventArgs
	{
		private readonly List<EventHandler<TEventArgs>> handlers = new List<EventHandler<TEventArgs>>();

		public void Add(EventHandler<TEventArgs> handler) => handlers.Add(handler);

		public void Remove(EventHandler<TEventArgs> handler) => handlers.Remove(handler);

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
			else if (args is RolePlayerOrderChangedEventArgs orderChanged)
			{
				RolePlayerOrderChanged.Raise(store, orderChanged);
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

		private static bool Fire(Rule rule, EventArgs args)
		{
			if (rule is AddRule && args is ElementAddedEventArgs)
			{
				((AddRule)rule).ElementAdded((ElementAddedEventArgs)args);
			}
			else if (rule is DeleteRule && args is ElementDeletedEventArgs)
			{
				((DeleteRule)rule).ElementDeleted((ElementDeletedEventArgs)args);
			}
			else if (rule is ChangeRule && args is ElementPropertyChangedEventArgs)
			{
				((ChangeRule)rule).ElementPropertyChanged((ElementPropertyChangedEventArgs)args);
			}
			else if (rule is RolePlayerChangeRule && args is RolePlayerChangedEventArgs)
			{
				((RolePlayerChangeRule)rule).RolePlayerChanged((RolePlayerChangedEventArgs)args);
			}
			else
			{
				return false;
			}
			return true;
		}

		private static bool Handles(Rule rule, EventArgs args)
		{
			return rule is AddRule && args is ElementAddedEventArgs || rule is DeleteRule && args is ElementDeletedEventArgs
				|| rule is ChangeRule && args is ElementPropertyChangedEventArgs || rule is RolePlayerChangeRule && args is RolePlayerChangedEventArgs;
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
				if (!Handles(entry.Rule, args) || disabled.Contains(entry.Rule.GetType()) || !entry.On.TypeRuleIsDefinedOn.IsInstanceOfType(element) || !fired.Add(entry.Rule))
				{
					continue;
				}
				Rule rule = entry.Rule;
				if (entry.On.FireTime == TimeToFire.Inline || transaction == null)
				{
					Fire(rule, args);
				}
				else
				{
					transaction.PendingRules.Add(new PendingRule { Priority = entry.On.Priority, Sequence = sequence++, Fire = () => Fire(rule, args) });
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
