#pragma warning disable 1591

namespace dratenix.Dsl
{
	#region PersistentRootObjectShape

	/// <summary>
	/// The context that the PersistentRootObjectShape is used in.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentRootObjectShape.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentRootObjectShape.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("be68d3e7-b4f1-4f38-99c9-f09301501a79")]
	public class PersistentRootObjectShape : global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape
	{
		#region Static fields
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		private static global::System.EventHandler decoratorsInitializedHandler;
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] compartmentDescriptions;
		private static global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]> compartmentMappings;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="PersistentRootObjectShape"/>.
		/// </summary>
		/// <param name="store">The <see cref="global::Microsoft.VisualStudio.Modeling.Store"/> where the new element is to be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		public PersistentRootObjectShape(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			// Delegate to constructor with Partition argument.
			: this((store != null ? store.DefaultPartitionForClass(PersistentRootObjectShape.DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="PersistentRootObjectShape"/>.
		/// </summary>
		/// <param name="partition">
		/// The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the new element is to be created.
		/// </param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		/// <remarks>
		/// Normally, clients should use a constructor without the partition specified.
		/// </remarks>
		public PersistentRootObjectShape(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainClass id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = new global::System.Guid(0xbe68d3e7, 0xb4f1, 0x4f38, 0x99, 0xc9, 0xf0, 0x93, 0x01, 0x50, 0x1a, 0x79);
		#endregion

		#region ClassStyleSet initialization
		/// <summary>
		/// Override method to supply the class's StyleSet through the ClassStyleSet property. Uses the protected method <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.CreateClassStyleSet"/>, which
		/// performs class style initialization and all the associated style initialization virtual methods.
		/// </summary>
		/// <seealso cref="InitializeResources"/>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (PersistentRootObjectShape.classStyleSet == null)
				{
					PersistentRootObjectShape.classStyleSet = this.CreateClassStyleSet();
				}
				return PersistentRootObjectShape.classStyleSet;
			}
		}
		#endregion

		#region ShapeFields handling
		/// <summary>
		/// Override method to supply ShapeFields through the ShapeFields property. Uses the protected method <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.CreateShapeFields"/>, which
		/// sets up the ShapeFields, but doesn't do any styles or decorator initialization.
		/// </summary>
		/// <seealso cref="InitializeShapeFields"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (PersistentRootObjectShape.shapeFields == null)
				{
					PersistentRootObjectShape.shapeFields = base.CreateShapeFields();
				}
				return PersistentRootObjectShape.shapeFields;
			}
		}
		#endregion

		#region Decorators handling
		/// <summary>
		/// Raised after Decorators are initialized
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				global::System.EventHandler handler;
				global::System.EventHandler oldEvent = PersistentRootObjectShape.decoratorsInitializedHandler;
				do
				{
					handler = oldEvent;
					global::System.EventHandler handler2 = (global::System.EventHandler)global::System.Delegate.Combine(handler, value);
					oldEvent = global::System.Threading.Interlocked.CompareExchange(ref PersistentRootObjectShape.decoratorsInitializedHandler, handler2, handler);
				}
				while (oldEvent != handler);
			}
			remove
			{
				global::System.EventHandler handler;
				global::System.EventHandler oldEvent = PersistentRootObjectShape.decoratorsInitializedHandler;
				do
				{
					handler = oldEvent;
					global::System.EventHandler handler2 = (global::System.EventHandler)global::System.Delegate.Remove(handler, value);
					oldEvent = global::System.Threading.Interlocked.CompareExchange(ref PersistentRootObjectShape.decoratorsInitializedHandler, handler2, handler);
				}
				while (oldEvent != handler);
			}
		}
		/// <summary>
		/// Override method to supply Decorators through the Decorators property. Uses the protected method <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.CreateDecorators"/>,
		/// performs style and shape field initialization and all the associated virtual methods.
		/// </summary>
		/// <seealso cref="InitializeDecorators"/>
		/// <seealso cref="InitializeShapeFields"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (PersistentRootObjectShape.decorators == null)
				{
					PersistentRootObjectShape.decorators = base.CreateDecorators();

					// Raise the DecoratorsInitialized event
					if (PersistentRootObjectShape.decoratorsInitializedHandler != null)
					{
						PersistentRootObjectShape.decoratorsInitializedHandler(this, global::System.EventArgs.Empty);
					}
				}
				return PersistentRootObjectShape.decorators;
			}
		}

		/// <summary>
		/// Returns a decorator with the specified name.
		/// </summary>
		/// <param name="decoratorName">The name of the decorator to return</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator"/> with the given name</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindPersistentRootObjectShapeDecorator(string decoratorName)
		{
			if (PersistentRootObjectShape.decorators == null)
			{
				return null;
			}

			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(PersistentRootObjectShape.decorators, decoratorName);
		}
		#endregion

		#region Decorators initialization
		/// <summary>
		/// Configures host shapes for decorators. Overrides <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.OnInitialize"/>
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();

			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region Shape initialization
		/// <summary>
		/// Default size for the shape.
		/// This is the size shape is given when it is first dropped on the surface.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD DefaultSize
		{
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(1.5, 0.5);
			}
		}
		/// <summary>
		/// Initialize resources.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings penSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			penSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gray);
			penSettings.Width = 0.025f;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ShapeOutline, penSettings);
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings brushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			brushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.DarkBlue);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ShapeBackground, brushSettings);
			global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings fontSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.FontSettings();
			fontSettings.Style = global::System.Drawing.FontStyle.Bold;
			fontSettings.Size = 0.11111111f;
			classStyleSet.AddFont(new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8"), global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramFonts.ShapeText, fontSettings);
		}

		/// <summary>
		/// Indicates whether the background has a gradient.
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// BackgroundGradient gradient mode.
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			get
			{
				return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			}
		}

		/// <summary>
		/// Shaped geometry is RoundedRectangle.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometry ShapeGeometry
		{
			get
			{
				return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeGeometries.RoundedRectangle;
			}
		}
		/// <summary>
		/// Create ShapeFields for this shape. Any necessary parameters are passed
		/// to constructors for ShapeField. ConfigureAppearance and ConfigureBehavior
		/// methods customize this and elements of this shape.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("Name");
			textField.DefaultText = dratenixDomainModel.SingletonResourceManager.GetString("PersistentRootObjectShapeNameDefaultText");
			textField.DefaultFocusable = true;
			textField.DefaultAutoSize = true;
			textField.AnchoringBehavior.MinimumHeightInLines = 1;
			textField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			textField.DefaultFontId = new global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSetResourceId(string.Empty, "ShapeTextBold8");
			shapeFields.Add(textField);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField buttonField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ChevronButtonField("ExpandCollapse");
			buttonField.DefaultSelectable = false;
			buttonField.DefaultFocusable = false;
			shapeFields.Add(buttonField);
		}
		/// <summary>
		/// Create Decorators for this shape. Any necessary parameters are passed to
		/// constructors for the Decorator.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField textShapeField1 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "Name");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator textDecorator1 = new global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecorator(textShapeField1, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopCenter, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(textDecorator1);
			global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField buttonShapeField2 = global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindShapeField(shapeFields, "ExpandCollapse");
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator expandCollapseButtonDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ExpandCollapseDecorator(this.Store, (global::Microsoft.VisualStudio.Modeling.Diagrams.ToggleButtonField)buttonShapeField2, global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeDecoratorPosition.InnerTopRight, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(expandCollapseButtonDecorator);
		}

		/// <summary>
		/// Specialize BoundsFixup. Repositions the host shapes of any decorators that require a host.
		/// </summary>
		/// <param name="fixupState">State of the fixup iteration</param>
		/// <param name="iteration">Integer precisely describing the current fixup iteration, starting at 0.</param>
		/// <param name="createdDuringViewFixup">
		///	True if this shape was created during view fixup.
		/// </param>
		public override void OnBoundsFixup(global::Microsoft.VisualStudio.Modeling.Diagrams.BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);

			if (iteration == 0)
			{
				// Reconfigure decorator host shapes
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}

		/// <summary>
		/// Overridden property to indicate whether the shape should display a header
		/// when it has only a single compartment mapping.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				return true;
			}
		}
		#endregion

		#region mapping methods
		/// <summary>
		/// Overridden method to provide compartment descriptions for this shape
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (PersistentRootObjectShape.compartmentDescriptions == null)
			{
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription[] baseCompartmentDescriptions = base.GetCompartmentDescriptions();
				int baseCompartmentDescriptionCount = 0;
				if (baseCompartmentDescriptions != null)
				{
					baseCompartmentDescriptionCount = baseCompartmentDescriptions.Length;
				}
				PersistentRootObjectShape.compartmentDescriptions = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription[2 + baseCompartmentDescriptionCount];
				if (baseCompartmentDescriptions != null)
				{
					baseCompartmentDescriptions.CopyTo(PersistentRootObjectShape.compartmentDescriptions, 0);
				}
				// Define properties compartment description.
				string propertiesCompId = "PropertiesCompartment";
				string propertiesCompTitle = dratenixDomainModel.SingletonResourceManager.GetString("PersistentRootObjectShapePropertiesCompartmentTitle");
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription propertiesCompDesc = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription(
					propertiesCompId,
					propertiesCompTitle,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White),
					false,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightSteelBlue),
					false,
					null,
					null,
					false);
				PersistentRootObjectShape.compartmentDescriptions[baseCompartmentDescriptionCount] = propertiesCompDesc;


				// Define methods compartment description.
				string methodsCompId = "MethodsCompartment";
				string methodsCompTitle = dratenixDomainModel.SingletonResourceManager.GetString("PersistentRootObjectShapeMethodsCompartmentTitle");
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentDescription methodsCompDesc = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentDescription(
					methodsCompId,
					methodsCompTitle,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.White),
					false,
					global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightSteelBlue),
					false,
					null,
					null,
					false);
				PersistentRootObjectShape.compartmentDescriptions[baseCompartmentDescriptionCount + 1] = methodsCompDesc;
			}
			return PersistentRootObjectShape.compartmentDescriptions;
		}

		/// <summary>
		/// Overridden method to provide compartment mappings for this shape
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			if (melType == null)
			{
				throw new global::System.ArgumentNullException("melType");
			}

			if (PersistentRootObjectShape.compartmentMappings == null)
			{
				// Initialize mapping dictionary
				PersistentRootObjectShape.compartmentMappings = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[]>();

				// Get mappings for base shape
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] baseCompartmentMapping = base.GetCompartmentMappings(typeof(global::dratenix.Dsl.PersistentRootObject));
				int baseCompartmentMappingCount = 0;
				if (baseCompartmentMapping != null)
				{
					baseCompartmentMappingCount = baseCompartmentMapping.Length;
				}

				// Create mapping array
				global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] compartmentMapping = new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[2 + baseCompartmentMappingCount];
				if (baseCompartmentMapping != null)
				{
					baseCompartmentMapping.CopyTo(compartmentMapping, 0);
				}

				// Add mappings for properties compartment
				compartmentMapping[baseCompartmentMappingCount] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping(
					"PropertiesCompartment",
					global::dratenix.Dsl.Property.NameAndTypeDomainPropertyId,
					global::dratenix.Dsl.Property.DomainClassId,
					new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromPersistentRootObjectForPropertiesCompartment),
					null,
					null,
					null);

				// Add mappings for methods compartment
				compartmentMapping[baseCompartmentMappingCount + 1] = new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListCompartmentMapping(
					"MethodsCompartment",
					global::dratenix.Dsl.NamedElement.NameDomainPropertyId,
					global::dratenix.Dsl.Method.DomainClassId,
					new global::Microsoft.VisualStudio.Modeling.Diagrams.ElementListGetter(GetElementsFromPersistentRootObjectForMethodsCompartment),
					null,
					null,
					null);

				// Add item to dictionary
				PersistentRootObjectShape.compartmentMappings.Add(typeof(global::dratenix.Dsl.PersistentRootObject), compartmentMapping);
			}
			global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] cachedCompartmentMapping;
			if (PersistentRootObjectShape.compartmentMappings.TryGetValue(melType, out cachedCompartmentMapping))
			{
				// Found exact match
				return cachedCompartmentMapping;
			}
			else
			{
				// Find closest superclass of melType that has shape mappings
				global::System.Type superClass = null;
				foreach (global::System.Type scannedType in PersistentRootObjectShape.compartmentMappings.Keys) // Scan dictionary
				{
					if (scannedType.IsAssignableFrom(melType))  // Is this a superclass?
					{
						if (superClass == null || superClass.IsAssignableFrom(scannedType))  // Is it the closest so far?
						{
							superClass = scannedType;
						}
					}
				}
				if (superClass != null)
				{
					return PersistentRootObjectShape.compartmentMappings[superClass];
				}
			}
			return new global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping[] { };
		}
		internal static global::System.Collections.IList GetElementsFromPersistentRootObjectForPropertiesCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::dratenix.Dsl.PersistentObjectBase modelElement = (global::dratenix.Dsl.PersistentObjectBase)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::dratenix.Dsl.Property> list = modelElement.Properties;
			return (global::System.Collections.IList)list
				;
		}
		internal static global::System.Collections.IList GetElementsFromPersistentRootObjectForMethodsCompartment(global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::dratenix.Dsl.PersistentObjectBase modelElement = (global::dratenix.Dsl.PersistentObjectBase)element;
			global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::dratenix.Dsl.Method> list = modelElement.Methods;
			return (global::System.Collections.IList)list
				;
		}
		#endregion
	}
	#endregion

	#region AssociationConnector

	/// <summary>
	/// The context that the AssociationConnector is used in.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.AssociationConnector.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.AssociationConnector.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("78b2e4c7-05df-43cf-af5e-4f8713454229")]
	public class AssociationConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
		#region Static fields
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		private static global::System.EventHandler decoratorsInitializedHandler;
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="AssociationConnector"/>.
		/// </summary>
		/// <param name="store">The <see cref="global::Microsoft.VisualStudio.Modeling.Store"/> where the new element is to be created.</param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		public AssociationConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			// Delegate to constructor with Partition argument.
			: this((store != null ? store.DefaultPartitionForClass(AssociationConnector.DomainClassId) : null), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="AssociationConnector"/>.
		/// </summary>
		/// <param name="partition">
		/// The <see cref="global::Microsoft.VisualStudio.Modeling.Partition"/> where the new element is to be created.
		/// </param>
		/// <param name="propertyAssignments">New element property assignments.</param>
		/// <remarks>
		/// Normally, clients should use a constructor without the partition specified.
		/// </remarks>
		public AssociationConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// DomainClass id.
		/// </summary>
		public static new readonly global::System.Guid DomainClassId = new global::System.Guid(0x78b2e4c7, 0x05df, 0x43cf, 0xaf, 0x5e, 0x4f, 0x87, 0x13, 0x45, 0x42, 0x29);
		#endregion

		#region ClassStyleSet initialization
		/// <summary>
		/// Override method to supply the class's StyleSet through the ClassStyleSet property. Uses the protected method <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.CreateClassStyleSet"/>, which
		/// performs class style initialization and all the associated style initialization virtual methods.
		/// </summary>
		/// <seealso cref="InitializeResources"/>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (AssociationConnector.classStyleSet == null)
				{
					AssociationConnector.classStyleSet = this.CreateClassStyleSet();
				}
				return AssociationConnector.classStyleSet;
			}
		}
		#endregion

		#region ShapeFields handling
		/// <summary>
		/// Override method to supply ShapeFields through the ShapeFields property. Uses the protected method <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.CreateShapeFields"/>, which
		/// sets up the ShapeFields, but doesn't do any styles or decorator initialization.
		/// </summary>
		/// <seealso cref="InitializeShapeFields"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (AssociationConnector.shapeFields == null)
				{
					AssociationConnector.shapeFields = this.CreateShapeFields();
				}
				return AssociationConnector.shapeFields;
			}
		}
		#endregion

		#region Decorators handling
		/// <summary>
		/// Raised after Decorators are initialized
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized
		{
			add
			{
				global::System.EventHandler handler;
				global::System.EventHandler oldEvent = AssociationConnector.decoratorsInitializedHandler;
				do
				{
					handler = oldEvent;
					global::System.EventHandler handler2 = (global::System.EventHandler)global::System.Delegate.Combine(handler, value);
					oldEvent = global::System.Threading.Interlocked.CompareExchange(ref AssociationConnector.decoratorsInitializedHandler, handler2, handler);
				}
				while (oldEvent != handler);
			}
			remove
			{
				global::System.EventHandler handler;
				global::System.EventHandler oldEvent = AssociationConnector.decoratorsInitializedHandler;
				do
				{
					handler = oldEvent;
					global::System.EventHandler handler2 = (global::System.EventHandler)global::System.Delegate.Remove(handler, value);
					oldEvent = global::System.Threading.Interlocked.CompareExchange(ref AssociationConnector.decoratorsInitializedHandler, handler2, handler);
				}
				while (oldEvent != handler);
			}
		}
		/// <summary>
		/// Override method to supply Decorators through the Decorators property. Uses the protected method <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.CreateDecorators"/>,
		/// performs style and shape field initialization and all the associated virtual methods.
		/// </summary>
		/// <seealso cref="InitializeDecorators"/>
		/// <seealso cref="InitializeShapeFields"/>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (AssociationConnector.decorators == null)
				{
					AssociationConnector.decorators = base.CreateDecorators();

					// Raise the DecoratorsInitialized event
					if (AssociationConnector.decoratorsInitializedHandler != null)
					{
						AssociationConnector.decoratorsInitializedHandler(this, global::System.EventArgs.Empty);
					}
				}
				return AssociationConnector.decorators;
			}
		}

		/// <summary>
		/// Returns a decorator with the specified name.
		/// </summary>
		/// <param name="decoratorName">The name of the decorator to return</param>
		/// <returns>A <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator"/> with the given name</returns>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindAssociationConnectorDecorator(string decoratorName)
		{
			if (AssociationConnector.decorators == null)
			{
				return null;
			}

			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(AssociationConnector.decorators, decoratorName);
		}
		#endregion

		#region Decorators initialization
		/// <summary>
		/// Configures host shapes for decorators. Overrides <see cref="global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.OnInitialize"/>
		/// </summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#endregion

		#region Shape initialization
		/// <summary>
		/// Create ShapeFields for this shape. Any necessary parameters are passed
		/// to constructors for ShapeField. ConfigureAppearance and ConfigureBehavior
		/// methods customize this and elements of this shape.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			base.InitializeShapeFields(shapeFields);
		}
		/// <summary>
		/// Create Decorators for this shape. Any necessary parameters are passed to
		/// constructors for the Decorator.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			#region SourceRoleName Decorator

			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textFieldSourceRoleName = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("SourceRoleName");
			textFieldSourceRoleName.DefaultText = string.Empty;
			textFieldSourceRoleName.DefaultFocusable = true;
			textFieldSourceRoleName.DefaultAutoSize = true;
			textFieldSourceRoleName.AnchoringBehavior.MinimumHeightInLines = 1;
			textFieldSourceRoleName.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textFieldSourceRoleName.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decoratorSourceRoleName = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(textFieldSourceRoleName, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.SourceTop, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decoratorSourceRoleName);

			#endregion
			#region SourceMultiplicity Decorator

			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textFieldSourceMultiplicityField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("SourceMultiplicity");
			textFieldSourceMultiplicityField.DefaultText = string.Empty;
			textFieldSourceMultiplicityField.DefaultFocusable = true;
			textFieldSourceMultiplicityField.DefaultAutoSize = true;
			textFieldSourceMultiplicityField.AnchoringBehavior.MinimumHeightInLines = 1;
			textFieldSourceMultiplicityField.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textFieldSourceMultiplicityField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decoratorSourceMultiplicityField = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(textFieldSourceMultiplicityField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.SourceBottom, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decoratorSourceMultiplicityField);

			#endregion
			#region TargetMultiplicity Decorator

			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textFieldTargetMultiplicity = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TargetMultiplicity");
			textFieldTargetMultiplicity.DefaultText = string.Empty;
			textFieldTargetMultiplicity.DefaultFocusable = true;
			textFieldTargetMultiplicity.DefaultAutoSize = true;
			textFieldTargetMultiplicity.AnchoringBehavior.MinimumHeightInLines = 1;
			textFieldTargetMultiplicity.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textFieldTargetMultiplicity.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decoratorTargetMultiplicity = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(textFieldTargetMultiplicity, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.TargetBottom, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decoratorTargetMultiplicity);

			#endregion
			#region TargetRoleName Decorator

			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField textFieldTargetRoleName = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TargetRoleName");
			textFieldTargetRoleName.DefaultText = string.Empty;
			textFieldTargetRoleName.DefaultFocusable = true;
			textFieldTargetRoleName.DefaultAutoSize = true;
			textFieldTargetRoleName.AnchoringBehavior.MinimumHeightInLines = 1;
			textFieldTargetRoleName.AnchoringBehavior.MinimumWidthInCharacters = 1;
			textFieldTargetRoleName.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decoratorTargetRoleName = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(textFieldTargetRoleName, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.TargetTop, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(decoratorTargetRoleName);

			#endregion
		}
		#endregion
	}
	#endregion
}
#pragma warning restore 1591
