using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace dratenix.Dsl
{
	/// <summary>
	/// The 'PersistentObject' metaclass.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObject.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObject.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("1633fc83-9b59-4f8c-8a4b-86ad4e8ec0ea")]
    [CLSCompliant(true)]
    [DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
    public class PersistentObject : PersistentObjectBase
    {
        #region Constructor

        /// <summary>
        /// PersistentObject domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0x1633fc83, 0x9b59, 0x4f8c, 0x8a, 0x4b, 0x86, 0xad, 0x4e, 0x8e, 0xc0, 0xea);


        /// <summary>
        /// PersistentObject constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public PersistentObject(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// PersistentObject constructor.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public PersistentObject(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
		#region Properties
		
		/// <summary>
        /// AssociatedTargets collection of PersistentObject instances where Source.AssociatedTargets role is played.
        /// Gets AssociatedTargets collection of PersistentObject instances where Source.AssociatedTargets role is played.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject> AssociatedTargets
		{
			// This element plays the Source role of Association, so the collection holds the
			// elements at the Target end.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>, dratenix.Dsl.PersistentObject>(global::dratenix.Dsl.Association.SourceDomainRoleId)));
			}

		}
		/// <summary>
        /// AssociatedSources collection of PersistentObject instances where Target.AssociatedSources role is played.
        /// Gets AssociatedSources collection of PersistentObject instances where Target.AssociatedSources role is played.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject> AssociatedSources
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This element plays the Target role of Association, so the collection holds the
				// sources.
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>, dratenix.Dsl.PersistentObject>(global::dratenix.Dsl.Association.TargetDomainRoleId)));
			}

		}
		/// <summary>
        /// Subclasses collection of PersistentObject instances where Superclass.Subclasses role is played.
        /// Gets Subclasses collection of PersistentObject instances where Superclass.Subclasses role is played.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject> Subclasses
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Queried through the Superclass role: this element is the superclass and the
				// collection holds its subclasses.
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>, dratenix.Dsl.PersistentObject>(global::dratenix.Dsl.Generalization.SuperclassDomainRoleId)));
			}

		}
		/// <summary>
        /// Superclass of this PersistentObject, where Subclass.Superclass role is played.
        /// Gets or sets the Superclass.
        /// </summary>
		public virtual dratenix.Dsl.PersistentObject Superclass
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns null when no Generalization link exists, because of the "as" cast.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::dratenix.Dsl.Generalization.SubclassDomainRoleId) as dratenix.Dsl.PersistentObject;
			}

			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::dratenix.Dsl.Generalization.SubclassDomainRoleId, ((global::Microsoft.VisualStudio.Modeling.ModelElement)(value)));
			}
		}
		/// <summary>
        /// PersistentObjectModel property. 
        /// Gets or sets the PersistentObjectModel containing this element. 
        /// </summary>
		public virtual dratenix.Dsl.PersistentObjectModel PersistentObjectModel
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns null when this object is not embedded in a PersistentObjectModel.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectDomainRoleId) as dratenix.Dsl.PersistentObjectModel;
			}

			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentObjects.PersistentObjectDomainRoleId, ((global::Microsoft.VisualStudio.Modeling.ModelElement)(value)));
			}
		}
		/// <summary>
        /// ContainedSources collection of Containment instances where Target.ContainedSources role is played.
        /// Gets ContainedSources collection of Containment instances where Target.ContainedSources role is played.
        /// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObjectBase> ContainedSources
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Queried through the Containment Target role; the collection is typed to the base
				// class because sources may be any PersistentObjectBase.
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObjectBase>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObjectBase>, dratenix.Dsl.PersistentObjectBase>(global::dratenix.Dsl.Containment.TargetDomainRoleId)));
			}

		}
		#endregion
	}
}
namespace dratenix.Dsl
{
	/// <summary>
	/// The 'Comment' metaclass.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.Comment.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Comment.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("74820d4a-bab7-4f81-ad22-c7227861e7eb")]
    [CLSCompliant(true)]
    [DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
    public class Comment : global::Microsoft.VisualStudio.Modeling.ModelElement
    {
        #region Constructor

        /// <summary>
        /// Comment domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0x74820d4a, 0xbab7, 0x4f81, 0xad, 0x22, 0xc7, 0x22, 0x78, 0x61, 0xe7, 0xeb);


        /// <summary>
        /// Comment constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public Comment(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// Comment constructor.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public Comment(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
		#region Properties
		
		/// <summary>
		/// Text domain property Id.
		/// </summary>
		public static readonly System.Guid TextDomainPropertyId = new System.Guid(0x60801921, 0x2cbb, 0x4137, 0xbf, 0xc0, 0x6b, 0xfc, 0xb2, 0x44, 0x2c, 0x58);

		/// <summary>
		/// Storage for Text.
		/// </summary>
		private string textPropertyStorage = string.Empty;

		/// <summary>
		/// Text domain property 'Text'.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.Comment/Text.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Comment/Text.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[DomainObjectId("60801921-2cbb-4137-bfc0-6bfcb2442c58")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DefaultValue("")]
		public string Text
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Access goes through the handler so that changes raise the store's
				// property-change notifications.
				return Comment.TextPropertyHandler.Instance.GetValue(this);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				Comment.TextPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Text property handler.
		/// </summary>
		internal sealed class TextPropertyHandler : DomainPropertyValueHandler<Comment, string>
		{
			private TextPropertyHandler()
			{
			}

			public sealed override System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get
				{
					return Comment.TextDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets Text value.
			/// </summary>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(Comment element)
			{
				// Reads the field directly; this is the single place the stored value is read.
				if (null == element) throw new System.ArgumentNullException("element");
				return element.textPropertyStorage;
			}

			/// <summary>
			/// Sets new value for Text.
			/// </summary>
			public sealed override void SetValue(Comment element, string newValue)
			{
				if (null == element) throw new System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				// Setting an equal value does nothing, so no change events fire and no rule runs.
				if (newValue != oldValue)
				{
					// ValueChanging must come before the field write and ValueChanged after it, so
					// observers see the old and new values in order.
					this.ValueChanging(element, oldValue, newValue);
					element.textPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// Single shared instance; the private constructor prevents creating others.
			/// </summary>
			public static readonly Comment.TextPropertyHandler Instance = new Comment.TextPropertyHandler();
		}
		#endregion
		#region Navigation properties
		
		/// <summary>
		/// PersistentObjectModel property. 
		/// Gets or sets the PersistentObjectModel containing this comment. 
		/// </summary>
		public virtual global::dratenix.Dsl.PersistentObjectModel PersistentObjectModel
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns null when the comment is not embedded in a PersistentObjectModel.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::dratenix.Dsl.PersistentObjectModelHasComments.CommentDomainRoleId) as global::dratenix.Dsl.PersistentObjectModel;
			}

			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::dratenix.Dsl.PersistentObjectModelHasComments.CommentDomainRoleId, ((global::Microsoft.VisualStudio.Modeling.ModelElement)(value)));
			}
		}
		/// <summary>
		/// Subjects collection of CommentsReferencePersistentObjectBases instances where MyComment.Subjects role is played.
		/// </summary>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObjectBase> Subjects
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This comment plays the MyComment role, so the collection holds its subjects.
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObjectBase>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObjectBase>, dratenix.Dsl.PersistentObjectBase>(global::dratenix.Dsl.CommentsReferencePersistentObjectBases.MyCommentDomainRoleId)));
			}

		}
		#endregion
	}
}
namespace dratenix.Dsl
{
	/// <summary>
	/// The 'Method' metaclass.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.Method.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.Method.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("b537f7b0-5f4d-48b4-9cb6-2970aecfb802")]
    [CLSCompliant(true)]
    [DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
    public class Method : NamedElement
    {
        #region Constructor

        /// <summary>
        /// Method domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0xb537f7b0, 0x5f4d, 0x48b4, 0x9c, 0xb6, 0x29, 0x70, 0xae, 0xcf, 0xb8, 0x02);


        /// <summary>
        /// Method constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public Method(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// Method constructor.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public Method(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
		#region Properties
		
		#endregion
		#region Navigation properties
		
		/// <summary>
		/// PersistentObjectBase property. 
		/// Gets or sets the PersistentObjectBase owning this method. 
		/// </summary>
		public virtual global::dratenix.Dsl.PersistentObjectBase PersistentObjectBase
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Returns null when no PersistentObjectBaseHasMethods link embeds this method.
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::dratenix.Dsl.PersistentObjectBaseHasMethods.MethodDomainRoleId) as global::dratenix.Dsl.PersistentObjectBase;
			}

			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::dratenix.Dsl.PersistentObjectBaseHasMethods.MethodDomainRoleId, ((global::Microsoft.VisualStudio.Modeling.ModelElement)(value)));
			}
		}
		#endregion
	}
}
namespace dratenix.Dsl
{
	/// <summary>
	/// The 'PersistentObjectBase' metaclass.
	/// </summary>
    [CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectBase.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectBase.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainObjectId("c10b90be-d762-4db4-9f71-88364fd57743")]
	[ValidationState(ValidationState.Enabled)]
    [DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
    public abstract class PersistentObjectBase : NamedElement
    {
        #region Constructor
        
        /// <summary>
        /// PersistentObjectBase domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0xc10b90be, 0xd762, 0x4db4, 0x9f, 0x71, 0x88, 0x36, 0x4f, 0xd5, 0x77, 0x43);

        /// <summary>
        /// Protected because the class is abstract; only derived classes construct it, passing the
        /// partition on unchanged.
        /// </summary>
        protected PersistentObjectBase(Partition partition, PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
		#region Properties
		
		#endregion
		#region Navigation properties
		
		/// <summary>
		/// MyComments collection of CommentsReferencePersistentObjectBases instances where Subject.MyComments role is played.
		/// </summary>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Comment> MyComments
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// This element plays the Subject role, so the collection holds the comments that
				// reference it.
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Comment>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Comment>, dratenix.Dsl.Comment>(global::dratenix.Dsl.CommentsReferencePersistentObjectBases.SubjectDomainRoleId)));
			}

		}
		/// <summary>
        /// Properties collection of PersistentObjectBaseHasProperties instances where PersistentObjectBase.Properties role is played.
        /// </summary>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Property> Properties
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Property>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Property>, dratenix.Dsl.Property>(global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId)));
			}

		}
		/// <summary>
        /// Methods collection of PersistentObjectBaseHasMethods instances where PersistentObjectBase.Methods role is played.
        /// </summary>
        public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Method> Methods
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Method>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.Method>, dratenix.Dsl.Method>(global::dratenix.Dsl.PersistentObjectBaseHasMethods.PersistentObjectBaseDomainRoleId)));
			}

		}
		/// <summary>
		/// Targets collection (ReadOnly) of PersistentRelation instances where Source.Targets role is played.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<dratenix.Dsl.PersistentObjectBase> Targets
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				// Read-only: PersistentRelation links cannot be added or removed through this
				// collection.
				return ((global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<dratenix.Dsl.PersistentObjectBase>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<dratenix.Dsl.PersistentObjectBase>, dratenix.Dsl.PersistentObjectBase>(global::dratenix.Dsl.PersistentRelation.SourceDomainRoleId)));
			}

		}
		/// <summary>
		/// Sources collection (ReadOnly) of PersistentRelation instances where Target.Sources role is played.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<dratenix.Dsl.PersistentObjectBase> Sources
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<dratenix.Dsl.PersistentObjectBase>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<dratenix.Dsl.PersistentObjectBase>, dratenix.Dsl.PersistentObjectBase>(global::dratenix.Dsl.PersistentRelation.TargetDomainRoleId)));
			}

		}
		/// <summary>
		/// ContainedTargets collection of Containment instances where Source.ContainedTargets role is played.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject> ContainedTargets
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return ((global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>)(base.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<dratenix.Dsl.PersistentObject>, dratenix.Dsl.PersistentObject>(global::dratenix.Dsl.Containment.SourceDomainRoleId)));
			}

		}
		#endregion
		#region Merge

		/// <summary>
		/// Returns true if the specified source element can be merged with an instance of this class.
		/// </summary>
		/// <param name="rootElement">The prototype root element for the group of elements being merged.</param>
		/// <param name="elementGroupPrototype">The group of elements being merged.</param>
		/// <returns>true if the source element can be merged with an instance of this element class.</returns>
		protected override bool CanMerge(global::Microsoft.VisualStudio.Modeling.ProtoElementBase rootElement, global::Microsoft.VisualStudio.Modeling.ElementGroupPrototype elementGroupPrototype)
		{
			// The group prototype is required even when rootElement is null.
			if (null == elementGroupPrototype) throw new System.ArgumentNullException("elementGroupPrototype");
			// Property and Method prototypes, and classes derived from them, are accepted. Any
			// other root, or a null root, is left to the base class.
			if (rootElement != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootElementClass = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				if (rootElementClass.IsDerivedFrom(global::dratenix.Dsl.Property.DomainClassId))
				{
					return true;
				}
				if (rootElementClass.IsDerivedFrom(global::dratenix.Dsl.Method.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Merges all LinkedElements from a source ModelElement an element of this class.
		/// </summary>
		/// <param name="sourceElement">ModelElement with source LinkedElements to be merged.</param>
		/// <param name="elementGroup">Element group that has information about the elements being merged.</param>
		protected override void MergeRelate(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementGroup elementGroup)
		{
			if (null == sourceElement) throw new System.ArgumentNullException("sourceElement");
			global::dratenix.Dsl.Property sourceAsProperty = sourceElement as global::dratenix.Dsl.Property;
			if (null != sourceAsProperty)
			{
				// Dropped properties are attached through the embedding relationship; no further
				// merge handling follows.
				this.Properties.Add(sourceAsProperty);
				return;
			}
			global::dratenix.Dsl.Method sourceAsMethod = sourceElement as global::dratenix.Dsl.Method;
			if (null != sourceAsMethod)
			{
				this.Methods.Add(sourceAsMethod);
				return;
			}
			// Extension elements are ignored when the top-level transaction's context carries this
			// key. This requires an active transaction.
			if (sourceElement is Microsoft.VisualStudio.Modeling.ExtensionElement)
			{
				if (sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}"))
				{
					return;
				}
			}
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Disconnect target LinkedElement from source ModelElement before merging two ModelElements.
		/// </summary>
		/// <param name="sourceElement">ModelElement with LinkedElement that should be disconnected.</param>
		protected override void MergeDisconnect(global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement)
		{
			if (null == sourceElement) throw new System.ArgumentNullException("sourceElement");
			global::dratenix.Dsl.Property sourceAsProperty = sourceElement as global::dratenix.Dsl.Property;
			if (null != sourceAsProperty)
			{
				// Every link between this element and the property is deleted, not only the first.
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink linkToDelete in global::dratenix.Dsl.PersistentObjectBaseHasProperties.GetLinks(this, sourceAsProperty))
				{
					linkToDelete.Delete(global::dratenix.Dsl.PersistentObjectBaseHasProperties.PersistentObjectBaseDomainRoleId, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId);
				}
				return;
			}
			global::dratenix.Dsl.Method sourceAsMethod = sourceElement as global::dratenix.Dsl.Method;
			if (null != sourceAsMethod)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.ElementLink linkToDelete in global::dratenix.Dsl.PersistentObjectBaseHasMethods.GetLinks(this, sourceAsMethod))
				{
					linkToDelete.Delete(global::dratenix.Dsl.PersistentObjectBaseHasMethods.PersistentObjectBaseDomainRoleId, global::dratenix.Dsl.PersistentObjectBaseHasMethods.MethodDomainRoleId);
				}
				return;
			}
			base.MergeDisconnect(sourceElement);
		}

		#endregion

		#region Validation
		
		
		/// <summary>
		/// ValidateTypeNameNonEmpty, triggered on open, save and from the menu.
		/// </summary>
		[ValidationMethod(ValidationCategories.Save | ValidationCategories.Open | ValidationCategories.Menu)]
		private void ValidateTypeNameNonEmpty(ValidationContext context)
		{
			//<summary>
			//raise error if the type name is empty, i.e. not given by the modeler
			//</summary>
			if ( string.IsNullOrEmpty(Name.Trim()) )
			{
				string message = dratenix.Dsl.Validation.Resource.EmptyTypeNameError;
				context.LogError(message, "ClassDiagramError 10", this);
			}
		}

        /// <summary>
        /// ValidateAttributeUniqueName
        /// Attribute name should be unique for one class.
        /// </summary>
        [ValidationMethod(ValidationCategories.Menu | ValidationCategories.Open)]
        [ValidationMethod(ValidationCategories.Save)]
        private void ValidateAttributeUniqueName(ValidationContext context)
        {
            Dictionary<string, Property> RecordedClassAttributeName = new Dictionary<string, Property>();
            Property NullUseForCheckingPurpose;
            string message;
            // The first property with a given name is recorded and each later one logs its own
            // error. For example, three properties named "Id" produce two errors.
            foreach (Property AttributeInCurrentClass in this.Properties)
            {
                NullUseForCheckingPurpose = null;
                //</summary>
                //if RecordedClassAttributeName not contains AttributeInCurrentClass.Name, the if return false, and the AttributeInCurrentClass.Name will be added into the dictionary
                //if RecordedClassAttributeName contains AttributeInCurrentClass.Name, the if return true, and the NullUseForCheckingPurpose will catch the duplicated value.
                //</summary>
                if(RecordedClassAttributeName.TryGetValue(AttributeInCurrentClass.Name, out NullUseForCheckingPurpose))
                {
                    message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.DuplicateAttributeError, this.Name, AttributeInCurrentClass.Name);
                    context.LogError(message, "ClassDiagramError 02", this, AttributeInCurrentClass);
                }
                else
                {
                    RecordedClassAttributeName[AttributeInCurrentClass.Name] = AttributeInCurrentClass;
                }
            }
        }
		//</summary>             
        //ValidateAttributeAndOperationHasUniqueName()
        //Examine if there is an Functions in the same class having a name that has been used in data attribute
        //</summary>     
        [ValidationMethod(ValidationCategories.Menu | ValidationCategories.Save | ValidationCategories.Open)]
        private void ValidateAttributeAndOperationHasUniqueName(ValidationContext context)
        {
            string message;
            // Every method is compared with every property, so the work grows with methods times
            // properties.
            foreach (Method Function in this.Methods)
                foreach (Property DataAttribute in this.Properties)
                {
                    // Invariant culture comparison is case-sensitive. A method whose name matches
                    // two properties logs two errors.
                    if (StringComparer.InvariantCulture.Compare(Function.Name, DataAttribute.Name) == 0)
                    {
                        message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, dratenix.Dsl.Validation.Resource.OperationAndAttributeHaveSameNameError, Name, Function.Name);
                        context.LogError(message, "ClassDiagramError 03", this, Function);
                    }
                }
        }

		#endregion

	}
}
namespace dratenix.Dsl
{
    /// <summary>
    /// The 'PersistentRootObject' metaclass.
    /// </summary>
    [Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentRootObject.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
    [Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentRootObject.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
    [DomainObjectId("4c61b4df-a1f0-401d-a33b-22829f55576f")]
    [CLSCompliant(true)]
    [DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
    public class PersistentRootObject : PersistentObjectBase
    {
        #region Constructor

        /// <summary>
        /// PersistentRootObject domain class Id.
        /// </summary>
        public static readonly System.Guid DomainClassId = new System.Guid(0x4c61b4df, 0xa1f0, 0x401d, 0xa3, 0x3b, 0x22, 0x82, 0x9f, 0x55, 0x57, 0x6f);


        /// <summary>
        /// PersistentRootObject constructor.
        /// </summary>
        /// <param name="store">Store where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public PersistentRootObject(Store store, params PropertyAssignment[] propertyAssignments)
            : this((store != null) ? store.DefaultPartitionForClass(DomainClassId) : null, propertyAssignments)
        {
        }

        /// <summary>
        /// PersistentRootObject constructor.
        /// </summary>
        /// <param name="partition">Partition where instance is to be created.</param>
        /// <param name="propertyAssignments">List of domain property id/value pairs to set once instance is created.</param>
        public PersistentRootObject(Partition partition, params PropertyAssignment[] propertyAssignments)
            : base(partition, propertyAssignments)
        {
        }
        #endregion
        #region Properties
        #endregion
        #region Navigation properties

        /// <summary>
        /// PersistentObjectModel property. 
        /// Gets or sets the PersistentObjectModel containing this root object. 
        /// </summary>
        public virtual global::dratenix.Dsl.PersistentObjectModel PersistentObjectModel
        {
            [global::System.Diagnostics.DebuggerStepThrough()]
            get
            {
                // Returns null when the root object is not embedded in a PersistentObjectModel.
                return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId) as global::dratenix.Dsl.PersistentObjectModel;
            }

            [global::System.Diagnostics.DebuggerStepThrough()]
            set
            {
                global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::dratenix.Dsl.PersistentObjectModelHasPersistentRootObject.PersistentRootObjectDomainRoleId, ((global::Microsoft.VisualStudio.Modeling.ModelElement)(value)));
            }
        }
        #endregion
    }
}
namespace dratenix.Dsl
{
    /// <summary>
    /// Metaclass PersistentObjectBaseChangeRule.
    /// </summary>
    [RuleOn(typeof(global::dratenix.Dsl.PersistentObjectBase), FireTime = TimeToFire.Inline)]
    internal class PersistentObjectBaseChangeRule : ChangeRule
    {

