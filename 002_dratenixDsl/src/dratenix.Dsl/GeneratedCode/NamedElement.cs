namespace dratenix.Dsl
{
	#region NamedElement

	/// <summary>
	/// ClassDiagram model element
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("e2efd828-9143-4aa1-950e-e358939e2b9b")]
	[System.CLSCompliant(true)]
	[System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.NamedElement.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.NamedElement.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	public abstract class NamedElement : global::Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of <see cref="NamedElement"/> in the given partition.
		/// </summary>
		/// <param name="partition">New instance partition.</param>
		/// <param name="propertyAssignments">New instance properties.</param>
		protected NamedElement(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments) : 
				base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// DomainClass NamedElement.Name, 
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute("")]
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("0e4f43af-16e1-49d6-95e0-f06f5f8442e7")]
		[global::System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Microsoft.VisualStudio.Modeling.ElementNameAttribute()]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.NamedElement/Name.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.NamedElement/Name.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.NamedElement.NamePropertyHandler.Instance.SetValue(this, value);
			}
		}/// <summary>
		/// Storage for Name.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		private string namePropertyStorage = string.Empty;
		
		/// <summary>
		/// DomainClass NamedElement.Description, 
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectIdAttribute("73113687-b486-4dbc-a500-692df9891bb9")]
		[global::System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("dratenix.Dsl.NamedElement/Description.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("dratenix.Dsl.NamedElement/Description.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
		public string Description
		{
			[global::System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.descriptionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set
			{
				global::dratenix.Dsl.NamedElement.DescriptionPropertyHandler.Instance.SetValue(this, value);
			}
		}/// <summary>
		/// Storage for Description.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		private string descriptionPropertyStorage = string.Empty;
		#endregion
		#region Domain Property Id, Handler and Value Handlers
		
		/// <summary>
		/// DomainClass NamedElement domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe2efd828, 0x9143, 0x4aa1, 0x95, 0x0e, 0xe3, 0x58, 0x93, 0x9e, 0x2b, 0x9b);




		/// <summary>
		/// DomainProperty NamedElement.Name Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0xe4f43af, 0x16e1, 0x49d6, 0x95, 0xe0, 0xf0, 0x6f, 0x5f, 0x84, 0x42, 0xe7);
		internal sealed class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<NamedElement, string>
		{
			private NamePropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via NamedElement.NameDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.NamedElement.NameDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of Name
			/// 
			/// </summary>
			/// <param name="element">NamedElement instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(NamedElement element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.namePropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for Name on the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">NamedElement instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(NamedElement element, string newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();
		}
		/// <summary>
		/// DomainProperty NamedElement.Description Id.
		/// Domain Specific Language class ClassDiagram.
		/// </summary>
		public static readonly global::System.Guid DescriptionDomainPropertyId = new global::System.Guid(0x73113687, 0xb486, 0x4dbc, 0xa5, 0x00, 0x69, 0x2d, 0xf9, 0x89, 0x1b, 0xb9);
		internal sealed class DescriptionPropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<NamedElement, string>
		{
			private DescriptionPropertyHandler()
				: base()
			{
			}

			/// <summary>
			/// The domain property this value handler is for. Access is typically performed
			/// via NamedElement.DescriptionDomainPropertyId.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough()]
				get { return global::dratenix.Dsl.NamedElement.DescriptionDomainPropertyId; }
			}
		
			/// <summary>
			/// Returns the current value of Description
			/// 
			/// </summary>
			/// <param name="element">NamedElement instance to retrieve value for.</param>
			/// <returns>Property value.</returns>
			public sealed override string GetValue(NamedElement element)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				return element.descriptionPropertyStorage;
			}
			
			/// <summary>
			/// Sets new value for Description on the given element.
			/// Executes value handler rules and raises property change notifications.
			/// </summary>
			/// <param name="element">NamedElement instance to set new value for.</param>
			/// <param name="newValue">New property value.</param>
			public sealed override void SetValue(NamedElement element, string newValue)
			{
				if (element is null) { throw new global::System.ArgumentNullException("element"); }
				string oldValue = this.GetValue(element);
				if (newValue != oldValue)
				{
					this.ValueChanging(element, oldValue, newValue);
					element.descriptionPropertyStorage = newValue;
					this.ValueChanged(element, oldValue, newValue);
				}
			}
		
		
			/// <summary>
			/// A shortcut to the singleton instance of this handler.
			/// </summary>
			public static readonly DescriptionPropertyHandler Instance = new DescriptionPropertyHandler();
		}
		#endregion
	}
	#endregion
}
