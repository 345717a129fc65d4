using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace dratenix.Dsl
{
	#region PersistentObjectBaseHasMethods

	/// <summary>
	/// DomainRelationship PersistentObjectBaseHasMethods.
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("dratenix.Dsl.PersistentObjectBaseHasMethods.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.PersistentObjectBaseHasMethods.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("738f26f3-7a53-47f1-9756-e53c458e4fa5")]
	[DomainRelationship(IsEmbedding = true)]
	[DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	public class PersistentObjectBaseHasMethods : ElementLink
	{
		#region Constructors
	
		/// <summary>
		/// Default Ctor.
		/// Construct with specified source and target. Partition is determined by the source side.
		/// </summary>
		public PersistentObjectBaseHasMethods(PersistentObjectBase source, global::dratenix.Dsl.Method target)
			: base((source != null ? source.Partition : null), new RoleAssignment[]
				{
					new RoleAssignment(PersistentObjectBaseDomainRoleId, source), 
					new RoleAssignment(MethodDomainRoleId, target), 
				}, null)
		{
			// The partition comes from the source side. A null source passes a null partition to
			// the base constructor.
			return;
		}

		/// <summary>
		/// Store-based Ctor.
		/// </summary>
		public PersistentObjectBaseHasMethods(global::Microsoft.VisualStudio.Modeling.Store store, params RoleAssignment[] roleAssignments)
			: base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
			// Uses the store's default partition for this relationship class. A null store passes
			// a null partition to the base constructor.
			return;
		}

		/// <summary>
		/// Store-based Ctor.
		/// </summary>
		public PersistentObjectBaseHasMethods(global::Microsoft.VisualStudio.Modeling.Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
			return;
		}

		/// <summary>
		/// Partition-based Ctor.
		/// </summary>
		public PersistentObjectBaseHasMethods(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
			return;
		}

		/// <summary>
		/// Partition-based Ctor.
		/// </summary>
		public PersistentObjectBaseHasMethods(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
			return;
		}

		#endregion

		#region Properties
			
		/// <summary>
		/// DomainRole 'PersistentObjectBase'.
		/// 
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.PersistentObjectBaseHasMethods/PersistentObjectBase.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.PersistentObjectBaseHasMethods/PersistentObjectBase.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("92d536ab-644f-4e1a-b921-ffca0143b4cb")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="Methods", PropertyDisplayNameKey="dratenix.Dsl.PersistentObjectBaseHasMethods/PersistentObjectBase.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		public virtual global::dratenix.Dsl.PersistentObjectBase PersistentObjectBase
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return ((global::dratenix.Dsl.PersistentObjectBase)(DomainRoleInfo.GetRolePlayer(this, PersistentObjectBaseDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, PersistentObjectBaseDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the PersistentObjectBase that owns the specified Method.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::dratenix.Dsl.PersistentObjectBase GetPersistentObjectBase(global::dratenix.Dsl.Method element)
		{
			// Returns null when the Method has no owning link, or when the linked element is not a
			// PersistentObjectBase.
			return DomainRoleInfo.GetLinkedElement(element, MethodDomainRoleId) as global::dratenix.Dsl.PersistentObjectBase;
		}

		/// <summary>
		/// Sets the PersistentObjectBase that owns the specified Method.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static void SetPersistentObjectBase(global::dratenix.Dsl.Method element, global::dratenix.Dsl.PersistentObjectBase newPersistentObjectBase)
		{
			// The Method role allows a single owner, so this sets that one link rather than adding
			// another.
			DomainRoleInfo.SetLinkedElement(element, MethodDomainRoleId, newPersistentObjectBase);
		}

		/// <summary>
		/// DomainRole 'Method'.
		/// 
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.PersistentObjectBaseHasMethods/Method.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.PersistentObjectBaseHasMethods/Method.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("b6579105-d114-42db-9bdf-2037b1e2d127")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="PersistentObjectBase", PropertyDisplayNameKey="dratenix.Dsl.PersistentObjectBaseHasMethods/Method.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.One, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy, PropagatesDelete=true)]
		public virtual global::dratenix.Dsl.Method Method
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Multiplicity One with PropagatesDelete means every Method has exactly one owning
				// PersistentObjectBase and is deleted along with it. Because the relationship is
				// embedding, the owner is the Method's parent.
				return ((global::dratenix.Dsl.Method)(DomainRoleInfo.GetRolePlayer(this, MethodDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, MethodDomainRoleId, value);
			}
		}

		/// <summary>
		/// Domain Class Id for PersistentObjectBaseHasMethods.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x738f26f3, 0x7a53, 0x47f1, 0x97, 0x56, 0xe5, 0x3c, 0x45, 0x8e, 0x4f, 0xa5);
		/// <summary>
		/// Domain Role Id for PersistentObjectBase.
		/// </summary>
		public static readonly Guid PersistentObjectBaseDomainRoleId = new Guid(0x92d536ab, 0x644f, 0x4e1a, 0xb9, 0x21, 0xff, 0xca, 0x01, 0x43, 0xb4, 0xcb);
		/// <summary>
		/// Domain Role Id for Method.
		/// </summary>
		public static readonly Guid MethodDomainRoleId = new Guid(0xb6579105, 0xd114, 0x42db, 0x9b, 0xdf, 0x20, 0x37, 0xb1, 0xe2, 0xd1, 0x27);

		#endregion

		#region Links to peer domain elements
	
		/// <summary>
		/// Return the collection of PersistentObjectBaseHasMethods elements for the Methods role in the input instance element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::dratenix.Dsl.Method> GetMethods(global::dratenix.Dsl.PersistentObjectBase element)
		{
			return ModelElement.GetRoleCollection<LinkedElementCollection<global::dratenix.Dsl.Method>,global::dratenix.Dsl.Method>(element, PersistentObjectBaseDomainRoleId);
		}

		/// <summary>
		/// Return the collection of PersistentObjectBaseHasMethods elements targeting the specified PersistentObjectBase instance element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<PersistentObjectBaseHasMethods> GetLinksToMethods(global::dratenix.Dsl.PersistentObjectBase persistentObjectBaseInstance)
		{
			return DomainRoleInfo.GetElementLinks<PersistentObjectBaseHasMethods>(persistentObjectBaseInstance, PersistentObjectBaseDomainRoleId);
		}
		/// <summary>
		/// Return the instance of PersistentObjectBaseHasMethods elements targeting the specified Method instance element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static PersistentObjectBaseHasMethods GetLinkToPersistentObjectBase(global::dratenix.Dsl.Method methodInstance)
		{
			IList<PersistentObjectBaseHasMethods> links = DomainRoleInfo.GetElementLinks<PersistentObjectBaseHasMethods>(methodInstance, MethodDomainRoleId);
			// The Method role has multiplicity One, so at most one link exists. Null means the
			// Method has no owner.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Return the collection of PersistentObjectBaseHasMethods elements linking the specified instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<PersistentObjectBaseHasMethods> GetLinks(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.Method target)
		{
			// This relationship does not allow duplicates, so the result normally holds zero or
			// one link.
			List<PersistentObjectBaseHasMethods> links = new List<PersistentObjectBaseHasMethods>();
			IList<PersistentObjectBaseHasMethods> candidateLinks = DomainRoleInfo.GetElementLinks<PersistentObjectBaseHasMethods>(source, PersistentObjectBaseDomainRoleId);
			foreach (PersistentObjectBaseHasMethods candidateLink in candidateLinks)
			{
				// Target must not be null, because Equals is called on it.
				if (target.Equals(candidateLink.Method))
				{
					links.Add(candidateLink);
				}
			}
			return links.AsReadOnly();
		}
		/// <summary>
		/// Return the instance of PersistentObjectBaseHasMethods elements linking the specified instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static PersistentObjectBaseHasMethods GetLink(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.Method target)
		{
			IList<PersistentObjectBaseHasMethods> candidateLinks = DomainRoleInfo.GetElementLinks<PersistentObjectBaseHasMethods>(source, PersistentObjectBaseDomainRoleId);
			foreach (PersistentObjectBaseHasMethods candidateLink in candidateLinks)
			{
				if (target.Equals(candidateLink.Method))
				{
					return candidateLink;
				}
			}
// Returns the first matching link, or null when the pair is not linked.
return null;
		}
		#endregion
	}
	#endregion

	#region Containment

	/// <summary>
	/// DomainRelationship Containment.
	/// </summary>
	[CLSCompliant(true)]
	[DisplayNameResource("dratenix.Dsl.Containment.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.Containment.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("038c95c4-c80a-486a-af11-eec816928fe5")]
	[DomainRelationship(AllowsDuplicates=true)]
	[DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	public class Containment : PersistentRelation
	{
		#region Constructors
		
		/// <summary>
		/// Default Ctor.
		/// Construct with specified source and target. Partition is determined by the source side.
		/// </summary>
		public Containment(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.PersistentObject target)
			: base((source != null ? source.Partition : null), new RoleAssignment[]
				{
					new RoleAssignment(SourceDomainRoleId, source), 
					new RoleAssignment(TargetDomainRoleId, target), 
				}, null)
		{
			// Containment sets AllowsDuplicates, so the same source and target may be linked more
			// than once.
			return;
		}

		/// <summary>
		/// Store-based Ctor.
		/// </summary>
		public Containment(global::Microsoft.VisualStudio.Modeling.Store store, params RoleAssignment[] roleAssignments)
			: base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, null)
		{
			return;
		}

		/// <summary>
		/// Store-based Ctor.
		/// </summary>
		public Containment(global::Microsoft.VisualStudio.Modeling.Store store, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), roleAssignments, propertyAssignments)
		{
			return;
		}

		/// <summary>
		/// Partition-based Ctor.
		/// </summary>
		public Containment(Partition partition, params RoleAssignment[] roleAssignments)
			: base(partition, roleAssignments, null)
		{
			return;
		}

		/// <summary>
		/// Partition-based Ctor.
		/// </summary>
		public Containment(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
			return;
		}
	
		#endregion
		
		#region Properties

		/// <summary>
		/// DomainRole 'Source'.
		/// 
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.Containment/Source.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.Containment/Source.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("77c4166c-2fd3-426c-a5d4-5c4c1e754d34")]
		[DomainRole(DomainRoleOrder.Source, PropertyName="ContainedTargets", PropertyDisplayNameKey="dratenix.Dsl.Containment/Source.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		public override global::dratenix.Dsl.PersistentObjectBase Source
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Source and Target override the roles of PersistentRelation. The Target role's
				// player is restricted to PersistentObject, even though the property type is
				// PersistentObjectBase.
				return ((global::dratenix.Dsl.PersistentObjectBase)(DomainRoleInfo.GetRolePlayer(this, SourceDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, SourceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Return the collection of Containment.Target elements for the Source role in the input instance element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::dratenix.Dsl.PersistentObject> GetContainedTargets(global::dratenix.Dsl.PersistentObjectBase element)
		{
			return ModelElement.GetRoleCollection<LinkedElementCollection<global::dratenix.Dsl.PersistentObject>,global::dratenix.Dsl.PersistentObject>(element, SourceDomainRoleId);
		}

		/// <summary>
		/// DomainRole 'Target'.
		/// 
		/// </summary>
		[DisplayNameResource("dratenix.Dsl.Containment/Target.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DescriptionResource("dratenix.Dsl.Containment/Target.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("7f467e0d-79f9-43cd-be31-a7d99e54490f")]
		[DomainRole(DomainRoleOrder.Target, PropertyName="ContainedSources", RolePlayer=typeof(global::dratenix.Dsl.PersistentObject), PropertyDisplayNameKey="dratenix.Dsl.Containment/Target.PropertyDisplayName", Multiplicity=global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy=PropagatesCopyOption.DoNotPropagateCopy)]
		public override global::dratenix.Dsl.PersistentObjectBase Target
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast is only to PersistentObjectBase, so code that needs a PersistentObject
				// must narrow again.
				return ((global::dratenix.Dsl.PersistentObjectBase)(DomainRoleInfo.GetRolePlayer(this, TargetDomainRoleId)));
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				DomainRoleInfo.SetRolePlayer(this, TargetDomainRoleId, value);
			}
		}

		/// <summary>
		/// Return the collection of Containment.Source elements for the Target role in the input instance element.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static LinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase> GetContainedSources(global::dratenix.Dsl.PersistentObject element)
		{
			return ModelElement.GetRoleCollection<LinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase>,global::dratenix.Dsl.PersistentObjectBase>(element, TargetDomainRoleId);
		}

		/// <summary>
		/// Domain Class Id for Containment.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x038c95c4, 0xc80a, 0x486a, 0xaf, 0x11, 0xee, 0xc8, 0x16, 0x92, 0x8f, 0xe5);
		/// <summary>
		/// Domain Role Id for Source.
		/// </summary>
		public static readonly Guid SourceDomainRoleId = new Guid(0x77c4166c, 0x2fd3, 0x426c, 0xa5, 0xd4, 0x5c, 0x4c, 0x1e, 0x75, 0x4d, 0x34);
		/// <summary>
		/// Domain Role Id for Target.
		/// </summary>
		public static readonly Guid TargetDomainRoleId = new Guid(0x7f467e0d, 0x79f9, 0x43cd, 0xbe, 0x31, 0xa7, 0xd9, 0x9e, 0x54, 0x49, 0x0f);

		#endregion
		
		#region Links to peer domain elements
		
		/// <summary>
		/// Return the collection of Containment links linking the specified 'Source' instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<Containment> GetLinksToContainedTargets(global::dratenix.Dsl.PersistentObjectBase sourceInstance)
		{
			return DomainRoleInfo.GetElementLinks<Containment>(sourceInstance, SourceDomainRoleId);
		}

		/// <summary>
		/// Return the collection of Containment links linking the specified 'Target' instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<Containment> GetLinksToContainedSources(global::dratenix.Dsl.PersistentObject targetInstance)
		{
			return DomainRoleInfo.GetElementLinks<Containment>(targetInstance, TargetDomainRoleId);
		}

		/// <summary>
		/// Return the collection of Containment links linking the specified instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static ReadOnlyCollection<Containment> GetLinks(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.PersistentObject target)
		{
			List<Containment> links = new List<Containment>();
			IList<Containment> candidateLinks = DomainRoleInfo.GetElementLinks<Containment>(source, SourceDomainRoleId);
			foreach (Containment candidateLink in candidateLinks)
			{
				// Several links can match because duplicates are allowed, and each one is
				// returned.
				if (target.Equals(candidateLink.Target))
				{
					links.Add(candidateLink);
				}
			}
			return links.AsReadOnly();
		}
		#endregion
	}
	#endregion

	#region Connect Actions
	
	#region ConnectGeneralization

	/// <summary>
	/// Connect rule ConnectGeneralization.
	/// Provides CanAcceptSource, CanAcceptTarget, CanAcceptSourceAndTarget and Connect.
	/// </summary>
	public static class ConnectGeneralization
	{
		/// <summary>
		/// Query to determine whether the candidate element would be acceptable
		/// as the source of a ConnectGeneralization relationship.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			// Only PersistentObject can take part in a Generalization, on either end. Other
			// PersistentObjectBase kinds are rejected.
			if (candidate == null)
			{
				return false;
			}
			// Narrow to an appropriate test element
			PersistentObject source = candidate as PersistentObject;
            if (source != null)
            {
                return true;
            }
			return false;
		}

		/// <summary>
		/// Query to determine whether the candidate element would be acceptable
		/// as the target of a ConnectGeneralization relationship.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			// Narrow to an appropriate test element
			PersistentObject target = candidate as PersistentObject;
            if (target != null)
            {
                return true;
            }
			return false;
		}

		/// <summary>
		/// Query to determine whether the source and target are compatible.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
				// Null means no question, return false to be safe
			if (candidateSource == null)
			{
				// A target without a source throws, while both null simply answers false.
				if(candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}
				// Bail on failure for the source element
			if (!CanAcceptSource(candidateSource))
			{
				return false;
			}
				// If no target is specified then the source alone is acceptable
			if (candidateTarget == null)
			{
				// A null target means the question is about the source alone, as when a connection
				// is just starting from it.
				return true;
			}
				// Bail on failure for the target element
			if (!CanAcceptTarget(candidateTarget))
			{
				return false;
			}

			// Specific source and target verification
			PersistentObject source = candidateSource as PersistentObject;
			PersistentObject target = candidateTarget as PersistentObject;
			if (source != null && target != null)
			{
			
				// A target that already has a link from GetLinkToSuperclass is rejected, which
				// limits each target to one such link.
				if (target == null || Generalization.GetLinkToSuperclass(target) != null)
				{// Max one set per target
                    return false;
				}
			
				// The same source and target pair is never linked twice.
				if (target == null || source == null || Generalization.GetLinks(source, target).Count > 0)
				{// Do not duplicate the relationship
			        return false;
			    }
			
				return true;
			}
			return false;
		}

		/// <summary>
		/// Create a new instance of Generalization relationship.
		/// </summary>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			// Connect rechecks the rules and throws InvalidOperationException when they fail, so
			// callers should test CanAcceptSourceAndTarget first.
			if (CanAcceptSourceAndTarget(source, target))
			{
				// Narrow to correct source and target types
				PersistentObject persistentObject = source as PersistentObject;
				PersistentObject persistentObject1 = target as PersistentObject;
				if (persistentObject != null && persistentObject1 != null)
				{
					// Generate DomainRelationship
					ElementLink newLink = new Generalization(persistentObject, persistentObject1);

                    // Only links that have a name property get a generated unique name. Other
                    // links are returned unnamed.
                    if (DomainClassInfo.HasNameProperty(newLink))
                    {// Assign a unique name to the newly created link
                        DomainClassInfo.SetUniqueName(newLink);
                    }
					return newLink;
				}
			}
			throw new InvalidOperationException();
		}
	}
	#endregion
	#region ConnectCommentsReferenceTypes

	/// <summary>
	/// Connect rule ConnectCommentsReferenceTypes.
	/// Provides CanAcceptSource, CanAcceptTarget, CanAcceptSourceAndTarget and Connect.
	/// </summary>
	public static class ConnectCommentsReferenceTypes
	{
		/// <summary>
		/// Query to determine whether the candidate element would be acceptable
		/// as the source of a ConnectCommentsReferenceTypes relationship.
		/// </summary>
		public static bool CanAcceptSource(ModelElement candidate)
		{
			// Only Comment elements are accepted as sources.
			if (candidate == null)
			{
				return false;
			}
			// Narrow to an appropriate test element
			Comment source = candidate as Comment;
            if (source != null)
            {
                return true;
            }
			return false;
		}

		/// <summary>
		/// Query to determine whether the candidate element would be acceptable
		/// as the target of a ConnectCommentsReferenceTypes relationship.
		/// </summary>
		public static bool CanAcceptTarget(ModelElement candidate)
		{
			if (candidate == null)
			{
				return false;
			}
			// Narrow to an appropriate test element
			ModelElement target = candidate as PersistentObjectBase;
            // Any PersistentObjectBase is a valid target, not only PersistentObject.
            if (target != null)
            {
                return true;
            }
			return false;
		}

		/// <summary>
		/// Query to determine whether the source and target are compatible.
		/// </summary>
		public static bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
		{
				// Null means no question, return false to be safe
			if (candidateSource == null)
			{
				if(candidateTarget != null)
				{
					throw new ArgumentNullException("candidateSource");
				}
				return false;
			}
				// Bail on failure for the source element
			if (!CanAcceptSource(candidateSource))
			{
				return false;
			}
				// If no target is specified then the source alone is acceptable
			if (candidateTarget == null)
			{
				return true;
			}
				// Bail on failure for the target element
			if (!CanAcceptTarget(candidateTarget))
			{
				return false;
			}

			// Specific source and target verification
			Comment source = candidateSource as Comment;
			PersistentObjectBase target = candidateTarget as PersistentObjectBase;
			if (source != null && target != null)
			{
			
				// Only an exact duplicate pair is refused. One comment may reference many objects,
				// and one object may be referenced by many comments.
				if (target == null || source == null || CommentsReferencePersistentObjectBases.GetLinks(source, target).Count > 0)
				{// Do not duplicate the relationship
			        return false;
			    }
			
				return true;
			}
			return false;
		}

		/// <summary>
		/// Create a new instance of CommentsReferencePersistentObjectBases relationship.
		/// </summary>
		public static ElementLink Connect(ModelElement source, ModelElement target)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}
			if (CanAcceptSourceAndTarget(source, target))
			{
				// Narrow to correct source and target types
				Comment comment = source as Comment;
				PersistentObjectBase persistentObjectBase = target as PersistentObjectBase;
				if (persistentObjectBase != null && comment != null)
				{
					// Generate DomainRelationship
					ElementLink newLink = new CommentsReferencePersistentObjectBases(comment, persistentObjectBase);

                    if (DomainClassInfo.HasNameProperty(newLink))
                    {// Assign a unique name to the newly created link
                        DomainClassInfo.SetUniqueName(newLink);
                    }
					return newLink;
				}
			}
			// As in ConnectGeneralization.Connect, a pair that fails the checks throws rather than
			// returning null.
			throw new InvalidOperationException();
		}
	}
	#endregion
	#endregion
}