        #region ElementPropertyChanged

        /// <summary>
        /// ChangeRule: occurs when a property value has been changed.
        /// </summary>
        public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
        {
            // Inline rules run inside the changing transaction, so the relation renames below
            // become part of the same change.
            base.ElementPropertyChanged(e);

            #region Rule body
            // The rule is skipped while a file is being loaded, so names read from the file are
            // kept as written.
            bool isSerializing = e.ModelElement.Store.TransactionActive
                ? e.ModelElement.Store.TransactionManager.CurrentTransaction.IsSerializing
                : false;
            // Changes from an empty value, such as a first naming, are ignored. OldValue must not
            // be null for ToString.
            bool oldValueIsNull = e.OldValue.ToString() == string.Empty;

            if (isSerializing || oldValueIsNull)
            {
                return;
            }

            DomainPropertyInfo changedProperty = e.DomainProperty;

            PersistentObjectBase persistentObjectBase;
            // Only Name is handled; other property changes fall through.
            switch (changedProperty.Name)
            {

                case "Name":
                    persistentObjectBase = (PersistentObjectBase)e.ModelElement;
                    // Relations where this element is the target: the relation name and the
                    // target-side role name are regenerated.
                    foreach (PersistentRelation linkFromTarget in PersistentRelation.GetLinksToSources(persistentObjectBase))
                    {
                        linkFromTarget.SetAutoName();
                        linkFromTarget.SetAutoTargetRoleName();
                    }
                    // Relations where this element is the source: the relation name and the
                    // source-side role name are regenerated.
                    foreach (PersistentRelation linkFromSource in PersistentRelation.GetLinksToTargets(persistentObjectBase))
                    {
                        linkFromSource.SetAutoName();
                        linkFromSource.SetAutoSourceRoleName();
                    }
                    break;
            }
            #endregion
        }
        #endregion
    }
}
namespace dratenix.Dsl
{
	/// <summary>
	/// Metaclass PersistentRelationChangeRule.
	/// </summary>
	[RuleOn(typeof(global::dratenix.Dsl.PersistentRelation), FireTime=TimeToFire.Inline)]
	internal class PersistentRelationChangeRule : ChangeRule
	{
		#region ElementPropertyChanged

