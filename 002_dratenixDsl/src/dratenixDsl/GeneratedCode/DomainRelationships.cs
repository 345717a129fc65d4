/*
 * Defines three relationships of a Visual Studio modeling domain model, each an element link that
 * joins two model elements through a pair of domain roles identified by fixed Guids. Association
 * joins persistent objects in a many-to-many direction from source to target and permits repeated
 * links between the same pair. PersistentObjectModelHasComments embeds comments in a model, with
 * each comment declared to have at most one owning model. Generalization ties a superclass to its
 * subclasses, each subclass declared to have at most one superclass. Each class offers
 * constructors that choose a partition, role properties read and written through DomainRoleInfo,
 * static accessors from an element to its opposite role players, and static queries that return
 * the links themselves.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace dratenix.Dsl
{
	#region Domain-specific Classes
	#region Association
	/// <summary>
	/// A directed relationship between persistent objects.
	/// </summary>
	[CLSCompliant(true)]
	[DomainRelationship(AllowsDuplicates = true)]
	[DomainObjectId("ffde5b19-644c-4af4-b15b-da384ec10d57")]
	[DisplayNameResource("dratenix.Dsl.Association.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.Association.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	public class Association : PersistentRelation
	{
		#region Constructors, domain class id
		
		// Association domain relationship
		/// <summary>
		/// Domain class Id for Association.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xffde5b19u, 0x644c, 0x4af4, 0xb1, 0x5b, 0xda, 0x38, 0x4e, 0xc1, 0x0d, 0x57);
		
		/// <summary>
		/// Association Constructor.
		/// </summary>
		public Association(PersistentObject source, PersistentObject target) : 
				base(((source == null) ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(SourceDomainRoleId, source),
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(TargetDomainRoleId, target)}, null)
		{
		}
		
		/// <summary>
		/// Association Constructor.
		/// </summary>
		public Association(global::Microsoft.VisualStudio.Modeling.Store store,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Association Constructor.
		/// </summary>
		public Association(global::Microsoft.VisualStudio.Modeling.Store store,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, 
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Association Constructor.
		/// </summary>
		public Association(global::Microsoft.VisualStudio.Modeling.Partition partition,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Association Constructor.
		/// </summary>
		public Association(global::Microsoft.VisualStudio.Modeling.Partition partition,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, 
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Domain Roles
		
		/// <summary>
		/// SourceDomainRoleId domain role id.
		/// </summary>
		public static readonly global::System.Guid SourceDomainRoleId = new global::System.Guid(0x2972b7a8u, 0xa126, 0x440b, 0x8b, 0x94, 0x46, 0x51, 0x8e, 0x71, 0x9e, 0xfe);
		
		/// <summary>
		/// Gets or sets source.
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.Association/Source.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.Association/Source.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		[DomainRole(DomainRoleOrder.Source, RolePlayer = typeof(PersistentObject), Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyName="AssociatedTargets", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		[DomainObjectId("2972b7a8-a126-440b-8b94-46518e719efe")]
		public override PersistentObjectBase Source
		{
			// The getter asks the store for the element in the source role of this link and casts
			// it to PersistentObjectBase to fit the overridden signature, while the DomainRole
			// attribute declares PersistentObject as the role player; DebuggerStepThrough lets the
			// debugger pass over these one-line accessors.
			[DebuggerStepThrough()]
			get
			{
				// A direct cast rather than "as", so a player of another type raises
				// InvalidCastException instead of giving null.
				return (PersistentObjectBase)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, SourceDomainRoleId);
			}
			// Setting Source moves this existing link to a different source element instead of
			// creating a new link, so the link keeps its identity.
			[DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, SourceDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// The access object for the AssociatedTargets role from Source role.
		/// </summary>
		[DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<PersistentObject> GetAssociatedTargets(PersistentObject element)
		{
			// Starts from an element in the source role and yields the elements at the target end
			// of its Association links, as a LinkedElementCollection tied to those links.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<PersistentObject>, PersistentObject>(element, global::dratenix.Dsl.Association.SourceDomainRoleId);
		}
		
		
		/// <summary>
		/// TargetDomainRoleId domain role id.
		/// </summary>
		public static readonly global::System.Guid TargetDomainRoleId = new global::System.Guid(0xa69e4e66u, 0x7253, 0x4627, 0xa8, 0x09, 0xf7, 0xf7, 0xfe, 0xbd, 0x5f, 0x08);
		
		/// <summary>
		/// Gets or sets target.
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.Association/Target.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.Association/Target.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		[DomainRole(DomainRoleOrder.Target, RolePlayer = typeof(PersistentObject), Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyName="AssociatedSources", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		[DomainObjectId("a69e4e66-7253-4627-a809-f7f7febd5f08")]
		public override PersistentObjectBase Target
		{
			// Same pattern as Source for the target end; the two role ids differ, which is what
			// lets both ends of one link be read back separately.
			[DebuggerStepThrough()]
			get
			{
				// The cast mirrors the Source getter, with the same InvalidCastException for a
				// player of another type.
				return (PersistentObjectBase)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, TargetDomainRoleId);
			}
			// Reassigning Target re-points this link in place rather than deleting it and creating
			// another.
			[DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, TargetDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// The access object for the AssociatedSources role from Target role.
		/// </summary>
		[DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<PersistentObject> GetAssociatedSources(PersistentObject element)
		{
			// Mirror of GetAssociatedTargets: from an element in the target role it yields the
			// elements whose Associations arrive at it, so an object that is both a source and a
			// target shows up in both views.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<PersistentObject>, PersistentObject>(element, global::dratenix.Dsl.Association.TargetDomainRoleId);
		}
		#endregion
		
		#region Domain Role Instance Accessors
		/// <summary>
		/// Get a collection of Associations where this domain class plays the TargetDomainRoleId domain role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.Association> GetLinksToAssociatedTargets(PersistentObject sourceInstance)
		{
			// Returns the links themselves rather than the far-end elements, which is what a
			// caller needs to remove one particular link or inspect it.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.Association>(sourceInstance, global::dratenix.Dsl.Association.SourceDomainRoleId);
		}
		
		/// <summary>
		/// Get a collection of Associations where this domain class plays the SourceDomainRoleId domain role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.Association> GetLinksToAssociatedSources(PersistentObject targetInstance)
		{
			// Uses the target role id, so it lists the Associations arriving at targetInstance,
			// the inverse of GetLinksToAssociatedTargets.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.Association>(targetInstance, global::dratenix.Dsl.Association.TargetDomainRoleId);
		}
		
		/// <summary>
		/// Returns a collection of link instances of the Association domain relationship between the specified domain element instances.
		///  Note: In general, there can be any number of instances of a given domain relationship between two domain element instances.
		///  In certain scenarios, there can be exactly one instance of a relationship.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		[DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.Association> GetLinks(PersistentObject source, PersistentObject target)
		{
			// Filters the source's outgoing links down to those ending at target, and since this
			// relationship allows duplicates more than one can match; for example, if A has links
			// to B, B and C, GetLinks(A, B) returns two links, GetLinks(A, C) one, and GetLinks(A,
			// D) an empty collection.
			System.Collections.Generic.List<global::dratenix.Dsl.Association> links1 = new System.Collections.Generic.List<global::dratenix.Dsl.Association>();
			// Scanning from the source side makes the cost grow with the number of Associations
			// leaving source, not with the size of the model.
			System.Collections.Generic.IList<global::dratenix.Dsl.Association> links2 = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.Association>(source, global::dratenix.Dsl.Association.SourceDomainRoleId);
			// Links are visited in the order the store returns them, and that order carries into
			// the result.
			foreach (global::dratenix.Dsl.Association link in links2)
			{
				// Equals is called on target, so target must not be null whenever source has at
				// least one outgoing link; with no links the loop never runs and a null target
				// passes through.
				if (target.Equals(link.Target))
				{
					links1.Add(link);
				}
			}
			// Wrapping the list keeps callers from adding to the result; an unmatched pair gives
			// an empty collection, not null.
			return links1.AsReadOnly();
		}
		#endregion
	}
	#endregion
	
	#region PersistentObjectModelHasComments
	/// <summary>
	/// Holds the comments attached to a persistent object model.
	/// </summary>
	[CLSCompliant(true)]
	[DomainRelationship(IsEmbedding=true)]
	[DomainObjectId("d3e61190-af1f-403e-aa88-3919edf0a83c")]
	[DisplayNameResource("dratenix.Dsl.PersistentObjectModelHasComments.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.PersistentObjectModelHasComments.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	public class PersistentObjectModelHasComments : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors, domain class id
		
		// PersistentObjectModelHasComments domain relationship
		/// <summary>
		/// Domain class Id for PersistentObjectModelHasComments.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xd3e61190u, 0xaf1f, 0x403e, 0xaa, 0x88, 0x39, 0x19, 0xed, 0xf0, 0xa8, 0x3c);
		
		/// <summary>
		/// PersistentObjectModelHasComments Constructor.
		/// </summary>
		public PersistentObjectModelHasComments(PersistentObjectModel source, Comment target) : 
				base(((source == null) ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(PersistentObjectModelDomainRoleId, source),
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(CommentDomainRoleId, target)}, null)
		{
		}
		
		/// <summary>
		/// PersistentObjectModelHasComments Constructor.
		/// </summary>
		public PersistentObjectModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// PersistentObjectModelHasComments Constructor.
		/// </summary>
		public PersistentObjectModelHasComments(global::Microsoft.VisualStudio.Modeling.Store store,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, 
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// PersistentObjectModelHasComments Constructor.
		/// </summary>
		public PersistentObjectModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition,
			params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// PersistentObjectModelHasComments Constructor.
		/// </summary>
		public PersistentObjectModelHasComments(global::Microsoft.VisualStudio.Modeling.Partition partition,
			global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, 
			global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Domain Roles
		
		/// <summary>
		/// PersistentObjectModelDomainRoleId domain role id.
		/// </summary>
		public static readonly global::System.Guid PersistentObjectModelDomainRoleId = new global::System.Guid(0xbdfbc0e5u, 0xf95b, 0x4193, 0xb1, 0x91, 0x2b, 0xfe, 0x15, 0x0c, 0x76, 0x8b);
		
		/// <summary>
		/// Gets or sets PersistentObjectModel.
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.PersistentObjectModelHasComments/PersistentObjectModel.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.PersistentObjectModelHasComments/PersistentObjectModel.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		[DomainRole(DomainRoleOrder.Source, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyName="Comments", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		[DomainObjectId("bdfbc0e5-f95b-4193-b191-2bfe150c768b")]
		public virtual global::dratenix.Dsl.PersistentObjectModel PersistentObjectModel
		{
			// Reads the element in the owning role of this embedding link and casts it to
			// PersistentObjectModel.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::dratenix.Dsl.PersistentObjectModel)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, PersistentObjectModelDomainRoleId)));
			}
			// Assigning a model moves this ownership link to that model; the Comment role is
			// declared ZeroOne, one owning model per comment.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, PersistentObjectModelDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// The one-way request method for the Comments role from Comment.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::dratenix.Dsl.PersistentObjectModel GetPersistentObjectModel(Comment element)
		{
			// Starts from the comment's own role and follows its link to the other end; the "as"
			// casts turn an element of another type into null instead of throwing.
			global::Microsoft.VisualStudio.Modeling.ModelElement linkedElement1 = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, CommentDomainRoleId) as global::Microsoft.VisualStudio.Modeling.ModelElement;
			return linkedElement1 as global::dratenix.Dsl.PersistentObjectModel;
		}
		
		/// <summary>
		/// The one-way request method for the Comments role from Comment.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetPersistentObjectModel(global::dratenix.Dsl.Comment element, global::dratenix.Dsl.PersistentObjectModel newPersistentObjectModel)
		{
			// Sets the owning model through the comment's role, which is declared ZeroOne, so the
			// comment is left with a link to newPersistentObjectModel rather than gaining a second
			// owner.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, CommentDomainRoleId, newPersistentObjectModel);
		}
		
		
		/// <summary>
		/// CommentDomainRoleId domain role id.
		/// </summary>
		public static readonly global::System.Guid CommentDomainRoleId = new global::System.Guid(0x3cfc38e1u, 0x1698, 0x4157, 0xb3, 0x1b, 0x1a, 0x1e, 0xe5, 0x5a, 0x3b, 0x21);
		
		/// <summary>
		/// Gets or sets comment.
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.PersistentObjectModelHasComments/Comment.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.PersistentObjectModelHasComments/Comment.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		[DomainRole(DomainRoleOrder.Target, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropertyName="PersistentObjectModel", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, PropagatesDelete=true)]
		[DomainObjectId("3cfc38e1-1698-4157-b31b-1a1ee55a3b21")]
		public virtual global::dratenix.Dsl.Comment Comment
		{
			// Reads the embedded comment at the target end; the Comment role is declared with
			// PropagatesDelete, so removing this link carries the delete through to that comment.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::dratenix.Dsl.Comment)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, CommentDomainRoleId)));
			}
			// Swapping the Comment player re-points this ownership link to another comment without
			// creating a new link.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, CommentDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// The one-way request method for the PersistentObjectModel role from PersistentObjectModel.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Comment> GetComments(global::dratenix.Dsl.PersistentObjectModel element)
		{
			// Returns the comments of a model through the model's role id, as a
			// LinkedElementCollection tied to the embedding links.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<Comment>, global::dratenix.Dsl.Comment>(element, PersistentObjectModelHasComments.PersistentObjectModelDomainRoleId);
		}
		#endregion
		
		#region Domain Role Instance Accessors
		/// <summary>
		/// Get a collection of PersistentObjectModelHasComments where this domain class plays the PersistentObjectModelDomainRoleId domain role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentObjectModelHasComments> GetLinksToComments(global::dratenix.Dsl.PersistentObjectModel persistentObjectModelInstance)
		{
			// Lists the ownership links leaving a model, in contrast to GetComments, which yields
			// the comments themselves; a model with no comments gives an empty collection.
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasComments>(persistentObjectModelInstance, PersistentObjectModelDomainRoleId);
		}
		
		/// <summary>
		/// Get a collection of PersistentObjectModelHasComments where this domain class plays the CommentDomainRoleId domain role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[DebuggerStepThrough()]
		public static global::dratenix.Dsl.PersistentObjectModelHasComments GetLinkToPersistentObjectModel(Comment commentInstance)
		{
			// Looks only at links where commentInstance plays the Comment role, which is declared
			// ZeroOne, so at most one owning link is expected.
			System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectModelHasComments> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasComments>(commentInstance, CommentDomainRoleId);
			// A comment not placed in any model has no link; returning null here avoids indexing
			// an empty list.
			if ((links.Count == 0))
			{
				return null;
			}
			// With at most one owning link expected, the first one is the owner's link.
			return links[0];
		}
		
		/// <summary>
		/// Returns a collection of link instances of the PersistentObjectModelHasComments domain relationship between the specified domain element instances.
		///  Note: In general, there can be any number of instances of a given domain relationship between two domain element instances.
		///  In certain scenarios, there can be exactly one instance of a relationship.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentObjectModelHasComments> GetLinks(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.Comment target)
		{
			// Same filter as Association.GetLinks, but this relationship does not set
			// AllowsDuplicates, so the result normally holds zero or one link while keeping the
			// collection shape of the other relationships.
			System.Collections.Generic.List<PersistentObjectModelHasComments> links1 = new System.Collections.Generic.List<PersistentObjectModelHasComments>();
			// Walks from the model side, so the cost tracks how many comments the model embeds.
			System.Collections.Generic.IList<global::dratenix.Dsl.PersistentObjectModelHasComments> links2 = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasComments>(source, global::dratenix.Dsl.PersistentObjectModelHasComments.PersistentObjectModelDomainRoleId);
			foreach (global::dratenix.Dsl.PersistentObjectModelHasComments link in links2)
			{
				// target is dereferenced for every link, so a null comment throws
				// NullReferenceException as soon as the model has at least one comment.
				if (target.Equals(link.Comment))
				{
					links1.Add(link);
				}
			}
			// An unmatched pair yields an empty read-only collection, never null.
			return links1.AsReadOnly();
		}
		
		/// <summary>
		/// Returns a link instance of the PersistentObjectModelHasComments domain relationship between the specified domain element instances.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::dratenix.Dsl.PersistentObjectModelHasComments GetLink(global::dratenix.Dsl.PersistentObjectModel source, global::dratenix.Dsl.Comment target)
		{
			// Single-result form of GetLinks: it returns on the first match and builds no list.
			System.Collections.Generic.IList<PersistentObjectModelHasComments> links1 = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentObjectModelHasComments>(source, global::dratenix.Dsl.PersistentObjectModelHasComments.PersistentObjectModelDomainRoleId);
			foreach (global::dratenix.Dsl.PersistentObjectModelHasComments link in links1)
			{
				// Compares against each embedded comment in turn; for model M with comments C1 and
				// C2, GetLink(M, C2) checks C1 first and returns the link to C2 on the second
				// pass.
				if (target.Equals(link.Comment))
				{
					// Stops at the first match; without duplicates there is only one to find.
					return link;
				}
			}
			// No link between the pair, including a model with no comments, gives null, so callers
			// must check before using the result.
			return null;
		}
		#endregion
	}
	#endregion
	
	#region Generalization
	/// <summary>
	/// Defines a parent/ sub-class inheritance relationship between persistent objects.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainRelationship()]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("1f83631e-ca7d-46d1-80dd-05beb8b0c84b")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.Generalization.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Generalization.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	public class Generalization : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructors, domain class id
		/// <summary>
		/// Generalization domain relationship
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x1f83631eu, 0xca7d, 0x46d1, 0x80, 0xdd, 0x05, 0xbe, 0xb8, 0xb0, 0xc8, 0x4b);
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Generalization(global::dratenix.Dsl.PersistentObject source, global::dratenix.Dsl.PersistentObject target) : 
				base(((source == null) ? null : source.Partition), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] {
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.Generalization.SuperclassDomainRoleId, source),
						new global::Microsoft.VisualStudio.Modeling.RoleAssignment(global::dratenix.Dsl.Generalization.SubclassDomainRoleId, target)}, null)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(Generalization.DomainClassId)), roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Store store, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(((store == null) ? null : store.DefaultPartitionForClass(Generalization.DomainClassId)), roleAssignments, propertyAssignments)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments) : 
				base(partition, roleAssignments, null)
		{
		}
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Generalization(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		
		#region Domain Roles
		/// <summary>
		/// The SuperclassDomainRole domain role id.
		/// </summary>
		public static readonly global::System.Guid SuperclassDomainRoleId = new global::System.Guid(0x74c60f0eU, 0xe6c9, 0x45dc, 0x84, 0x14, 0x6b, 0x38, 0x70, 0x9d, 0x4b, 0x10);
		
		/// <summary>
		/// Gets or sets Superclass.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.Generalization/Superclass.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Generalization/Superclass.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyName="Subclasses", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("74c60f0e-e6c9-45dc-8414-6b38709d4b10")]
		public virtual global::dratenix.Dsl.PersistentObject Superclass
		{
			// Reads the superclass end, which is the source role, so the first constructor
			// argument becomes Superclass.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Direct cast, so a player of another type raises InvalidCastException rather than
				// yielding null.
				return ((global::dratenix.Dsl.PersistentObject)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Generalization.SuperclassDomainRoleId)));
			}
			// Reassigning Superclass moves this generalization under another parent while keeping
			// the same subclass.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Generalization.SuperclassDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// The one-way request method for the Subclasses role from Subclass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static global::dratenix.Dsl.PersistentObject GetSuperclass(global::dratenix.Dsl.PersistentObject element)
		{
			// Starts from element in its subclass role, so the element at the other end is its
			// superclass, which is why the role id used here is the opposite of the method name;
			// the "as" casts turn any other type into null.
			global::Microsoft.VisualStudio.Modeling.ModelElement linkedElement1 = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::dratenix.Dsl.Generalization.SubclassDomainRoleId) as global::Microsoft.VisualStudio.Modeling.ModelElement;
			return linkedElement1 as global::dratenix.Dsl.PersistentObject;
		}
		
		/// <summary>
		/// The one-way request method for the Subclasses role from Subclass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.DebuggerStepThrough()]
		public static void SetSuperclass(global::dratenix.Dsl.PersistentObject element, global::dratenix.Dsl.PersistentObject newSuperclass)
		{
			// Sets the parent through the element's subclass role, declared ZeroOne, so the
			// element ends up linked to newSuperclass instead of gaining a second parent.
			global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::dratenix.Dsl.Generalization.SubclassDomainRoleId, newSuperclass);
		}
		
		/// <summary>
		/// The SubclassDomainRole domain role id.
		/// </summary>
		public static readonly global::System.Guid SubclassDomainRoleId = new global::System.Guid(0x8df71fafu, 0x51df, 0x4004, 0x82, 0x00, 0x27, 0xb8, 0xbf, 0xc3, 0x79, 0xee);
		
		/// <summary>
		/// Gets or sets Subclass.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("8df71faf-51df-4004-8200-27b8bfc379ee")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Generalization/Subclass.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropertyName="Superclass", PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.Generalization/Subclass.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		public virtual global::dratenix.Dsl.PersistentObject Subclass
		{
			// Reads the subclass end, the target role and the second constructor argument.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::dratenix.Dsl.PersistentObject)(global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, Generalization.SubclassDomainRoleId)));
			}
			// Reassigning Subclass hands this generalization to another child; that role is
			// declared ZeroOne, one superclass per child.
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, Generalization.SubclassDomainRoleId, value);
			}
		}
		
		/// <summary>
		/// The one-way request method for the Superclass role from Superclass.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[DebuggerStepThrough()]
		public static LinkedElementCollection<PersistentObject> GetSubclasses(PersistentObject element)
		{
			// Walks from an element in the superclass role to its direct subclasses only; deeper
			// descendants need the call repeated on each subclass.
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<PersistentObject>, PersistentObject>(element, Generalization.SuperclassDomainRoleId);
		}
		#endregion
		
		#region Domain Role Instance Accessors
		/// <summary>
		/// Get a collection of Generalizations where this domain class plays the SuperclassDomainRoleId domain role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<Generalization> GetLinksToSubclasses(PersistentObject superclassInstance)
		{
			// Returns the Generalization links below a superclass, one per direct subclass link,
			// and an empty collection for a class with no subclasses.
			return DomainRoleInfo.GetElementLinks<Generalization>(superclassInstance, Generalization.SuperclassDomainRoleId);
		}
		
		/// <summary>
		/// Get a collection of Generalizations where this domain class plays the SubclassDomainRoleId domain role.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[DebuggerStepThrough()]
		public static Generalization GetLinkToSuperclass(PersistentObject subclassInstance)
		{
			// Looks only at links where subclassInstance is the subclass; links where it acts as a
			// superclass are ignored.
			System.Collections.Generic.IList<Generalization> links = DomainRoleInfo.GetElementLinks<Generalization>(subclassInstance, Generalization.SubclassDomainRoleId);
			// A class with no parent has no such link, so null is returned instead of indexing an
			// empty list.
			if ((links.Count == 0))
			{
				return null;
			}
			// The Subclass role is declared ZeroOne, so the first link found is taken as the
			// parent link.
			return links[0];
		}
		
		/// <summary>
		/// Returns a collection of link instances of the Generalization domain relationship between the specified domain element instances.
		///  Note: In general, there can be any number of instances of a given domain relationship between two domain element instances.
		///  In certain scenarios, there can be exactly one instance of a relationship.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		[DebuggerStepThrough()]
		public static System.Collections.ObjectModel.ReadOnlyCollection<Generalization> GetLinks(PersistentObject source, PersistentObject target)
		{
			// Collects the Generalizations from source as superclass to target as subclass, and
			// direction matters: if P has subclasses S1 and S2, GetLinks(P, S2) yields one link
			// while GetLinks(S2, P) yields none.
			System.Collections.Generic.List<Generalization> links1 = new System.Collections.Generic.List<Generalization>();
			// Scans from the superclass side, so the cost tracks the number of direct subclasses
			// of source.
			System.Collections.Generic.IList<Generalization> links2 = DomainRoleInfo.GetElementLinks<Generalization>(source, Generalization.SuperclassDomainRoleId);
			foreach (Generalization link in links2)
			{
				// Compares against link.Subclass by calling Equals on target, which must be
				// non-null whenever source has subclasses.
				if (target.Equals(link.Subclass))
				{
					links1.Add(link);
				}
			}
			// An empty read-only collection comes back when no link matches.
			return links1.AsReadOnly();
		}
		
		/// <summary>
		/// Returns a link instance of the Generalization domain relationship between the specified domain element instances.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification="The null check is handled explicitly by the dev.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification="The null check is handled explicitly by the dev.")]
		[DebuggerStepThrough()]
		public static Generalization GetLink(PersistentObject source, PersistentObject target)
		{
			// Returns the first matching link and stops, without building the list GetLinks uses.
			System.Collections.Generic.IList<Generalization> links1 = DomainRoleInfo.GetElementLinks<Generalization>(source, Generalization.SuperclassDomainRoleId);
			foreach (Generalization link in links1)
			{
				if (target.Equals(link.Subclass))
				{
					// The first match in the store's link order is the one returned.
					return link;
				}
			}
			// Null when target is not a direct subclass of source, including when it is only a
			// deeper descendant.
			return null;
		}
		#endregion
	}
	#endregion
	
	#endregion // Domain-specific Classes
}
