/*
 * Defines a reference link in the modeling store between a Comment and a PersistentObjectBase.
 * Both ends are declared ZeroMany, so one comment can point at many subjects and one subject can
 * carry many comments. The constructors, the typed MyComment and Subject properties and the static
 * helpers all use the two role Id fields to find role players. Each static helper starts from one
 * element and the Id of the role that element plays, and returns either the players at the
 * opposite end or the link objects themselves. GetLinks and GetLink walk a comment's links and
 * keep those whose Subject equals the given target.
 */
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using System.Collections.ObjectModel;

namespace dratenix.Dsl
{
	/// <summary>
	/// CommentsReferencePersistentObjectBases domain relationship
	/// </summary> 
	[DescriptionResource(
		@"dratenix.Dsl.CommentsReferencePersistentObjectBases.Description",
		typeof(global::dratenix.Dsl.dratenixDomainModel),
		@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
	
	[DomainObjectId(@"cc92381d-0916-423e-a4d9-82bc00f95b0d")]
	[global::System.CLSCompliant(true)]
	[DisplayNameResource(
		@"dratenix.Dsl.CommentsReferencePersistentObjectBases.DisplayName",
		typeof(global::dratenix.Dsl.dratenixDomainModel),
		@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainRelationship]
	[DomainModelOwner(typeof(dratenixDomainModel))]
	public class CommentsReferencePersistentObjectBases : ElementLink
	{
		#region DomainClass Id
		/// <summary>
		/// CommentsReferencePersistentObjectBases domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(@"cc92381d-0916-423e-a4d9-82bc00f95b0d");
		#endregion
		#region Constructors and domain class factory methods

		/// <summary>
		/// CommentsReferencePersistentObjectBases constructor
		/// </summary>
		public CommentsReferencePersistentObjectBases(global::dratenix.Dsl.Comment source, global::dratenix.Dsl.PersistentObjectBase target)
			: base(source == null ? null : source.Partition, new RoleAssignment[] { new RoleAssignment(MyCommentDomainRoleId, source), new RoleAssignment(SubjectDomainRoleId, target) }, null)
		{
		}
		/// <summary>
		/// CommentsReferencePersistentObjectBases constructor
		/// </summary>
		public CommentsReferencePersistentObjectBases(Store store, params RoleAssignment[] roleAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, null)
		{
		}
		/// <summary>
		/// CommentsReferencePersistentObjectBases constructor
		/// </summary>
		public CommentsReferencePersistentObjectBases(Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: this(store == null ? null : store.DefaultPartitionForClass(DomainClassId), roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// CommentsReferencePersistentObjectBases constructor
		/// </summary>
		public CommentsReferencePersistentObjectBases(Partition partition, params RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}
		/// <summary>
		/// CommentsReferencePersistentObjectBases constructor
		/// </summary>
		public CommentsReferencePersistentObjectBases(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Domain Properties
		/// <summary>
		/// MyComment domain role Id.
		/// </summary>
		public static readonly global::System.Guid MyCommentDomainRoleId = new global::System.Guid(@"f4d1975d-49d8-4a17-9a50-b98775a2884f");
		
		/// <summary>
		/// MyComment domain role getter.
		/// </summary>
		[DomainRole(
			DomainRoleOrder.Source,
			PropertyName="Subjects",
			PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy,
			Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[DomainObjectId("f4d1975d-49d8-4a17-9a50-b98775a2884f")]
		[DisplayNameResource(
			@"dratenix.Dsl.CommentsReferencePersistentObjectBases/MyComment.DisplayName",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource(
			@"dratenix.Dsl.CommentsReferencePersistentObjectBases/MyComment.Description",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::dratenix.Dsl.Comment MyComment
		{
			// The attribute makes the debugger step over this accessor instead of stopping inside
			// it.
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the element held at the MyComment end of this link. The cast gives null
				// when no player is set, and would throw if the player there were not a Comment.
				return (global::dratenix.Dsl.Comment)DomainRoleInfo.GetRolePlayer(this, MyCommentDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replaces the Comment at this end of the link without touching the Subject end.
				// Like any store change, it has to run inside an open store transaction.
				DomainRoleInfo.SetRolePlayer(this, MyCommentDomainRoleId, value);
			}
		}
		#region MyCommentGetMyComments (LinkedElementCollection<global::dratenix.Dsl.Comment> GetMyComments(global::dratenix.Dsl.PersistentObjectBase element))
		/// <summary>
		/// Gets the MyComments for the specified PersistentObjectBase.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::dratenix.Dsl.Comment> GetMyComments(global::dratenix.Dsl.PersistentObjectBase element)
		{
			// The role Id passed is the role the given element plays, not the role of the returned
			// elements. A PersistentObjectBase plays Subject, so passing SubjectDomainRoleId
			// yields the Comments at the other end of its links.
			return ModelElement.GetRoleCollection<LinkedElementCollection<global::dratenix.Dsl.Comment>, global::dratenix.Dsl.Comment>(element, SubjectDomainRoleId);
		}
		#endregion
		/// <summary>
		/// Subject domain role Id.
		/// </summary>
		public static readonly global::System.Guid SubjectDomainRoleId = new global::System.Guid(@"a6ebe205-de7b-4b7d-b8fd-7be73d5e35e8");
		
		/// <summary>
		/// Subject domain role getter.
		/// </summary>
		[DomainRole(
			DomainRoleOrder.Target,
			PropertyName="MyComments",
			PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy,
			Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[DomainObjectId("a6ebe205-de7b-4b7d-b8fd-7be73d5e35e8")]
		[DisplayNameResource(
			@"dratenix.Dsl.CommentsReferencePersistentObjectBases/Subject.DisplayName",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource(
			@"dratenix.Dsl.CommentsReferencePersistentObjectBases/Subject.Description",
			typeof(global::dratenix.Dsl.dratenixDomainModel),
			@"dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public virtual global::dratenix.Dsl.PersistentObjectBase Subject
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Any subclass of PersistentObjectBase passes this cast, so Subject may return a
				// more derived element.
				return (global::dratenix.Dsl.PersistentObjectBase)DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Re-points this link to another subject while keeping the same Comment. It needs
				// an open store transaction, as with MyComment.
				DomainRoleInfo.SetRolePlayer(this, SubjectDomainRoleId, value);
			}
		}
		#region SubjectGetSubjects (LinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase> GetSubjects(global::dratenix.Dsl.Comment element))
		/// <summary>
		/// Gets the Subjects for the specified Comment.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase> GetSubjects(global::dratenix.Dsl.Comment element)
		{
			// This mirrors GetMyComments with the pairing reversed. A Comment plays MyComment, so
			// passing MyCommentDomainRoleId returns the PersistentObjectBase elements the comment
			// refers to.
			return ModelElement.GetRoleCollection<LinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase>, global::dratenix.Dsl.PersistentObjectBase>(element, MyCommentDomainRoleId);
		}
		#endregion
		#endregion
		#region Link accessors

		/// <summary>
		/// Takes an instance of the domain class Comment (which plays the role MyComment)
		/// and returns the collection of all links to it across the CommentsReferencePersistentObjectBases
		/// relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentsReferencePersistentObjectBases> GetLinksToSubjects(global::dratenix.Dsl.Comment myCommentInstance)
		{
			// Returns link objects rather than subjects, for callers that need to inspect or
			// remove a particular link instead of the elements it joins.
			return DomainRoleInfo.GetElementLinks<CommentsReferencePersistentObjectBases>(myCommentInstance, MyCommentDomainRoleId);
		}

		/// <summary>
		/// Takes an instance of the domain class PersistentObjectBase (which plays the role Subject)
		/// and returns the collection of all links to it across the CommentsReferencePersistentObjectBases
		/// relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentsReferencePersistentObjectBases> GetLinksToMyComments(global::dratenix.Dsl.PersistentObjectBase subjectInstance)
		{
			// Starts from the subject end: passing SubjectDomainRoleId yields every link that
			// attaches a comment to this element.
			return DomainRoleInfo.GetElementLinks<CommentsReferencePersistentObjectBases>(subjectInstance, SubjectDomainRoleId);
		}
		/// <summary>
		/// Returns the collection of all links between source and target across the
		/// CommentsReferencePersistentObjectBases relationship.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<CommentsReferencePersistentObjectBases> GetLinks(global::dratenix.Dsl.Comment source, global::dratenix.Dsl.PersistentObjectBase target)
		{
			// Matches go into a new list, so the result is a fresh read-only collection. It is
			// empty, not null, when nothing matches.
			global::System.Collections.Generic.List<global::dratenix.Dsl.CommentsReferencePersistentObjectBases> foundLinks = new global::System.Collections.Generic.List<CommentsReferencePersistentObjectBases>();
			// Only the source's links are read, so links from other comments to the same target
			// are never examined.
			global::System.Collections.Generic.IList<CommentsReferencePersistentObjectBases> existingLinks = 
				DomainRoleInfo.GetElementLinks<CommentsReferencePersistentObjectBases>(source, MyCommentDomainRoleId);
			// Cost grows with the number of links the comment has, not with the size of the model.
			foreach (global::dratenix.Dsl.CommentsReferencePersistentObjectBases link in existingLinks)
			{
				// Equals is called on target, so target has to be non-null.
				if (target.Equals(link.Subject))
				{
					// Every match is kept, not just the first. If the store holds two links from
					// this comment to this target, the result has a count of 2.
					foundLinks.Add(link);
				}
			}
			// AsReadOnly wraps the list, so callers cannot add or remove entries through the
			// returned collection.
			return foundLinks.AsReadOnly();
		}
		/// <summary>
		/// Returns the link between source and target across the CommentsReferencePersistentObjectBases
		/// relationship. Returns null if no link can be found.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.CommentsReferencePersistentObjectBases GetLink(global::dratenix.Dsl.Comment source, global::dratenix.Dsl.PersistentObjectBase target)
		{
			// Uses the same scan as GetLinks but stops at the first match instead of collecting
			// all of them.
			global::System.Collections.Generic.IList<CommentsReferencePersistentObjectBases> existingLinks = 
				DomainRoleInfo.GetElementLinks<CommentsReferencePersistentObjectBases>(source, MyCommentDomainRoleId);
			foreach (global::dratenix.Dsl.CommentsReferencePersistentObjectBases link in existingLinks)
			{
				// Matching follows the order in which GetElementLinks returns the source's links.
				if (target.Equals(link.Subject))
				{
					// Returns the first matching link; any further links between the same pair are
					// ignored here.
					return link;
				}
			}
			// Reached when the source has no links or none of them points at target, so callers
			// have to check for null.
			return null;
		}
		#endregion
	}
}
