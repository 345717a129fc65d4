using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;

namespace dratenix.Dsl
{
	#region PersistentObjectModel

	/// <summary>
	/// DomainClass PersistentObjectModel.
	/// </summary>
	[DomainModelOwner(typeof(dratenixDomainModel))]
	[DisplayNameResource("dratenix.Dsl.PersistentObjectModel.DisplayName", typeof(dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.PersistentObjectModel.Description", typeof(dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[ValidationState(ValidationState.Enabled)]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("d6ebfe4c-76d2-42ac-bee6-2d0b0caf36a1")]
	public partial class PersistentObjectModel : NamedElement
	{
		#region Constructors, domain class Id

		/// <summary>
		/// PersistentObjectModel domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0xd6ebfe4c, 0x76d2, 0x42ac, 0xbe, 0xe6, 0x2d, 0x0b, 0x0c, 0xaf, 0x36, 0xa1);

		/// <summary>
		/// PersistentObjectModel domain class constructor.
		/// </summary>
		public PersistentObjectModel(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(PersistentObjectModel.DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// PersistentObjectModel domain class constructor.
		/// </summary>
		/// <param name = "partition">Factory-supplied partition for this instance</param>
		public PersistentObjectModel(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Authored domain-specific model code
		#region Relationship accessors
		/// <summary>
		/// The list of Comment instances corresponding to the PersistentObjectModelHasComments relationship.
		/// </summary>
		public virtual LinkedElementCollection<Comment> Comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The collection reflects the relationship links, so MergeRelate's Add creates a
				// PersistentObjectModelHasComments link.
				return GetRoleCollection<LinkedElementCollection<Comment>, Comment>(PersistentObjectModelHasComments.PersistentObjectModelDomainRoleId);
			}
		}

		/// <summary>
		/// The list of PersistentObject instances corresponding to the PersistentObjectModelHasPersistentObjects relationship.
		/// </summary>
		public virtual LinkedElementCollection<PersistentObject> PersistentObjects
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<LinkedElementCollection<PersistentObject>, PersistentObject>(PersistentObjectModelHasPersistentObjects.PersistentObjectModelDomainRoleId);
			}
		}


		/// <summary>
		/// The PersistentRootObject instance associated with the PersistentObjectModelHasPersistentRootObject relationship.
		/// </summary>
		public virtual PersistentRootObject PersistentRootObject
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This returns null when no PersistentRootObject is linked. CanMerge relies on
				// that null to allow a root to be merged.
				return DomainRoleInfo.GetLinkedElement(this, PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId) as PersistentRootObject;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetLinkedElement(this, PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId, value);
			}
		}

		#endregion
		#region Merge helper methods

		/// <summary>
		/// CanMerge determines whether an element in another model
		/// can be merged into this element.
		/// Return true to perform a merge.
		/// If the method returns false, the Unfold operation continues
		/// by testing for merger with base classes if present.
		/// </summary>
		/// <param name="rootElement">ProtoElementBase for the peer of this
		/// element. The peer of the "this" model element is
		/// in the disposable model that holds the serialized data being loaded.</param>
		/// <param name="elementGroupPrototype">ProtoGroup for the group that would
		/// receive the source model element.</param>
		/// <returns>true to merge</returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			// rootElement may be null; in that case every type test is skipped and the decision
			// falls to the base class.
			if (elementGroupPrototype == null) throw new global::System.ArgumentNullException("elementGroupPrototype");
			// If this is a prototype of one of the types this diagram supports, access the
			// model partition type to check for inheritance.
			if (null != rootElement)
			{
				DomainClassInfo domainClassInfo = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// The tests run in the same order as the casts in MergeRelate and MergeDisconnect,
				// so an element that matches more than one type always takes the first matching
				// branch in all three methods.
				if (domainClassInfo.IsDerivedFrom(PersistentObject.DomainClassId))
				{
					return true;
				}
				// The root object role holds a single element, so a second root is refused while
				// one is already linked. Otherwise the setter in MergeRelate would silently
				// replace the existing root.
				if (domainClassInfo.IsDerivedFrom(global::dratenix.Dsl.PersistentRootObject.DomainClassId))
				{
					if (null != PersistentRootObject)
					{
						return false;
					}
					return true;
				}
				if (domainClassInfo.IsDerivedFrom(Comment.DomainClassId))
				{
					return true;
				}
			}
			// Prototypes of any other type are left to the base class to accept or refuse.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// MergeRelate is called when this instance can
		/// accept merging a source element from another
		/// model. In the implementation you should create
		/// whatever relationships are necessary to connect
		/// the incoming element with this one.
		/// Implementations should call the base implementation
		/// before doing anything, which should be the reverse of
		/// what you do for an implementation of MergeDisconnect.
		/// </summary>
		/// <remarks>Custom implementations should not create partitions directly, but
		/// rather place elements into the element group's primary partition.
		/// The merge will have been direct into a temporary model partition, and correctly
		/// placed by the base implementation.</remarks>
		/// <param name="sourceElement">An element from an other model. This
		/// element either is a root, or has been determined to
		/// be a child of a merged root element.</param>
		/// <param name="elementGroup">An ElementGroup containing the relationships
		/// along the model instance to the source element.
		/// The root element in the group is the element that has been merged.</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			PersistentObject elementToLink0 = sourceElement as PersistentObject;
			if (elementToLink0 != null)
			{
				PersistentObjects.Add(elementToLink0);
				return;
			}
			PersistentRootObject elementToLink1 = sourceElement as PersistentRootObject;
			if (elementToLink1 != null)
			{
				// Assignment is used instead of Add because this role holds a single element.
				PersistentRootObject = elementToLink1;
				return;
			}
			Comment elementToLink2 = sourceElement as Comment;
			if (elementToLink2 != null)
			{
				Comments.Add(elementToLink2);
				return;
			}
			// copy paste hook
			if (sourceElement is ExtensionElement &&
				sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
			{
				return;
			}
			// Elements of types not handled above are linked by the base implementation.
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// MergeDisconnect handles disconnecting relationships
		/// used as context for an element group when merging
		/// from an external document. This is the reverse
		/// operation to MergeRelate, and must be kept
		/// synchronized with the MergeRelate implementation.
		/// </summary>
		/// <param name="sourceElement">An element from an other model. This
		/// element either is a root, or has been determined to
		/// be a child of a merged root element.</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null) throw new global::System.ArgumentNullException("sourceElement");
			// This must stay the mirror image of MergeRelate: same types, same order, and the same
			// relationship deleted for each type that MergeRelate links.
			PersistentObject elementLinkedToSource0 = sourceElement as PersistentObject;
			if (elementLinkedToSource0 != null)
			{
				foreach (ElementLink relInstance in global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects.GetLinks(this, elementLinkedToSource0))
				{
					// Delete the relationship since we created it when merging.
					relInstance.Delete(
						global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectModelDomainRoleId,
						global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectDomainRoleId);
				}
				return;
			}
			PersistentRootObject elementLinkedToSource1 = sourceElement as PersistentRootObject;
			if (elementLinkedToSource1 != null)
			{
				foreach (ElementLink relInstance in global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.GetLinks(this, elementLinkedToSource1))
				{
					// Delete the relationship since we created it when merging.
					relInstance.Delete(
						global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentObjectModelDomainRoleId,
						global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId);
				}
				return;
			}
			Comment elementLinkedToSource2 = sourceElement as Comment;
			if (elementLinkedToSource2 != null)
			{
				foreach (ElementLink relInstance in global::dratenix.Dsl.PersistentObjectModelHasComments.GetLinks(this, elementLinkedToSource2))
				{
					// Delete the relationship since we created it when merging.
					relInstance.Delete(
						global::dratenix.Dsl.PersistentObjectModelHasComments.PersistentObjectModelDomainRoleId,
						global::dratenix.Dsl.PersistentObjectModelHasComments.CommentDomainRoleId);
				}
				return;
			}
			// Elements of types not handled above are disconnected by the base implementation,
			// matching MergeRelate.
			base.MergeDisconnect(sourceElement);
		}

		#endregion

		#region Validate New Rule : Validate no loops in generalization (no cycles)
		/// <summary>
		/// Validation: Make sure that no loops exist in the relationship Generalization. A cycle in the chain
		/// would be reachable via at least one root. We do not need to process the roots explicityl but one node
		/// is adequate to encompass the entire cycle.
		/// </summary>
		/// <param name="context">Context object containing information about the current validation pass</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateNoGeneralizationLoops(ValidationContext context)
		{
			// The loop exception unwinds the recursion from any depth. Because of that, the pass
			// stops at the first loop found and logs only that one error.
			try
			{
				// Set of all the nodes considered so far as possible start nodes of loops
				Dictionary<PersistentObject, string> doneNodes = new Dictionary<PersistentObject, string>();

				// Consider each node in the graph as a possible start node for a loop
				foreach (PersistentObject eachType in PersistentObjects)
				{
					// Cast eachType to the required type
					PersistentObject eachObj = eachType as PersistentObject;
					// Nodes finished while walking an earlier node's superclass chain are skipped,
					// so each node's chain is walked at most once per pass.
					if (null != eachObj && doneNodes.ContainsKey(eachObj) == false)
					{
						// Invoke method to check if there is a loop starting at eachObj
						ValidationHelperNoGeneralizationLoops(eachObj, new Stack<PersistentObject>(), doneNodes);
					}
				}
			}
			catch (ValidationLoopException e)
			{
				// Problem is the node that was reached twice on the current path, and the error is
				// attached to it.
				NamedElement theSource = e.Problem;
				string error = string.Format(System.Globalization.CultureInfo.CurrentCulture, dratenix.Dsl.Validation.Resource.ValidationNoLoop, "Generalization", theSource.Name);
				context.LogError(error, "ValidateModelClassGeneralizationLoop", theSource);
			}
		}

		/// <summary>
		/// Helper method: Navigates from the given model element through the specified relationship
		/// till it reaches a node which has been seen before. A loop exists in the graph if we reach 
		/// a node that is in the path of the current traversal. A node is
		/// defined as an element that plays the role of a source in the given relationship. This method
		/// implements a depth first search
		/// in the graph. It terminates when no new nodes can be reached from the current node or when we reach a
		/// node that has already been visited and finished by an earlier invocation of this method.
		/// </summary>
		/// <param name="toCheck">The node at which traversal should be started</param>
		/// <param name="currentPath">Traversal path so far, list of nodes visited in the depth first search</param>
		/// <param name="doneNodes">Finished nodes</param>
		private void ValidationHelperNoGeneralizationLoops(PersistentObject toCheck, Stack<PersistentObject> currentPath, Dictionary<PersistentObject, string> doneNodes)
		{
			// The path check comes before the done check. A node on the current path is never in
			// doneNodes yet, because nodes are marked only after they are popped. For example, A
			// -> B -> A gives path [A, B], and meeting A again throws with A.
			if (currentPath.Contains(toCheck))
			{
				// this means a loop has been found, toCheck will be control it self
				throw new ValidationLoopException(toCheck);
			}
			// Make sure that toCheck is not a node with which we started traversal in an earlier iteration, 
			// because then we would have already found the loop
			if (doneNodes.ContainsKey(toCheck) == false)
			{
				// The path holds only the chain from the start node to here. Stack.Contains scans
				// it linearly, so each check costs the current chain depth.
				currentPath.Push(toCheck);
				// Each node has at most one superclass, so the search follows a single chain
				// rather than branching.
				if (null != toCheck.Superclass)
				{
					ValidationHelperNoGeneralizationLoops(toCheck.Superclass, currentPath, doneNodes);
				}
				// The pop happens before marking the node, so sibling walks from other start nodes
				// do not see this node as part of their path.
				currentPath.Pop();
				// A node is marked done only after its whole superclass chain returned without a
				// loop. Only the key matters here; the stored value is never read.
				doneNodes[toCheck] = "";
			}
		}
		#endregion
		#endregion
	}
	#endregion
}
