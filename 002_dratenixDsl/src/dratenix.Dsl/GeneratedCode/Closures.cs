/*
 * Two walker filters, one for copy and one for delete, share a base that decides which links and
 * role players a Visual Studio modeling ElementWalker follows from an element. The base answers
 * Yes for every relationship. For a role player, it answers Yes only when the role it is reached
 * through is one of five embedding roles in a table built by the constructor. Other role players
 * get DoNotCare, which leaves the decision to the walker. The copy and delete filters take this
 * behaviour as it is, through a parameterless constructor.
 */
#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region dratenixCopyClosure

	/// <summary>
	/// Copy closure visitor filter: a copied element takes its embedded children along.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public partial class dratenixCopyClosure : dratenixEmbeddedChildrenClosureBase
	{
		public dratenixCopyClosure()
			: base()
		{
		}
	}
	#endregion

	#region dratenixDeleteClosure

	/// <summary>
	/// Delete closure visitor filter: a deleted element takes its embedded children along (the roles that propagate delete).
	/// </summary>
	[global::System.CLSCompliant(true)]
	public partial class dratenixDeleteClosure : dratenixEmbeddedChildrenClosureBase
	{
		public dratenixDeleteClosure()
			: base()
		{
		}
	}
	#endregion

	#region dratenixEmbeddedChildrenClosureBase

	/// <summary>
	/// Visits every relationship, and the role players of the embedded children's roles.
	/// </summary>
	public abstract class dratenixEmbeddedChildrenClosureBase : global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		/// <summary>
		/// Keys are domain role ids. Only presence matters: lookups use ContainsKey, and the stored
		/// true values are never read.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<global::System.Guid, bool> domainRoles;

		protected dratenixEmbeddedChildrenClosureBase()
		{
			#region Initialize DomainData Table
			// Dictionary.Add throws on a duplicate key, so the five role ids listed here must be
			// distinct. Adding a role here widens what both copy and delete take along.
			this.domainRoles = new global::System.Collections.Generic.Dictionary<global::System.Guid, bool>();
			this.domainRoles.Add(global::dratenix.Dsl.PersistentObjectModelHasComments.CommentDomainRoleId, true);
			this.domainRoles.Add(global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectDomainRoleId, true);
			this.domainRoles.Add(global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId, true);
			this.domainRoles.Add(global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId, true);
			this.domainRoles.Add(global::dratenix.Dsl.PersistentObjectBaseHasMethods.MethodDomainRoleId, true);
			#endregion
		}

		/// <summary>
		/// Every link is visited whatever its source element or role; the selection happens only
		/// when the walker asks about the role player at the far end.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRelationship(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo sourceRoleInfo, global::Microsoft.VisualStudio.Modeling.DomainRelationshipInfo domainRelationshipInfo, global::Microsoft.VisualStudio.Modeling.ElementLink targetRelationship)
		{
			return global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes;
		}

		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRolePlayer(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementLink elementLink, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo targetDomainRole, global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer)
		{
			// A null role throws ArgumentNullException here rather than a NullReferenceException
			// at the Id read below.
			if (targetDomainRole == null)
			{
				throw new global::System.ArgumentNullException("targetDomainRole");
			}
			// For example, a player reached through PersistentObjectBaseHasMethods' method role
			// gives Yes, so the method goes with its owner. A player reached through any role
			// missing from the table gives DoNotCare.
			return this.domainRoles.ContainsKey(targetDomainRole.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}
	}
	#endregion
}
#pragma warning restore 1591
