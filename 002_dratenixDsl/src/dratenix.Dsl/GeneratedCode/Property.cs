namespace dratenix.Dsl
{
	#region Property

	/// <summary>
	/// ClassDiagram model element
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("0c6ce4c0-7deb-4ddd-b460-441fa98bbf98")]
	[System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.Property.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.Property.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	public class Property : global::dratenix.Dsl.NamedElement
	{
		#region Constructor, Domain Class Id
		
		/// <summary>
		/// DomainClass Property domain class Id.
		/// </summary>
		public static readonly new global::System.Guid DomainClassId = new global::System.Guid(0x0c6ce4c0, 0x7deb, 0x4ddd, 0xb4, 0x60, 0x44, 0x1f, 0xa9, 0x8b, 0xbf, 0x98);

		/// <summary>
		/// Initializes a new instance of <see cref="Property"/> with the given <paramref name="store"/> and an empty <see cref="Microsoft.VisualStudio.Modeling.ModelElement.Partition"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties to initialize.</param>
		/// <exception cref="global::System.ArgumentNullException">If <paramref name="store"/> is <see langword="null"/>.</exception>
		/// <exception cref="global::System.Exception">If current transaction is not writable.</exception>
		public Property(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Property"/> in the given partition.
		/// </summary>
		/// <param name="partition">New instance partition.</param>
		/// <param name="propertyAssignments">New instance properties.</param>
		public Property(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Properties
		
		private SupportedType typePropertyStorage = SupportedType.String;

		/// <summary>
		/// DomainProperty Property.Type.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(SupportedType.String)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.Property/Type.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("408548bf-0b1e-4cdb-a7aa-22f6e4969b07")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.Property/Type.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public SupportedType Type
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.typePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.Property.TypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		private string defaultValuePropertyStorage = string.Empty;

		/// <summary>
		/// DomainProperty Property.DefaultValue.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute("")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.Property/DefaultValue.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("2b344f8b-3e9e-4fdf-ba35-54d9a506c131")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.Property/DefaultValue.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public string DefaultValue
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.defaultValuePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.Property.DefaultValuePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// DomainProperty Property.NameAndType.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("70b40bdc-5b33-44b2-9396-45136390a602")]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainPropertyAttribute(Kind = Microsoft.VisualStudio.Modeling.DomainPropertyKind.CustomStorage)]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.Property/NameAndType.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.Property/NameAndType.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public string NameAndType
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return global::dratenix.Dsl.Property.NameAndTypePropertyHandler.Instance.GetValue(this);
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.Property.NameAndTypePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		private bool objectNamePropertyStorage;

		/// <summary>
		/// DomainProperty Property.ObjectName.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.Property/ObjectName.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.Property/ObjectName.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("ed3dc4ac-068a-4cf8-af61-c1c1ee9d4bc4")]
		public bool ObjectName
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.objectNamePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.Property.ObjectNamePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Storage for Size.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		private uint? sizePropertyStorage;

		/// <summary>
		/// DomainProperty Property.Size.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.Property/Size.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.Property/Size.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("640de9b4-f7a2-4207-88c6-61e19e319327")]
		public uint? Size
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.sizePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.Property.SizePropertyHandler.Instance.SetValue(this, value);
			}
		}
		
		/// <summary>
		/// Storage for CachedBLOB.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		private bool cachedBLOBPropertyStorage;

		/// <summary>
		/// DomainProperty Property.CachedBLOB.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.Property/CachedBLOB.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.Property/CachedBLOB.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("1a55ba6f-585b-4482-8b64-3861fb514ab7")]
		public bool CachedBLOB
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.cachedBLOBPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.Property.CachedBLOBPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Domain Role Navigation Properties

		/// <summary>
		/// Gets or sets the <see cref="global::dratenix.Dsl.PersistentObjectBase"/>
		/// instance that owns this Property through the Property role
		/// of the PersistentObjectBaseHasProperties relationship.
		/// </summary>
		public virtual global::dratenix.Dsl.PersistentObjectBase PersistentObjectBase
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId) as global::dratenix.Dsl.PersistentObjectBase;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::dratenix.Dsl.PersistentObjectBaseHasProperties.PropertyDomainRoleId, value);
			}
		}
		#endregion
		#region Domain Property Id, Handler and Value Handlers

		/// <summary>
		/// DomainProperty Property.Type Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid TypeDomainPropertyId = new global::System.Guid(0x408548bf, 0x0b1e, 0x4cdb, 0xa7, 0xaa, 0x22, 0xf6, 0xe4, 0x96, 0x9b, 0x07);
		internal sealed class TypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Property, SupportedType>
		{
			private TypePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via Property.TypeDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.Property.TypeDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of Type
			/// 
			/// </summary>
			/// <param name="element">Property instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override SupportedType GetValue(Property element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.typePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for Type on the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">Property instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Property element, SupportedType newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				SupportedType oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.typePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly TypePropertyHandler Instance = new TypePropertyHandler();
		}
		/// <summary>
		/// DomainProperty Property.DefaultValue Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid DefaultValueDomainPropertyId = new global::System.Guid(0x2b344f8b, 0x3e9e, 0x4fdf, 0xba, 0x35, 0x54, 0xd9, 0xa5, 0x06, 0xc1, 0x31);
		internal sealed class DefaultValuePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Property, string>
		{
			private DefaultValuePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via Property.DefaultValueDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.Property.DefaultValueDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of DefaultValue
			/// 
			/// </summary>
			/// <param name="element">Property instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(Property element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.defaultValuePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for DefaultValue on the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">Property instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Property element, string newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.defaultValuePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly DefaultValuePropertyHandler Instance = new DefaultValuePropertyHandler();
		}
		/// <summary>
		/// DomainProperty Property.NameAndType Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid NameAndTypeDomainPropertyId = new global::System.Guid(0x70b40bdc, 0x5b33, 0x44b2, 0x93, 0x96, 0x45, 0x13, 0x63, 0x90, 0xa6, 0x02);
		internal sealed class NameAndTypePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Property, string>
		{
			private NameAndTypePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via Property.NameAndTypeDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.Property.NameAndTypeDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of NameAndType
			/// 
			/// </summary>
			/// <param name="element">Property instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(Property element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.GetNameAndTypeValue();
			}
			
			/// <summary>
			/// Sets new value for NameAndType value for the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">Property instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Property element, string newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.SetNameAndTypeValue(newValue);
					this.ValueChanged(element, oldValue, this.GetValue(element));
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly NameAndTypePropertyHandler Instance = new NameAndTypePropertyHandler();
		}
		/// <summary>
		/// DomainProperty Property.ObjectName Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid ObjectNameDomainPropertyId = new global::System.Guid(0xed3dc4ac, 0x068a, 0x4cf8, 0xaf, 0x61, 0xc1, 0xc1, 0xee, 0x9d, 0x4b, 0xc4);
		internal sealed class ObjectNamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Property, bool>
		{
			private ObjectNamePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via Property.ObjectNameDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.Property.ObjectNameDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of ObjectName
			/// 
			/// </summary>
			/// <param name="element">Property instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override bool GetValue(Property element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.objectNamePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for ObjectName on the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">Property instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Property element, bool newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.objectNamePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly ObjectNamePropertyHandler Instance = new ObjectNamePropertyHandler();
		}
		/// <summary>
		/// DomainProperty Property.Size Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid SizeDomainPropertyId = new global::System.Guid(0x640de9b4, 0xf7a2, 0x4207, 0x88, 0xc6, 0x61, 0xe1, 0x9e, 0x31, 0x93, 0x27);
		internal sealed class SizePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Property, uint?>
		{
			private SizePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via Property.SizeDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.Property.SizeDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of Size
			/// 
			/// </summary>
			/// <param name="element">Property instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override uint? GetValue(Property element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.sizePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for Size on the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">Property instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Property element, uint? newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				uint? oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.sizePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly SizePropertyHandler Instance = new SizePropertyHandler();
		}
		/// <summary>
		/// DomainProperty Property.CachedBLOB Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid CachedBLOBDomainPropertyId = new global::System.Guid(0x1a55ba6f, 0x585b, 0x4482, 0x8b, 0x64, 0x38, 0x61, 0xfb, 0x51, 0x4a, 0xb7);
		internal sealed class CachedBLOBPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<Property, bool>
		{
			private CachedBLOBPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via Property.CachedBLOBDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.Property.CachedBLOBDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of CachedBLOB
			/// 
			/// </summary>
			/// <param name="element">Property instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override bool GetValue(Property element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.cachedBLOBPropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for CachedBLOB on the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">Property instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(Property element, bool newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				bool oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.cachedBLOBPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly CachedBLOBPropertyHandler Instance = new CachedBLOBPropertyHandler();
		}
		#endregion
		#region CustomCode

		 

		/// <summary>
		/// A method specification for a validator.
		/// </summary>
		/// <param name="context">The validation context.</param>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateAttributeNameNonEmpty(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			if (string.IsNullOrEmpty((Name).Trim()))
			{
				string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, global::dratenix.Dsl.Validation.Resource.EmptyAttributeNameError, this.PersistentObjectBase.Name);
				context.LogError(message, "ClassDiagramError 04", this, this.PersistentObjectBase);
			}
		}
		/// <summary>
		/// A method specification for a validator.
		/// </summary>
		/// <param name="context">The validation context.</param>
		[Microsoft.VisualStudio.Modeling.Validation.ValidationMethod(global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Menu | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Open | global::Microsoft.VisualStudio.Modeling.Validation.ValidationCategories.Save)]
		private void ValidateAttributeTypeDefined(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			if (string.IsNullOrEmpty(((Type).ToString()).Trim()))
			{
				string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, global::dratenix.Dsl.Validation.Resource.MissingAttributeTypeWarning, this.PersistentObjectBase.Name, Name);
				context.LogWarning(message, "ClassDiagramWarning 01", this, this.PersistentObjectBase);
			}
		}

		public string GetNameAndTypeValue()
		{
			return Name.Trim() + " : " + (Type).ToString().Trim();
		}

		public void SetNameAndTypeValue(string newValue)
		{
			string[] split = newValue.Split(new char[] { ':' });
			if (split.Length > 0)
			{
				Name = split[0].Trim();
			}
			try
			{
				if (split.Length > 1)
				{
					Type = (SupportedType)System.Enum.Parse(typeof(SupportedType), split[1].Trim());
				}
			}
			catch
			{
				Type = SupportedType.String;
			}
		}
		#endregion
	}
	#endregion
}