		/// <summary>
		/// ChangeRule: occurs when a property value has been changed.
		/// </summary>
		public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
		{
			base.ElementPropertyChanged(e);

			#region Rule body
			bool isSerializing = e.ModelElement.Store.TransactionActive
				? e.ModelElement.Store.TransactionManager.CurrentTransaction.IsSerializing
				: false;
			bool oldValueIsNull = e.OldValue.ToString() == string.Empty;
			PersistentRelation persistentRelation = (PersistentRelation)e.ModelElement;

			// Changes made while CurrentlyAutoNaming is set are ignored; otherwise a Name change
			// made during auto-naming would reach the case below and clear AutoName.
			if (isSerializing || oldValueIsNull || persistentRelation.CurrentlyAutoNaming)
			{
				return;
			}

			DomainPropertyInfo changedProperty = e.DomainProperty;
			switch (changedProperty.Name)
			{
				// A manual edit of a name turns off automatic naming for that name only.
				case "Name":
					((global::dratenix.Dsl.PersistentRelation)e.ModelElement).AutoName = false;
					break;
				case "SourceRoleName":
					((global::dratenix.Dsl.PersistentRelation)e.ModelElement).AutoSourceRoleName = false;
					break;
				case "TargetRoleName":
					((global::dratenix.Dsl.PersistentRelation)e.ModelElement).AutoTargetRoleName = false;
					break;
				// A multiplicity change regenerates the relation name and the role name on that
				// side.
				case "SourceMultiplicity":
					persistentRelation.SetAutoName();
					persistentRelation.SetAutoSourceRoleName();
					break;
				case "TargetMultiplicity":
					persistentRelation.SetAutoName();
					persistentRelation.SetAutoTargetRoleName();
					break;
			}
			#endregion
		}
		#endregion
	}
}
namespace dratenix.Dsl
{
	/// <summary>
	/// The 'ValidationLoopException' throws.
	/// </summary>
    internal class ValidationLoopException : System.Exception
    {
        #region Private members

