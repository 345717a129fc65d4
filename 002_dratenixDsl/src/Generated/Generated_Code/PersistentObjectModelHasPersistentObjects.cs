/*
 * Defines the embedding link through which a PersistentObjectModel owns its PersistentObject
 * elements in the modeling store. The model end is declared ZeroMany and the PersistentObject end
 * One, so a model can hold any number of objects while each object is declared to have a single
 * owner. The PersistentObject role also sets PropagatesDelete, tying the object's lifetime to its
 * link. The constructors, the typed role properties and the static helpers all go through the two
 * role Id fields. Helpers that start from a PersistentObject return one element or link, or null.
 * Helpers that start from a model return collections, and GetLinks and GetLink scan a model's
 * links for one given PersistentObject.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using System.Collections.ObjectModel;

namespace dratenix.Dsl
{
	/// <summary>
	/// PersistentObjectModelHasPersistentObjects domain relationship
	/// </summary> 
	[DescriptionResource(
		@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects.Description",
		typeof(global::dratenix.Dsl.dratenixDomainModel),
		@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
	
	[DomainObjectId(@"32b18f05-8410-435a-8093-1493f4ad2f4d")]
	[global::System.CLSCompliant(true)]
	[DisplayNameResource(
		@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects.DisplayName",
		typeof(global::dratenix.Dsl.dratenixDomainModel),
		@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainRelationship(IsEmbedding = true)]
	[DomainModelOwner(typeof(dratenixDomainModel))]
	public class PersistentObjectModelHasPersistentObjects : ElementLink
	{
		#region DomainClass Id
		/// <summary>
		/// PersistentObjectModelHasPersistentObjects domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(@"32b18f05-8410-435a-8093-1493f4ad2f4d");
		#endregion
		#region Constructors and domain class factory methods

		/// <summary>
		/// PersistentObjectModelHasPersistentObjects constructor
		/// </summary>
		public PersistentObjectModelHasPersistentObjects(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.PersistentObject target)
			: base(source == null ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(PersistentObjectModelDomainRoleId, source), new RoleAssignment(PersistentObjectDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// PersistentObjectModelHasPersistentObjects constructor
		/// </summary>
		public PersistentObjectModelHasPersistentObjects(Store store, params RoleAssignment[] roleAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}
		/// <summary>
		/// PersistentObjectModelHasPersistentObjects constructor
		/// </summary>
		public PersistentObjectModelHasPersistentObjects(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// PersistentObjectModelHasPersistentObjects constructor
		/// </summary>
		public PersistentObjectModelHasPersistentObjects(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// PersistentObjectModelHasPersistentObjects constructor
		/// </summary>
		public PersistentObjectModelHasPersistentObjects(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain Properties
		/// <summary>
		/// PersistentObjectModel domain role Id.
		/// </summary>
		public static readonly global::System.Guid PersistentObjectModelDomainRoleId = new global::System.Guid(@"2eae1b70-e988-45cd-b8d3-39bee6635e6a");
		
		/// <summary>
		/// PersistentObjectModel domain role getter.
		/// </summary>
		[DomainRole(
			DomainRoleOrder.Source,
			PropertyName="PersistentObjects",
			PropertyDisplayNameKey=@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects/PersistentObjectModel.PropertyDisplayName",
			PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy,
			Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[DomainObjectId("2eae1b70-e988-45cd-b8d3-39bee6635e6a")]
		[DisplayNameResource(
			@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects/PersistentObjectModel.DisplayName",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource(
			@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects/PersistentObjectModel.Description",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::dratenix.Dsl.PersistentObjectModel PersistentObjectModel
		{
			// The attribute lets the debugger step over this accessor rather than into it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the owning model at the source end of this link. The cast gives null when
				// the end is unset and would throw for a player of another type.
				return (global::dratenix.Dsl.PersistentObjectModel)DomainRoleInfo.GetRolePlayer(this, PersistentObjectModelDomainRoleId);
			}
			// Like the getter, this accessor is skipped by the debugger when stepping.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Pointing this end at another model makes this link attach the PersistentObject
				// to that model instead. The change has to happen inside an open store
				// transaction.
				DomainRoleInfo.SetRolePlayer(this, PersistentObjectModelDomainRoleId, value);
			}
		}
		#region PersistentObjectModelGetPersistentObjectModel (global::dratenix.Dsl.PersistentObjectModel GetPersistentObjectModel(global::dratenix.Dsl.PersistentObject element))
		/// <summary>
		/// Returns the PersistentObjectModel playing the PersistentObjectModel role for the specified PersistentObject
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectModel GetPersistentObjectModel(global::dratenix.Dsl.PersistentObject element)
		{
			// PersistentObjectDomainRoleId is used because the element passed in plays the
			// PersistentObject role; the result is the one element at the opposite end. The
			// as-cast yields null rather than throwing when that element is missing or not a
			// PersistentObjectModel.
			return DomainRoleInfo.GetLinkedElement(element, PersistentObjectDomainRoleId) as global::dratenix.Dsl.PersistentObjectModel;
		}
		#endregion
		#region PersistentObjectModelSetPersistentObjectModel (void SetPersistentObjectModel(global::dratenix.Dsl.PersistentObject element, global::dratenix.Dsl.PersistentObjectModel newPersistentObjectModel))
		/// <summary>
		/// Sets the PersistentObjectModel playing the PersistentObjectModel role for the specified PersistentObject
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPersistentObjectModel(global::dratenix.Dsl.PersistentObject element, global::dratenix.Dsl.PersistentObjectModel newPersistentObjectModel)
		{
			// Acts on the PersistentObject's own single-valued role, naming the model that should
			// sit at the opposite end. As a store change, it needs an open transaction.
			DomainRoleInfo.SetLinkedElement(element, PersistentObjectDomainRoleId, newPersistentObjectModel);
		}
		#endregion
		/// <summary>
		/// PersistentObject domain role Id.
		/// </summary>
		public static readonly global::System.Guid PersistentObjectDomainRoleId = new global::System.Guid(@"02846a7e-3f70-44c8-a582-cbfb20e7d3cc");
		
		/// <summary>
		/// PersistentObject domain role getter.
		/// </summary>
		[DomainRole(
			DomainRoleOrder.Target,
			PropertyName="PersistentObjectModel",
			PropertyDisplayNameKey=@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects/PersistentObject.PropertyDisplayName",
			PropagatesDelete=true,
			PropagatesCopy=PropagatesCopyOption.PropagateCopyToLinkAndOppositeRolePlayer,
			Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One)]
		[DomainObjectId("02846a7e-3f70-44c8-a582-cbfb20e7d3cc")]
		[DisplayNameResource(
			@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects/PersistentObject.DisplayName",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource(
			@"dratenix.Dsl.PersistentObjectModelHasPersistentObjects/PersistentObject.Description",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::dratenix.Dsl.PersistentObject PersistentObject
		{
			// The attribute makes the debugger step over the getter of the embedded-object role.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Any subclass of PersistentObject passes this cast. A null player gives null.
				return (global::dratenix.Dsl.PersistentObject)DomainRoleInfo.GetRolePlayer(this, PersistentObjectDomainRoleId);
			}
			// The setter is also marked so that the debugger steps over it.
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the embedded object at this end. Because this role carries
				// PropagatesDelete, deleting this link later also deletes whichever object is set
				// here.
				DomainRoleInfo.SetRolePlayer(this, PersistentObjectDomainRoleId, value);
			}
		}
		#region PersistentObjectGetPersistentObjects (LinkedElementCollection<global::dratenix.Dsl.PersistentObject> GetPersistentObjects(global::dratenix.Dsl.PersistentObjectModel element))
		/// <summary>
		/// Gets the PersistentObjects for the specified PersistentObjectModel.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::dratenix.Dsl.PersistentObject> GetPersistentObjects(global::dratenix.Dsl.PersistentObjectModel element)
		{
			// The model plays the PersistentObjectModel role, so passing that role Id returns the
			// PersistentObjects it embeds. This is the collection counterpart of
			// GetPersistentObjectModel.
			return ModelElement.GetRoleCollection<LinkedElementCollection<global::dratenix.Dsl.PersistentObject>, global::dratenix.Dsl.PersistentObject>(element, PersistentObjectModelDomainRoleId);
		}
		#endregion
		#endregion
		#region Link accessors

		/// <summary>
		/// Takes an instance of the domain class PersistentObjectModel (which plays the role PersistentObjectModel)
		/// and returns the collection of all links to it across the PersistentObjectModelHasPersistentObjects
		/// relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<PersistentObjectModelHasPersistentObjects> GetLinksToPersistentObjects(global::dratenix.Dsl.PersistentObjectModel persistentObjectModelInstance)
		{
			// Returns one link per embedded object, which is useful when the links themselves must
			// be inspected or removed rather than only the objects they hold.
			return DomainRoleInfo.GetElementLinks<PersistentObjectModelHasPersistentObjects>(persistentObjectModelInstance, PersistentObjectModelDomainRoleId);
		}
		/// <summary>
		/// Takes an instance of the domain class PersistentObject (which plays the role PersistentObject)
		/// and returns the specific link to it across the PersistentObjectModelHasPersistentObjects
		/// relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects GetLinkToPersistentObjectModel(global::dratenix.Dsl.PersistentObject persistentObjectInstance)
		{
			// Reads all links at the object's end. Because the role is declared One, the list is
			// expected to hold at most one link.
			global::System.Collections.Generic.IList<PersistentObjectModelHasPersistentObjects> links = DomainRoleInfo.GetElementLinks<PersistentObjectModelHasPersistentObjects>(persistentObjectInstance, PersistentObjectDomainRoleId);
			// An object not embedded in any model has no link and gets null. Otherwise the first
			// link is returned; with one link in the list, that link is the result.
			if (links.Count == 0)
				return null;
			else
				return links[0];
		}

		/// <summary>
		/// Returns the collection of all links between source and target across the
		/// PersistentObjectModelHasPersistentObjects relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<PersistentObjectModelHasPersistentObjects> GetLinks(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.PersistentObject target)
		{
			// Matches are collected into a new list, so an empty read-only collection comes back
			// when nothing matches.
			global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects> foundLinks = new global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects>();
			// The search runs over the model's links only, so its cost follows how many objects
			// this model embeds.
			global::System.Collections.Generic.IList<PersistentObjectModelHasPersistentObjects> existingLinks = 
				DomainRoleInfo.GetElementLinks<PersistentObjectModelHasPersistentObjects>(source, PersistentObjectModelDomainRoleId);
			// Each link is checked against the target; no early exit, unlike GetLink.
			foreach (global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects link in existingLinks)
			{
				// target has to be non-null, since Equals is called on it.
				if (target.Equals(link.PersistentObject))
				{
					// All matches are added. If the store held two links between this model and
					// this object, both would be returned.
					foundLinks.Add(link);
				}
			}
			// The read-only wrapper stops callers from changing the result list; it does not
			// change the store.
			return foundLinks.AsReadOnly();
		}
		/// <summary>
		/// Returns the link between source and target across the
		/// PersistentObjectModelHasPersistentObjects relationship. Returns null if no link
		/// can be found.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects GetLink(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.PersistentObject target)
		{
			// Same scan as GetLinks, but it returns as soon as a link to target is found.
			global::System.Collections.Generic.IList<PersistentObjectModelHasPersistentObjects> existingLinks = 
				DomainRoleInfo.GetElementLinks<PersistentObjectModelHasPersistentObjects>(source, PersistentObjectModelDomainRoleId);
			// Links are visited in the order GetElementLinks returns them, which decides which
			// link wins if several match.
			foreach (global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects link in existingLinks)
			{
				// The same non-null requirement on target applies here as in GetLinks.
				if (target.Equals(link.PersistentObject))
				{
					// The first match is returned and any later duplicate is ignored.
					return link;
				}
			}
			// Null means this model does not embed target, for example when the object belongs to
			// a different model.
			return null;
		}
		#endregion
	}
}
