// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling): the store, partitions, element directory and transactions.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

[assembly: CLSCompliant(true)]

namespace Microsoft.VisualStudio.Modeling
{
	public class Store : IDisposable
	{
		private readonly List<DomainModel> domainModels = new List<DomainModel>();
		internal readonly Dictionary<Guid, IMonikerResolver> MonikerResolvers = new Dictionary<Guid, IMonikerResolver>();
		internal readonly List<KeyValuePair<ElementLink, Moniker>> PendingMonikers = new List<KeyValuePair<ElementLink, Moniker>>();
		internal bool InRollback;

		/// <summary>
		/// The service provider argument is ignored and this Store has no GetService. The real
		/// Store keeps the provider and passes service requests on to it, so code that asks the
		/// store for a service has nothing to reach here.
		/// </summary>
		public Store(IServiceProvider serviceProvider, params Type[] domainModelTypes)
		{
			DomainDataDirectory = new DomainDataDirectory(this);
			ElementDirectory = new ElementDirectory(this);
			ElementFactory = new ElementFactory(this);
			RuleManager = new RuleManager(this);
			EventManagerDirectory = new EventManagerDirectory(this);
			TransactionManager = new TransactionManager(this);
			Partitions = new Dictionary<Guid, Partition>();
			PropertyBag = new Dictionary<object, object>();
			DefaultPartition = new Partition(this);
			LoadDomainModels(domainModelTypes);
		}

		public DomainDataDirectory DomainDataDirectory { get; }
		public ElementDirectory ElementDirectory { get; }
		public ElementFactory ElementFactory { get; }
		public RuleManager RuleManager { get; }
		public EventManagerDirectory EventManagerDirectory { get; }
		public TransactionManager TransactionManager { get; }
		public IDictionary<Guid, Partition> Partitions { get; }
		public Dictionary<object, object> PropertyBag { get; }
		public Partition DefaultPartition { get; }
		public bool Disposed { get; private set; }

		public bool TransactionActive => TransactionManager.CurrentTransaction != null;

		public bool InSerializationTransaction => TransactionActive && TransactionManager.CurrentTransaction.IsSerializing;

		public Partition DefaultPartitionForClass(Guid domainClassId) => DefaultPartition;

		public void AddMonikerResolver(Guid domainModelId, IMonikerResolver resolver) => MonikerResolvers[domainModelId] = resolver;

		public void LoadDomainModels(params Type[] domainModelTypes)
		{
			var added = new List<DomainModel>();
			foreach (Type type in domainModelTypes ?? Type.EmptyTypes)
			{
				AddDomainModel(type, added);
			}
			foreach (DomainModel model in added)
			{
				DomainDataDirectory.Register(model);
			}
			foreach (DomainModel model in added)
			{
				DomainDataDirectory.Complete(model);
			}
		}

		private void AddDomainModel(Type type, List<DomainModel> added)
		{
			if (domainModels.Any(m => m.GetType() == type))
			{
				return;
			}
			foreach (DependsOnDomainModelAttribute dependency in type.GetCustomAttributes(typeof(DependsOnDomainModelAttribute), false))
			{
				AddDomainModel(dependency.ExtendedDomainModelType, added);
			}
			var model = (DomainModel)Activator.CreateInstance(type, this);
			domainModels.Add(model);
			added.Add(model);
		}

		internal IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> roots)
		{
			var chain = new ChainingElementVisitorFilter();
			foreach (DomainModel model in domainModels)
			{
				IElementVisitorFilter filter = model.GetClosureFilter(type, roots);
				if (filter != null)
				{
					chain.AddFilter(filter);
				}
			}
			return chain;
		}