        /// <summary>
        /// Element passed to the constructor; it is never changed afterwards and is null when null
        /// was passed.
        /// </summary>
        private NamedElement problem;
        #endregion

        #region Public members

        /// <summary>
        /// Gets the exception's problem element.
        /// </summary>
        public NamedElement Problem
        {
            get
            {
                return problem;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fault">The problem element.</param>
        public ValidationLoopException(NamedElement fault)
        {
            problem = fault;
        }
        #endregion
    }
}
namespace dratenix.Dsl.ExtensionEnablement
{
	/// <summary>
	/// Controller for dratenix_ modeling project.
	/// </summary>
	internal class dratenixGestureExtensionController : dratenixGestureExtensionControllerBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public dratenixGestureExtensionController()
			: base()
		{
		}
	}
}
namespace dratenix.Dsl.ExtensionEnablement
{
	/// <summary>
	/// This class handles enablement of dratenix_ diagram extension.
	/// </summary>
	internal abstract class dratenixGestureExtensionControllerBase : global::Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement.GestureExtensionController
	{
		/// <summary>
		/// The base controller matches this value against extension metadata, so renaming it
		/// changes which extensions are enabled.
		/// </summary>
		protected override string MetadataFilter { [global::System.Diagnostics.DebuggerStepThrough()] get { return "dratenixExtensionFilter"; } }
	}
}
namespace dratenix.Dsl
{
	/// <summary>
	/// Enumeration AccessModifier.
	/// </summary>
	[System.CLSCompliant(true)]
	public enum AccessModifier : int
	{
		/// <summary>
		/// Every member has an explicit value, so reordering members does not change their integer
		/// values.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.AccessModifier/Public.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Public = 0,
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.AccessModifier/Assembly.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Assembly = 1,
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.AccessModifier/Private.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Private = 2,
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.AccessModifier/Family.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Family = 3,
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.AccessModifier/FamilyOrAssembly.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		FamilyOrAssembly = 4,
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.AccessModifier/FamilyAndAssembly.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		FamilyAndAssembly = 5,
	}
	/// <summary>
	/// Enumeration InheritanceModifier.
	/// </summary>
	[System.CLSCompliant(true)]
	public enum InheritanceModifier : int
	{
		/// <summary>
		/// Explicit values keep each member's integer fixed if members are reordered.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.InheritanceModifier/None.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		None = 0,
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.InheritanceModifier/Abstract.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Abstract = 1,
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.InheritanceModifier/Sealed.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		Sealed = 2,
	}
}
