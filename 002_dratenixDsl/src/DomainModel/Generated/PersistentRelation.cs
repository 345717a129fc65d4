#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region PersistentRelation class

	/// <summary>
	/// PersistentRelation domain class.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliantAttribute(true)]
	[Microsoft.VisualStudio.Modeling.DomainObjectId(@"82bf9f5b-d5fb-4c72-9e3b-57d398cd25ed")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(AllowsDuplicates = true)]
	public abstract partial class PersistentRelation : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain relationship info

		/// <summary>
		/// PersistentRelation domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x82bf9f5b, 0xd5fb, 0x4c72, 0x9e, 0x3b, 0x57, 0xd3, 0x98, 0xcd, 0x25, 0xed);
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance will be created.</param>
		/// <param name="roleAssignments">Role assignments for new instance.</param>
		/// <param name="propertyAssignments">Property assignments for new instance.</param>
		protected PersistentRelation(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) :
				base(partition, roleAssignments, propertyAssignments)
		{
		}
		/// <summary>
		/// Role id for the Source role.
		/// </summary>
		public static readonly global::System.Guid SourceDomainRoleId = new global::System.Guid(0x75baba61, 0xbe44, 0x4fb8, 0x8d, 0xf2, 0x66, 0xfc, 0x79, 0x58, 0x5a, 0x3f);
		/// <summary>
		/// Retrieves the link from the Source role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase> GetSources(global::dratenix.Dsl.PersistentObjectBase element)
		{
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase>, global::dratenix.Dsl.PersistentObjectBase>(element, global::dratenix.Dsl.PersistentRelation.TargetDomainRoleId);
		}
		/// <summary>
		/// Role id for the Target role.
		/// </summary>
		public static readonly global::System.Guid TargetDomainRoleId = new global::System.Guid(0xdd2add3f, 0x5b4f, 0x4f3c, 0xaa, 0xcd, 0xa7, 0x28, 0x88, 0x20, 0x93, 0x79);
		/// <summary>
		/// Retrieves the link from the Target role.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase> GetTargets(global::dratenix.Dsl.PersistentObjectBase element)
		{
			return global::Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<global::Microsoft.VisualStudio.Modeling.ReadOnlyLinkedElementCollection<global::dratenix.Dsl.PersistentObjectBase>, global::dratenix.Dsl.PersistentObjectBase>(element, global::dratenix.Dsl.PersistentRelation.SourceDomainRoleId);
		}
		#endregion
		#region Source domain role.
		/// <summary>
		/// RelationshipDomainRole Source.
		/// Description for dratenix.Dsl.PersistentRelation/Source.Description
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/Source.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/Source.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"75baba61-be44-4fb8-8df2-66fc79585a3f")]
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyDisplayNameKey="dratenix.Dsl.PersistentRelation/Source.PropertyDisplayName", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyName="Targets")]
		public abstract global::dratenix.Dsl.PersistentObjectBase Source
		{
			get;
			set;
		}
		#endregion
		#region Target domain role.
		/// <summary>
		/// RelationshipDomainRole Target.
		/// Description for dratenix.Dsl.PersistentRelation/Target.Description
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/Target.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/Target.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"dd2add3f-5b4f-4f3c-aacd-a72888209379")]
		[Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyDisplayNameKey="dratenix.Dsl.PersistentRelation/Target.PropertyDisplayName", PropagatesCopy = global::Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropertyName="Sources")]
		public abstract global::dratenix.Dsl.PersistentObjectBase Target
		{
			get;
			set;
		}
		#endregion
		#region Domain properties
		#region SourceMultiplicity domain property
		/// <summary>
		/// SourceMultiplicity domain property id.
		/// </summary>
		public static readonly global::System.Guid SourceMultiplicityDomainPropertyId = new global::System.Guid(0xedceb373, 0x5668, 0x40ce, 0x82, 0x66, 0x99, 0x2a, 0x80, 0x99, 0x10, 0x3e);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/SourceMultiplicity.Description
		/// Retrieves the Source multiplicity of the relationship.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/SourceMultiplicity.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/SourceMultiplicity.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"edceb373-5668-40ce-8266-992a8099103e")]
		[global::System.ComponentModel.DefaultValue(global::dratenix.Dsl.Multiplicity.One)]
		public global::dratenix.Dsl.Multiplicity SourceMultiplicity
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.sourceMultiplicityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.SourceMultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region SourceMultiplicityPropertyHandler
		/// <summary>
		/// SourceMultiplicity domain property handler.
		/// </summary>
		internal sealed partial class SourceMultiplicityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, global::dratenix.Dsl.Multiplicity>
		{
			private SourceMultiplicityPropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.SourceMultiplicityPropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.SourceMultiplicityPropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.SourceMultiplicityDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override global::dratenix.Dsl.Multiplicity GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.sourceMultiplicityPropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, global::dratenix.Dsl.Multiplicity newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::dratenix.Dsl.Multiplicity oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sourceMultiplicityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for SourceMultiplicity.
		/// </summary>
		private global::dratenix.Dsl.Multiplicity sourceMultiplicityPropertyStorage = global::dratenix.Dsl.Multiplicity.One;
		#endregion
		#region SourceRoleName domain property
		/// <summary>
		/// SourceRoleName domain property id.
		/// </summary>
		public static readonly global::System.Guid SourceRoleNameDomainPropertyId = new global::System.Guid(0x04f4693f, 0x5d88, 0x4b2f, 0x9d, 0xde, 0x58, 0x91, 0x89, 0x62, 0x52, 0x60);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/SourceRoleName.Description
		/// Retrieves the name of the relationship from end.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/SourceRoleName.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/SourceRoleName.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"04f4693f-5d88-4b2f-9dde-589189625260")]
		public string SourceRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.sourceRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.SourceRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region SourceRoleNamePropertyHandler
		/// <summary>
		/// SourceRoleName domain property handler.
		/// </summary>
		internal sealed partial class SourceRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, string>
		{
			private SourceRoleNamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.SourceRoleNamePropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.SourceRoleNamePropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.SourceRoleNameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override string GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.sourceRoleNamePropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sourceRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for SourceRoleName.
		/// </summary>
		private string sourceRoleNamePropertyStorage = global::System.String.Empty;
		#endregion
		#region TargetMultiplicity domain property
		/// <summary>
		/// TargetMultiplicity domain property id.
		/// </summary>
		public static readonly global::System.Guid TargetMultiplicityDomainPropertyId = new global::System.Guid(0xd8ddca6e, 0xd01e, 0x4a85, 0xb4, 0xb1, 0x79, 0x0e, 0x65, 0xa3, 0x9f, 0x22);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/TargetMultiplicity.Description
		/// Retrieves the target multiplicity of the relationship.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/TargetMultiplicity.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/TargetMultiplicity.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"d8ddca6e-d01e-4a85-b4b1-790e65a39f22")]
		[global::System.ComponentModel.DefaultValue(global::dratenix.Dsl.Multiplicity.ZeroMany)]
		public global::dratenix.Dsl.Multiplicity TargetMultiplicity
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.targetMultiplicityPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.TargetMultiplicityPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region TargetMultiplicityPropertyHandler
		/// <summary>
		/// TargetMultiplicity domain property handler.
		/// </summary>
		internal sealed partial class TargetMultiplicityPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, global::dratenix.Dsl.Multiplicity>
		{
			private TargetMultiplicityPropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.TargetMultiplicityPropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.TargetMultiplicityPropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.TargetMultiplicityDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override global::dratenix.Dsl.Multiplicity GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.targetMultiplicityPropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, global::dratenix.Dsl.Multiplicity newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				global::dratenix.Dsl.Multiplicity oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetMultiplicityPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for TargetMultiplicity.
		/// </summary>
		private global::dratenix.Dsl.Multiplicity targetMultiplicityPropertyStorage = global::dratenix.Dsl.Multiplicity.ZeroMany;
		#endregion
		#region TargetRoleName domain property
		/// <summary>
		/// TargetRoleName domain property id.
		/// </summary>
		public static readonly global::System.Guid TargetRoleNameDomainPropertyId = new global::System.Guid(0x27da296c, 0x2c4d, 0x4f11, 0xb4, 0x8d, 0x6a, 0x76, 0xa4, 0x90, 0x10, 0x29);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/TargetRoleName.Description
		/// Retrieves the name of the relationship to end.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/TargetRoleName.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/TargetRoleName.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"27da296c-2c4d-4f11-b48d-6a76a4901029")]
		public string TargetRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.targetRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.TargetRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region TargetRoleNamePropertyHandler
		/// <summary>
		/// TargetRoleName domain property handler.
		/// </summary>
		internal sealed partial class TargetRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, string>
		{
			private TargetRoleNamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.TargetRoleNamePropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.TargetRoleNamePropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.TargetRoleNameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override string GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.targetRoleNamePropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.targetRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for TargetRoleName.
		/// </summary>
		private string targetRoleNamePropertyStorage = global::System.String.Empty;
		#endregion
		#region Name domain property
		/// <summary>
		/// Name domain property id.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xc0727e00, 0x5bd0, 0x4408, 0xa3, 0xa4, 0x6a, 0x82, 0x25, 0x72, 0x70, 0xf7);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/Name.Description
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/Name.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/Name.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"c0727e00-5bd0-4408-a3a4-6a82257270f7")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region NamePropertyHandler
		/// <summary>
		/// Name domain property handler.
		/// </summary>
		internal sealed partial class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, string>
		{
			private NamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.NamePropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.NamePropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.NameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override string GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.namePropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, string newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for Name.
		/// </summary>
		private string namePropertyStorage = global::System.String.Empty;
		#endregion
		#region UniqueNaming domain property
		/// <summary>
		/// UniqueNaming domain property id.
		/// </summary>
		public static readonly global::System.Guid UniqueNamingDomainPropertyId = new global::System.Guid(0x77c64334, 0x5c22, 0x40b1, 0x84, 0x90, 0xd1, 0xb5, 0xbf, 0xe7, 0xae, 0x0e);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/UniqueNaming.Description
		/// Retrieves whether or not the relationship is uniquely named.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/UniqueNaming.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/UniqueNaming.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"77c64334-5c22-40b1-8490-d1b5bfe7ae0e")]
		public bool UniqueNaming
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.uniqueNamingPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.UniqueNamingPropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region UniqueNamingPropertyHandler
		/// <summary>
		/// UniqueNaming domain property handler.
		/// </summary>
		internal sealed partial class UniqueNamingPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, bool>
		{
			private UniqueNamingPropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.UniqueNamingPropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.UniqueNamingPropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.UniqueNamingDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override bool GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.uniqueNamingPropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, bool newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.uniqueNamingPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for UniqueNaming.
		/// </summary>
		private bool uniqueNamingPropertyStorage;
		#endregion
		#region AutoSourceRoleName domain property
		/// <summary>
		/// AutoSourceRoleName domain property id.
		/// </summary>
		public static readonly global::System.Guid AutoSourceRoleNameDomainPropertyId = new global::System.Guid(0x5c5a243e, 0xd229, 0x4e79, 0xb3, 0x9b, 0x1b, 0x67, 0x70, 0x7b, 0x7d, 0xd3);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/AutoSourceRoleName.Description
		/// Retrieves whether or not the source role name is automatically generated.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/AutoSourceRoleName.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/AutoSourceRoleName.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"5c5a243e-d229-4e79-b39b-1b67707b7dd3")]
		[global::System.ComponentModel.DefaultValue(true)]
		[global::System.ComponentModel.ReadOnly(true)]
		public bool AutoSourceRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.autoSourceRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.AutoSourceRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region AutoSourceRoleNamePropertyHandler
		/// <summary>
		/// AutoSourceRoleName domain property handler.
		/// </summary>
		internal sealed partial class AutoSourceRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, bool>
		{
			private AutoSourceRoleNamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.AutoSourceRoleNamePropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.AutoSourceRoleNamePropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.AutoSourceRoleNameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override bool GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.autoSourceRoleNamePropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, bool newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.autoSourceRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for AutoSourceRoleName.
		/// </summary>
		private bool autoSourceRoleNamePropertyStorage = true;
		#endregion
		#region AutoTargetRoleName domain property
		/// <summary>
		/// AutoTargetRoleName domain property id.
		/// </summary>
		public static readonly global::System.Guid AutoTargetRoleNameDomainPropertyId = new global::System.Guid(0xdc02186c, 0x1a77, 0x4a67, 0xb3, 0xf5, 0x96, 0xc6, 0x85, 0xcb, 0x1f, 0xc7);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/AutoTargetRoleName.Description
		/// Retrieves whether or not the target role name is automatically generated.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/AutoTargetRoleName.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/AutoTargetRoleName.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"dc02186c-1a77-4a67-b3f5-96c685cb1fc7")]
		[global::System.ComponentModel.DefaultValue(true)]
		[global::System.ComponentModel.ReadOnly(true)]
		public bool AutoTargetRoleName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.autoTargetRoleNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.AutoTargetRoleNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region AutoTargetRoleNamePropertyHandler
		/// <summary>
		/// AutoTargetRoleName domain property handler.
		/// </summary>
		internal sealed partial class AutoTargetRoleNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, bool>
		{
			private AutoTargetRoleNamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.AutoTargetRoleNamePropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.AutoTargetRoleNamePropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.AutoTargetRoleNameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override bool GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.autoTargetRoleNamePropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, bool newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.autoTargetRoleNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for AutoTargetRoleName.
		/// </summary>
		private bool autoTargetRoleNamePropertyStorage = true;
		#endregion
		#region AutoName domain property
		/// <summary>
		/// AutoName domain property id.
		/// </summary>
		public static readonly global::System.Guid AutoNameDomainPropertyId = new global::System.Guid(0x733c0a1c, 0x7704, 0x47b0, 0xb6, 0xe5, 0x51, 0x57, 0x20, 0xd8, 0x2f, 0xbe);
		
		/// <summary>
		/// Description for dratenix.Dsl.PersistentRelation/AutoName.Description
		/// Retrieves whether or not the relationship name is automatically generated.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource(@"dratenix.Dsl.PersistentRelation/AutoName.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource(@"dratenix.Dsl.PersistentRelation/AutoName.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectId(@"733c0a1c-7704-47b0-b6e5-515720d82fbe")]
		[global::System.ComponentModel.DefaultValue(true)]
		[global::System.ComponentModel.ReadOnly(true)]
		public bool AutoName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.autoNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::dratenix.Dsl.PersistentRelation.AutoNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		#region AutoNamePropertyHandler
		/// <summary>
		/// AutoName domain property handler.
		/// </summary>
		internal sealed partial class AutoNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::dratenix.Dsl.PersistentRelation, bool>
		{
			private AutoNamePropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// Singleton instance to access property handler.
			/// </summary>
			public static readonly global::dratenix.Dsl.PersistentRelation.AutoNamePropertyHandler Instance = new global::dratenix.Dsl.PersistentRelation.AutoNamePropertyHandler();
			
			/// <summary>
			/// It returns the id of the property to which this handler is associated.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::dratenix.Dsl.PersistentRelation.AutoNameDomainPropertyId;
				}
			}
			
			/// <summary>
			/// It returns the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to return value.</param>
			public sealed override bool GetValue(global::dratenix.Dsl.PersistentRelation element)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				return element.autoNamePropertyStorage;
			}
			
			/// <summary>
			/// It sets the given value as the value of the property for the given element.
			/// </summary>
			/// <param name="element">Element for which to set value.</param>
			public sealed override void SetValue(global::dratenix.Dsl.PersistentRelation element, bool newValue)
			{
				if (element == null)
				{
					throw new global::System.ArgumentNullException("element");
				}
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.autoNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion
		/// <summary>
		/// Storage for AutoName.
		/// </summary>
		private bool autoNamePropertyStorage = true;
		#endregion
		#endregion
		#region Relationship information
		/// <summary>
		/// It returns all outgoing PersistentRelation links (i.e. those for which PersistentObjectBase instance is at the Source role of the relationship);
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentRelation> GetLinksToTargets(global::dratenix.Dsl.PersistentObjectBase sourceInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentRelation>(sourceInstance, global::dratenix.Dsl.PersistentRelation.SourceDomainRoleId);
		}
		/// <summary>
		/// It returns all incoming PersistentRelation links (i.e. those for which PersistentObjectBase instance is at the Target role of the relationship);
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentRelation> GetLinksToSources(global::dratenix.Dsl.PersistentObjectBase targetInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentRelation>(targetInstance, global::dratenix.Dsl.PersistentRelation.TargetDomainRoleId);
		}
		/// <summary>
		/// It returns all PersistentRelation links between the given Source and Target instances.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::dratenix.Dsl.PersistentRelation> GetLinks(global::dratenix.Dsl.PersistentObjectBase source, global::dratenix.Dsl.PersistentObjectBase target)
		{
			global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentRelation> results = new global::System.Collections.Generic.List<global::dratenix.Dsl.PersistentRelation>();
			global::System.Collections.Generic.IList<global::dratenix.Dsl.PersistentRelation> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::dratenix.Dsl.PersistentRelation>(source, global::dratenix.Dsl.PersistentRelation.SourceDomainRoleId);
			foreach (global::dratenix.Dsl.PersistentRelation link in links)
			{
				if (target.Equals(link.Target))
				{
					results.Add(link);
				}
			}
			return results.AsReadOnly();
		}
		#endregion
		#region Automatic naming
		/// <summary>
		/// True while a generated name is being assigned.
		/// </summary>
		private bool currentlyAutoNaming;

		/// <summary>
		/// Gets whether a generated name is currently being assigned.
		/// </summary>
		public bool CurrentlyAutoNaming
		{
			get
			{
				return this.currentlyAutoNaming;
			}
		}

		/// <summary>
		/// Assigns a generated, unique relationship name when AutoName is set.
		/// </summary>
		public void SetAutoName()
		{
			if (!this.AutoName)
			{
				return;
			}
			string baseName = this.Source.Name;
			if (this.SourceMultiplicity == global::dratenix.Dsl.Multiplicity.ZeroMany)
			{
				baseName += "s";
			}
			if (this is global::dratenix.Dsl.Containment)
			{
				baseName += "_contains_";
			}
			else
			{
				baseName = baseName + "_associate" + (this.SourceMultiplicity == global::dratenix.Dsl.Multiplicity.One ? "s_" : "_");
			}
			baseName += this.Target.Name;
			if (this.TargetMultiplicity == global::dratenix.Dsl.Multiplicity.ZeroMany)
			{
				baseName += "s";
			}
			int suffix = 0;
			string candidate = baseName;
			while (!global::dratenix.Dsl.ValidationBridge.IsRelationNameUnique(this, candidate))
			{
				suffix++;
				candidate = baseName + suffix.ToString();
			}
			try
			{
				this.currentlyAutoNaming = true;
				this.Name = candidate;
			}
			finally
			{
				this.currentlyAutoNaming = false;
			}
		}

		/// <summary>
		/// Assigns a generated, unique source role name when AutoSourceRoleName is set.
		/// </summary>
		public void SetAutoSourceRoleName()
		{
			if (!this.AutoSourceRoleName)
			{
				return;
			}
			string baseName = this.Source.Name;
			if (this.SourceMultiplicity == global::dratenix.Dsl.Multiplicity.ZeroMany)
			{
				baseName += "s";
			}
			int suffix = 0;
			string candidate = baseName;
			while (!global::dratenix.Dsl.ValidationBridge.IsRoleNameUnique(this.Target, candidate))
			{
				suffix++;
				candidate = baseName + suffix.ToString();
			}
			try
			{
				this.currentlyAutoNaming = true;
				this.SourceRoleName = candidate;
			}
			finally
			{
				this.currentlyAutoNaming = false;
			}
		}

		/// <summary>
		/// Assigns a generated, unique target role name when AutoTargetRoleName is set.
		/// </summary>
		public void SetAutoTargetRoleName()
		{
			if (!this.AutoTargetRoleName)
			{
				return;
			}
			string baseName = this.Target.Name;
			if (this.TargetMultiplicity == global::dratenix.Dsl.Multiplicity.ZeroMany)
			{
				baseName += "s";
			}
			int suffix = 0;
			string candidate = baseName;
			while (!global::dratenix.Dsl.ValidationBridge.IsRoleNameUnique(this.Source, candidate))
			{
				suffix++;
				candidate = baseName + suffix.ToString();
			}
			try
			{
				this.currentlyAutoNaming = true;
				this.TargetRoleName = candidate;
			}
			finally
			{
				this.currentlyAutoNaming = false;
			}
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