		/// <summary>
		/// This only sets Disposed. The domain models, partitions, elements and event handlers all
		/// stay in place, whereas the real Store releases its contents when it is disposed.
		/// </summary>
		public void Dispose()
		{
			Disposed = true;
		}
	}

	public class Partition
	{
		public Partition(Store store)
		{
			Store = store ?? throw new ArgumentNullException(nameof(store));
			Id = Guid.NewGuid();
			ElementDirectory = new ElementDirectory(store);
			store.Partitions[Id] = this;
		}

		public Guid Id { get; }
		public Store Store { get; }
		public ElementDirectory ElementDirectory { get; }
		public DomainDataDirectory DomainDataDirectory => Store.DomainDataDirectory;
	}

	public class ElementDirectory
	{
		private readonly Store store;
		private readonly List<ModelElement> elements = new List<ModelElement>();
		private readonly Dictionary<Guid, ModelElement> byId = new Dictionary<Guid, ModelElement>();

		internal ElementDirectory(Store store)
		{
			this.store = store;
		}

		public ReadOnlyCollection<ModelElement> AllElements => elements.ToList().AsReadOnly();

		internal void Add(ModelElement element)
		{
			if (byId.ContainsKey(element.Id))
			{
				throw new InvalidOperationException("An element with the id " + element.Id + " is already in the store.");
			}
			byId.Add(element.Id, element);
			elements.Add(element);
		}

		internal void Remove(ModelElement element)
		{
			byId.Remove(element.Id);
			elements.Remove(element);
		}

		public ReadOnlyCollection<ModelElement> FindElements(Guid domainClassId)
		{
			DomainClassInfo domainClass = store.DomainDataDirectory.GetDomainClass(domainClassId);
			return elements.Where(e => e.GetDomainClass().IsDerivedFrom(domainClass)).ToList().AsReadOnly();
		}

		public ReadOnlyCollection<T> FindElements<T>() where T : ModelElement
		{
			return elements.OfType<T>().ToList().AsReadOnly();
		}
	}

	public class ElementFactory
	{
		public static readonly Guid IdPropertyAssignment = new Guid("2f1e1b2c-6a0b-4c21-9d0e-7f36b2b0b5a1");

		private readonly Store store;

		internal ElementFactory(Store store)
		{
			this.store = store;
		}

		public ModelElement CreateElement(Guid domainClassId, params PropertyAssignment[] propertyAssignments)
		{
			return CreateElement(store.DefaultPartition, domainClassId, propertyAssignments);
		}

		internal ModelElement CreateElement(Partition partition, Guid domainClassId, PropertyAssignment[] propertyAssignments)
		{
			DomainClassInfo domainClass = store.DomainDataDirectory.GetDomainClass(domainClassId);
			return domainClass.DomainModel.DomainModel.CreateElement(partition, domainClass.ImplementationClass, propertyAssignments);
		}

		internal ElementLink CreateElementLink(Partition partition, Guid domainRelationshipId, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			DomainClassInfo domainClass = store.DomainDataDirectory.GetDomainClass(domainRelationshipId);
			return domainClass.DomainModel.DomainModel.CreateElementLink(partition, domainClass.ImplementationClass, roleAssignments, propertyAssignments);
		}
	}

	public class PropertyAssignment
	{
		public PropertyAssignment(Guid propertyId, object value)
		{
			PropertyId = propertyId;
			Value = value;
		}

		public Guid PropertyId { get; }
		public object Value { get; }
	}

	public class RoleAssignment
	{
		public RoleAssignment(Guid domainRoleId, ModelElement rolePlayer)
		{
			DomainRoleId = domainRoleId;
			RolePlayer = rolePlayer ?? throw new ArgumentNullException(nameof(rolePlayer));
		}

		public RoleAssignment(Guid domainRoleId, Moniker rolePlayerMoniker)
		{
			DomainRoleId = domainRoleId;
			RolePlayerMoniker = rolePlayerMoniker ?? throw new ArgumentNullException(nameof(rolePlayerMoniker));
		}

		private RoleAssignment(Guid domainRoleId)
		{
			DomainRoleId = domainRoleId;
		}

		public Guid DomainRoleId { get; }
		public ModelElement RolePlayer { get; }
		public Moniker RolePlayerMoniker { get; }

		public static RoleAssignment CreatePlaceholderRoleAssignment(Guid domainRoleId) => new RoleAssignment(domainRoleId);
	}

	public class TransactionContext
	{
		public Dictionary<object, object> ContextInfo { get; } = new Dictionary<object, object>();
	}

	public class TransactionManager
	{
		private readonly Store store;

		internal TransactionManager(Store store)
		{
			this.store = store;
		}

		public Transaction CurrentTransaction { get; internal set; }

		public Transaction BeginTransaction(string transactionName) => BeginTransaction(transactionName, false, null);

		public Transaction BeginTransaction(string transactionName, bool isSerializing) => BeginTransaction(transactionName, isSerializing, null);

		public Transaction BeginTransaction(string transactionName, bool isSerializing, TransactionContext context)
		{
			var transaction = new Transaction(store, CurrentTransaction, transactionName, isSerializing, context);
			CurrentTransaction = transaction;
			return transaction;
		}
	}

	public class Transaction : IDisposable
	{
		private readonly Store store;
		private readonly int mark;
		private readonly bool isSerializing;
		private readonly TransactionContext context;
		internal readonly List<Action> UndoLog;
		internal readonly List<PendingRule> PendingRules;
		internal readonly List<EventArgs> PendingEvents;

		internal Transaction(Store store, Transaction parent, string name, bool isSerializing, TransactionContext context)
		{
			this.store = store;
			Parent = parent;
			Name = name;
			this.isSerializing = isSerializing;
			this.context = context ?? new TransactionContext();
			UndoLog = parent == null ? new List<Action>() : parent.UndoLog;
			PendingRules = parent == null ? new List<PendingRule>() : parent.PendingRules;
			PendingEvents = parent == null ? new List<EventArgs>() : parent.PendingEvents;
			mark = UndoLog.Count;
			IsActive = true;
		}

		public string Name { get; }
		public Transaction Parent { get; }
		public bool IsActive { get; private set; }
		public Transaction TopLevelTransaction => Parent == null ? this : Parent.TopLevelTransaction;
		public bool IsSerializing => isSerializing || (Parent != null && Parent.IsSerializing);
		public TransactionContext Context => Parent == null ? context : TopLevelTransaction.Context;
		public bool HasPendingChanges => UndoLog.Count > mark;

		public void Commit()
		{
			CheckCurrent();
			if (isSerializing)
			{
				SimpleMonikerResolver.ResolvePending(store, Context);
				Diagrams.Diagram.CompleteLoadedDiagrams(store);
			}
			if (Parent == null)
			{
				store.RuleManager.FirePending(this);
			}
			End();
			if (Parent == null)
			{
				List<EventArgs> events = PendingEvents.ToList();
				PendingEvents.Clear();
				events.ForEach(store.EventManagerDirectory.Raise);
				if (!isSerializing && HasPendingChanges)
				{
					store.EventManagerDirectory.TransactionCommitted.Raise(store, new TransactionCommitEventArgs());
				}
			}
		}

		public void Rollback()
		{
			CheckCurrent();
			store.InRollback = true;
			try
			{
				for (int i = UndoLog.Count - 1; i >= mark; i--)
				{
					UndoLog[i]();
				}
			}
			finally
			{
				store.InRollback = false;
			}
			UndoLog.RemoveRange(mark, UndoLog.Count - mark);
			if (Parent == null)
			{
				PendingRules.Clear();
				PendingEvents.Clear();
				store.PendingMonikers.Clear();
			}
			End();
		}

		private void CheckCurrent()
		{
			if (!IsActive || store.TransactionManager.CurrentTransaction != this)
			{
				throw new InvalidOperationException("The transaction '" + Name + "' is not the current transaction.");
			}
		}

		private void End()
		{
			IsActive = false;
			store.TransactionManager.CurrentTransaction = Parent;
		}

		public void Dispose()
		{
			if (IsActive)
			{
				Rollback();
			}
		}
	}
}
