/*
 * Defines two embedding relationships of a Visual Studio Modeling SDK domain model as ElementLink
 * subclasses. One joins a PersistentObjectModel to its PersistentRootObject, and the other joins a
 * PersistentObjectBase to its Property elements. Each class holds fixed GUIDs for itself and for
 * both of its roles. Every accessor passes one of those role GUIDs to the DomainRoleInfo or
 * ModelElement helpers, which find links by the role an element plays. Instance properties read or
 * rebind the ends of an existing link, while the static methods start from one element and cross
 * to the opposite element or to the link objects. Multiplicity, delete propagation and copy
 * propagation are declared in DomainRole attributes for the framework to read; none of the methods
 * here check them.
 */
namespace dratenix.Dsl
{
	#region PersistentObjectModelHasPersistentRootObject domain relationship class

	/// <summary>
	/// PersistentObjectModelHasPersistentRootObjectRelationship relationship.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("6267dcb6-a73d-48b9-99df-df4775699837")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	public class PersistentObjectModelHasPersistentRootObject : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// DomainRelationship class identifier constant.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x6267dcb6, 0xa73d, 0x48b9, 0x99, 0xdf, 0xdf, 0x47, 0x75, 0x69, 0x98, 0x37);
		/// <summary>
		/// PersistentObjectModel domain role identifier constant.
		/// </summary>
		public static readonly global::System.Guid PersistentObjectModelDomainRoleId = new global::System.Guid(0xc76c6595, 0xa208, 0x471e, 0x81, 0x05, 0x43, 0x82, 0x4f, 0x27, 0x60, 0x91);
		/// <summary>
		/// PersistentRootObject domain role identifier constant.
		/// </summary>
		public static readonly global::System.Guid PersistentRootObjectDomainRoleId = new global::System.Guid(0x2f487e42, 0x84ca, 0x4de0, 0xa0, 0xe5, 0x6a, 0xb9, 0x54, 0x1c, 0x0f, 0x97);
		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectModelHasPersistentRootObject(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.PersistentRootObject target) :
				base(source == null ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectModelHasPersistentRootObject(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectModelHasPersistentRootObject(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectModelHasPersistentRootObject(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectModelHasPersistentRootObject(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Accessor for Source role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName="PersistentRootObject", PropertyDisplayNameKey="dratenix.Dsl.PersistentObjectModelHasPersistentRootObject/PersistentObjectModel.PropertyDisplayName")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c76c6595-a208-471e-8105-43824f276091")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectModelHasPersistentRootObject/PersistentObjectModel.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectModelHasPersistentRootObject/PersistentObjectModel.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::dratenix.Dsl.PersistentObjectModel PersistentObjectModel
		{
			// The debugger step-through marks on these accessors and on the static helpers make
			// the debugger step over them.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// GetRolePlayer returns whatever plays the PersistentObjectModel role of this
				// link. The direct cast throws if that player is of another type, whereas the
				// static getters below use 'as' and yield null in that case.
				return (global::dratenix.Dsl.PersistentObjectModel)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId);
			}
			// The setter rebinds this existing link to another PersistentObjectModel instead of
			// creating a new link. Like any change to the store, it must run inside an open store
			// transaction.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The role GUID picks which end is replaced, and the PersistentRootObject end of
				// the link stays as it was.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId, value);
			}
		}

		/// <summary>
		/// Retrieves source from the relationship instance.
		/// </summary>
		/// <param name="element">Role player.</param>
		/// <returns>Source instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectModel GetPersistentObjectModel(global::dratenix.Dsl.PersistentRootObject element)
		{
			// The element passed in plays the PersistentRootObject role, so that role's GUID is
			// given and GetLinkedElement answers with the element at the opposite end. The 'as'
			// cast turns an opposite element of another type into null.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId) as global::dratenix.Dsl.PersistentObjectModel;
		}

		/// <summary>
		/// Points the source of this relationship to the given instance.
		/// </summary>
		/// <param name="element">Role player.</param>
		/// <param name="newPersistentObjectModel">Source or null.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPersistentObjectModel(global::dratenix.Dsl.PersistentRootObject element, global::dratenix.Dsl.PersistentObjectModel newPersistentObjectModel)
		{
			// The role GUID names the side the given root object stands on, not the side being
			// set. SetLinkedElement then makes newPersistentObjectModel the element across from
			// it.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId, newPersistentObjectModel);
		}

		/// <summary>
		/// Accessor for Target role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectModelHasPersistentRootObject/PersistentRootObject.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropagatesDelete=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer, PropertyName="PersistentObjectModel", PropertyDisplayNameKey="dratenix.Dsl.PersistentObjectModelHasPersistentRootObject/PersistentRootObject.PropertyDisplayName")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectModelHasPersistentRootObject/PersistentRootObject.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("2f487e42-84ca-4de0-a0e5-6ab9541c0f97")]
		public virtual global::dratenix.Dsl.PersistentRootObject PersistentRootObject
		{
			// Both roles of this relationship declare multiplicity One, so each model is meant to
			// hold one root object and each root object to sit in one model. The framework reads
			// that declaration; these accessors do not check it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is the same direct-cast read as the source accessor, with the
				// PersistentRootObject GUID selecting the target end.
				return (global::dratenix.Dsl.PersistentRootObject)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId);
			}
			// This target role is marked PropagatesDelete and
			// PropagateCopyToLinkAndOppositeRolePlayer in its attributes, so the framework takes
			// deletion and copy behaviour across this link from there, not from code in this
			// class.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Only the target end of this link is replaced; the PersistentObjectModel end is
				// kept.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId, value);
			}
		}

		/// <summary>
		/// Retrieves target from the relationship instance.
		/// </summary>
		/// <param name="element">Role player.</param>
		/// <returns>Target instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentRootObject GetPersistentRootObject(global::dratenix.Dsl.PersistentObjectModel element)
		{
			// The lookup starts from the model, which plays the PersistentObjectModel role, and
			// crosses the link to the root object. For a model M embedding root R, this returns R.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId) as global::dratenix.Dsl.PersistentRootObject;
		}

		/// <summary>
		/// Points the target of this relationship to the given instance.
		/// </summary>
		/// <param name="element">Role player.</param>
		/// <param name="newPersistentRootObject">Target or null.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPersistentRootObject(global::dratenix.Dsl.PersistentObjectModel element, global::dratenix.Dsl.PersistentRootObject newPersistentRootObject)
		{
			// This sets which root object the model embeds. The GUID passed is the role of the
			// model itself, so the new root object is placed on the opposite side.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId, newPersistentRootObject);
		}

		/// <summary>
		/// Gets instances of PersistentObjectModelHasPersistentRootObjectRelationship where the
		/// source role is played by the given persistentObjectModelInstance instance.
		/// </summary>
		/// <param name="persistentObjectModelInstance">PersistentObjectModel instance.</param>
		/// <returns>
		///  Instance of PersistentObjectModelHasPersistentRootObject.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject GetLinkToPersistentRootObject(global::dratenix.Dsl.PersistentObjectModel persistentObjectModelInstance)
		{
			// This fetches the link objects rather than the linked elements, so the caller
			// receives the ElementLink itself. Only links where the model plays the source role
			// are returned.
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject> instances = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject>(persistentObjectModelInstance, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId);
			// Multiplicity One allows at most one link, so the first entry is returned. An empty
			// list gives null instead of an index error, and any further entries would be ignored.
			return instances.Count == 0 ? null : instances[0];
		}

		/// <summary>
		/// Gets instances of PersistentObjectModelHasPersistentRootObject where the
		/// target role is played by the given persistentRootObjectInstance instance.
		/// </summary>
		/// <param name="persistentRootObjectInstance">PersistentRootObject instance.</param>
		/// <returns>
		///  Instance of PersistentObjectModelHasPersistentRootObject.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject GetLinkToPersistentObjectModel(global::dratenix.Dsl.PersistentRootObject persistentRootObjectInstance)
		{
			// This is the same lookup from the other end: the root object plays the
			// PersistentRootObject role, so links are found by that role's GUID.
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject> instances = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject>(persistentRootObjectInstance, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId);
			// It returns the single expected link, or null when the root object is not attached to
			// any model.
			return instances.Count == 0 ? null : instances[0];
		}

		/// <summary>
		/// Gets all links where source is playing the PersistentObjectModel role and
		/// target is playing the PersistentRootObject role.
		/// </summary>
		/// <param name="source">PersistentObjectModel instance.</param>
		/// <param name="target">PersistentRootObject instance.</param>
		/// <returns>
		///  Read-only list of links.
		/// </returns>
		/// <seealso cref="ReadOnlyCollection{T}"/>
		/// <seealso cref="List{T}"/>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject> GetLinks(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.PersistentRootObject target)
		{
			// GetLinks keeps every link from source to target, so repeated links between the same
			// pair are all returned. GetLink below stops at the first match instead.
			global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject> outLinks = new global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject>();
			// Only links leaving source through the PersistentObjectModel role are scanned, and
			// target is then matched one link at a time.
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject>(source, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId);
			// Links are visited in the order GetElementLinks returns them, and the result keeps
			// that order.
			foreach (global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject item in links)
			{
				// Equals is called on target, so target must not be null whenever source has at
				// least one link.
				if (target.Equals(item.PersistentRootObject))
				{
					// For example, a model with links to R1 and R2, queried with target R2, adds
					// just the R2 link and yields a one-item collection.
					outLinks.Add(item);
				}
			}
			// AsReadOnly wraps outLinks so callers cannot add or remove entries. With no match the
			// result is an empty collection, not null.
			return outLinks.AsReadOnly();
		}

		/// <summary>
		/// Gets link of PersistentObjectModelHasPersistentRootObject where source is playing the PersistentObjectModel role
		/// and target is playing the PersistentRootObject role.
		/// </summary>
		/// <param name="source">PersistentObjectModel instance.</param>
		/// <param name="target">PersistentRootObject instance.</param>
		/// <returns>
		///  Instance of PersistentObjectModelHasPersistentRootObject or null.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject GetLink(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.PersistentRootObject target)
		{
			// GetLink repeats the GetLinks scan but returns on the first match, without building a
			// list.
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject>(source, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId);
			// Each link leaving source is checked in turn until one ends at target.
			foreach (global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject link in links)
			{
				// The same rule on target applies as in GetLinks: it must be non-null when source
				// has links.
				if (target.Equals(link.PersistentRootObject))
				{
					// The first matching link wins, and later matches, if any, are never looked
					// at.
					return link;
				}
			}
			// This is reached when source has no link to target, which includes the case where
			// source has no links at all.
			return null;
		}
	}
	#endregion
	#region PersistentObjectBaseHasProperties domain relationship class

	/// <summary>
	/// PersistentObjectBaseHasPropertiesRelationship relationship.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("9c649b6e-8bba-4a72-b60d-fe9a7f3a0029")]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding=true)]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectBaseHasProperties.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectBaseHasProperties.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	public class PersistentObjectBaseHasProperties : Microsoft.VisualStudio.Modeling.ElementLink
	{
		/// <summary>
		/// DomainRelationship class identifier constant.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x9c649b6e, 0x8bba, 0x4a72, 0xb6, 0x0d, 0xfe, 0x9a, 0x7f, 0x3a, 0x00, 0x29);
		/// <summary>
		/// PersistentObjectBase domain role identifier constant.
		/// </summary>
		public static readonly global::System.Guid PersistentObjectBaseDomainRoleId = new global::System.Guid(0xfb92dafd, 0xaca3, 0x4ccb, 0xbf, 0xb2, 0x8e, 0xe0, 0xd9, 0x2a, 0x88, 0x93);
		/// <summary>
		/// Property domain role identifier constant.
		/// </summary>
		public static readonly global::System.Guid PropertyDomainRoleId = new global::System.Guid(0x6a378763, 0x0bdd, 0x422a, 0xbe, 0xe5, 0xc4, 0x8e, 0x81, 0x76, 0x2b, 0x0b);
		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectBaseHasProperties(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.Property target) :
				base(source == null ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectBaseHasProperties(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectBaseHasProperties(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectBaseHasProperties(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) :
				base(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Relationship constructor.
		/// </summary>
		public PersistentObjectBaseHasProperties(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}

		/// <summary>
		/// Accessor for Source role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectBaseHasProperties/PersistentObjectBase.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName="Properties", PropertyDisplayNameKey="dratenix.Dsl.PersistentObjectBaseHasProperties/PersistentObjectBase.PropertyDisplayName")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectBaseHasProperties/PersistentObjectBase.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("fb92dafd-aca3-4ccb-bfb2-8ee0d92a8893")]
		public virtual global::dratenix.Dsl.PersistentObjectBase PersistentObjectBase
		{
			// Here the source role is ZeroMany and the target role ZeroOne: a PersistentObjectBase
			// may own any number of properties, while each Property is meant to belong to at most
			// one PersistentObjectBase.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is a direct cast of the player in the PersistentObjectBase role, so a
				// player of another type throws here rather than yielding null.
				return (global::dratenix.Dsl.PersistentObjectBase)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId);
			}
			// Setting this moves the link to another owner while the Property end stays unchanged.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The PersistentObjectBase role GUID limits the change to the owner end of this
				// link.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId, value);
			}
		}

		/// <summary>
		/// Retrieves source from the relationship instance.
		/// </summary>
		/// <param name="element">Role player.</param>
		/// <returns>Source instance.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectBase GetPersistentObjectBase(global::dratenix.Dsl.Property element)
		{
			// The Property plays the Property role, so that GUID is passed and the owner on the
			// far side comes back. The result is null if the owner is not a PersistentObjectBase.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId) as global::dratenix.Dsl.PersistentObjectBase;
		}

		/// <summary>
		/// Points the source of this relationship to the given instance.
		/// </summary>
		/// <param name="element">Role player.</param>
		/// <param name="newPersistentObjectBase">Source or null.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPersistentObjectBase(global::dratenix.Dsl.Property element, global::dratenix.Dsl.PersistentObjectBase newPersistentObjectBase)
		{
			// This rebinds the owner of the property. As in the other static setters, the role
			// GUID given is the side of the property itself.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId, newPersistentObjectBase);
		}

		/// <summary>
		/// Accessor for Target role.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectBaseHasProperties/Property.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectBaseHasProperties/Property.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropagatesDelete=true, Multiplicity=Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropagatesCopy=Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName="PersistentObjectBase", PropertyDisplayNameKey="dratenix.Dsl.PersistentObjectBaseHasProperties/Property.PropertyDisplayName")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("6a378763-0bdd-422a-bee5-c48e81762b0b")]
		public virtual global::dratenix.Dsl.Property Property
		{
			// Unlike the root-object relationship, both roles here carry DoNotPropagateCopy, while
			// the Property role still carries PropagatesDelete.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This reads the Property end of this link with the same direct cast as the owner
				// accessor.
				return (global::dratenix.Dsl.Property)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId);
			}
			// Replacing the property end leaves the owner end of the link in place.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The Property role GUID confines the change to the target end.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId, value);
			}
		}

		/// <summary>
		/// Accessor for Properties role collection. Provides strongly-typed collection of elements.
		/// </summary>
		/// <param name="element">Role player.</param>
		/// <returns>
		/// Collection of Property instances.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::dratenix.Dsl.Property> GetProperties(global::dratenix.Dsl.PersistentObjectBase element)
		{
			// This returns the elements, not the links. GetRoleCollection gathers the Property
			// players across every link in which element plays the PersistentObjectBase role. For
			// an owner with properties P1 and P2, the collection holds those two.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::dratenix.Dsl.Property>, global::dratenix.Dsl.Property>(element, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId);
		}

		/// <summary>
		/// Gets instances of PersistentObjectBaseHasPropertiesRelationship where the
		/// source role is played by the given persistentObjectBaseInstance instance.
		/// </summary>
		/// <param name="persistentObjectBaseInstance">PersistentObjectBase instance.</param>
		/// <returns>
		///  A collection of PersistentObjectBaseHasProperties instances.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentObjectBaseHasProperties> GetLinksToProperties(global::dratenix.Dsl.PersistentObjectBase persistentObjectBaseInstance)
		{
			// All links from the owner are returned at once, because the ZeroMany source role
			// allows many. The result is a ReadOnlyCollection, so callers cannot add to or remove
			// from it.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectBaseHasProperties>(persistentObjectBaseInstance, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId);
		}

		/// <summary>
		/// Gets instances of PersistentObjectBaseHasProperties where the
		/// target role is played by the given propertyInstance instance.
		/// </summary>
		/// <param name="propertyInstance">Property instance.</param>
		/// <returns>
		///  Instance of PersistentObjectBaseHasProperties.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectBaseHasProperties GetLinkToPersistentObjectBase(global::dratenix.Dsl.Property propertyInstance)
		{
			// From the property side, the ZeroOne role allows at most one link, so the list is
			// reduced to its first entry.
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectBaseHasProperties> instances = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectBaseHasProperties>(propertyInstance, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId);
			// A property with no owner yields null; an owned property yields its single link.
			return instances.Count == 0 ? null : instances[0];
		}

		/// <summary>
		/// Gets all links where source is playing the PersistentObjectBase role and
		/// target is playing the Property role.
		/// </summary>
		/// <param name="source">PersistentObjectBase instance.</param>
		/// <param name="target">Property instance.</param>
		/// <returns>
		///  Read-only list of links.
		/// </returns>
		/// <seealso cref="ReadOnlyCollection{T}"/>
		/// <seealso cref="List{T}"/>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentObjectBaseHasProperties> GetLinks(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.Property target)
		{
			// Unlike GetLink, every matching link is kept in outLinks rather than just the first.
			global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectBaseHasProperties> outLinks = new global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectBaseHasProperties>();
			// The scan starts from the owner's side, which under ZeroMany can hold many links, so
			// its cost grows with the number of properties the owner has.
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectBaseHasProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectBaseHasProperties>(source, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId);
			// Each link owned by source is tested against target in the order the store returns
			// them.
			foreach (global::dratenix.Dsl.PersistentObjectBaseHasProperties item in links)
			{
				// Equals is invoked on target, so target must be non-null whenever the owner has
				// any property links.
				if (target.Equals(item.Property))
				{
					// For example, owner B with properties P1, P2 and P3, queried with target P2,
					// gives a collection holding only the link from B to P2.
					outLinks.Add(item);
				}
			}
			// The result is empty, never null, when nothing matches.
			return outLinks.AsReadOnly();
		}

		/// <summary>
		/// Gets link of PersistentObjectBaseHasPropertiesRelationship where source is playing the PersistentObjectBase role
		/// and target is playing the Property role.
		/// </summary>
		/// <param name="source">PersistentObjectBase instance.</param>
		/// <param name="target">Property instance.</param>
		/// <returns>
		///  Instance of PersistentObjectBaseHasPropertiesRelationship or null.
		/// </returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectBaseHasProperties GetLink(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.Property target)
		{
			// This is the same owner-side scan as in GetLinks, but it stops at the first hit.
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectBaseHasProperties> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectBaseHasProperties>(source, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId);
			// Links are taken in store order, and the loop leaves as soon as one matches.
			foreach (global::dratenix.Dsl.PersistentObjectBaseHasProperties link in links)
			{
				// The Property end of each link is compared with target.
				if (target.Equals(link.Property))
				{
					// It returns at once; with ZeroOne on the Property side, one match is the most
					// the model allows.
					return link;
				}
			}
			// The result is null when the owner does not hold target, for example when target
			// belongs to another owner or to none.
			return null;
		}
	}
	#endregion
}
