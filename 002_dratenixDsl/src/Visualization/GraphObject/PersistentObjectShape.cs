using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace dratenix.Dsl
{
	/// <summary>
	/// A Shape containing a name, representing a persistent object in a class model.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("a3796b5e-874b-4d87-a80d-f97354b44603")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.PersistentObjectShape.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.PersistentObjectShape.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	public class PersistentObjectShape : DslDiagrams::CompartmentShape
	{
		#region Constructors, domain class Id
		/// <summary>
		/// The DomainClass ID for this class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xa3796b5e, 0x874b, 0x4d87, 0xa8, 0x0d, 0xf9, 0x73, 0x54, 0xb4, 0x46, 0x03);

		/// <summary>
		/// Initializes a new instance of <see cref="PersistentObjectShape"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		/// <remarks>If the 'store' parameter is null, then '<paramref name="propertyAssignments"/>' must
		/// contain a value for the '<see cref="DslModeling::ModelElement.PartitionId"/>' property.</remarks>
		public PersistentObjectShape(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// Initializes a new instance of <see cref="PersistentObjectShape"/>.
		/// </summary>
		/// <param name="partition">DslModeling::Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		/// <remarks>If the 'store' parameter is null, then '<paramref name="propertyAssignments"/>' must
		/// contain a value for the '<see cref="DslModeling::ModelElement.PartitionId"/>' property.</remarks>
		public PersistentObjectShape(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Public properties
		#region Style set overrides
		/// <summary>
		/// Static cache shared by all instances. The null check below takes no lock, so two threads
		/// may each build a set, and the last write wins.
		/// </summary>
		private static DslDiagrams::StyleSet classStyleSet = null;
		/// <summary>
		/// Returns the class style set for this class.
		/// </summary>
		protected override DslDiagrams::StyleSet ClassStyleSet
		{
			get
			{
				if(classStyleSet == null)
				{
					classStyleSet = this.CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
		#region Shape field overrides
		/// <summary>
		/// Static and lazily built like classStyleSet, so every instance shares one field list.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields = null;
		/// <summary>
		/// Returns the list of shape fields for this class.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::ShapeField> ShapeFields
		{
			get
			{
				if(shapeFields == null)
				{
					shapeFields = this.CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
		#region Decorator overrides
		/// <summary>
		/// Static, so one decorator list serves every PersistentObjectShape. The first instance to
		/// read Decorators builds it.
		/// </summary>
		private static global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators = null;
		private static System.EventHandler decoratorsInitializedEvent;

		/// <summary>
		/// Notifies all interested parties when the Decorators list has been initialized.
		/// </summary>
		public static event System.EventHandler DecoratorsInitialized
		{
			add
			{
				System.EventHandler handler;
				do
				{
					handler = decoratorsInitializedEvent;
					System.EventHandler newHandler = System.Delegate.Combine(handler, value) as System.EventHandler;
					// Retries whenever another thread changed the handler list between the read
					// above and this exchange, so no concurrent add is lost. The list is never
					// locked.
					if (System.Threading.Interlocked.CompareExchange(ref decoratorsInitializedEvent, newHandler, handler) == handler)
					{
						break;
					}
				}
				while (true);
			}
			remove
			{
				System.EventHandler handler;
				do
				{
					handler = decoratorsInitializedEvent;
					System.EventHandler newHandler = System.Delegate.Remove(handler, value) as System.EventHandler;
					if (System.Threading.Interlocked.CompareExchange(ref decoratorsInitializedEvent, newHandler, handler) == handler)
					{
						break;
					}
				}
				while (true);
			}
		}

		/// <summary>
		/// Returns the list of decorators for this class.
		/// </summary>
		public override global::System.Collections.Generic.IList<DslDiagrams::Decorator> Decorators
		{
			get
			{
				if(decorators == null)
				{
					decorators = base.CreateDecorators();

					// Fire event.
					if (decoratorsInitializedEvent != null)
					{
						// Fires only on the first read of Decorators, with that first instance as
						// sender. Handlers added after the list exists are never called.
						decoratorsInitializedEvent(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}

		/// <summary>
		/// Find the decorator for this class with the supplied name.
		/// </summary>
		/// <param name="decoratorName">The name of the decorator.</param>
		/// <returns>Returns the decorator if found, or null otherwise.</returns>
		public static DslDiagrams::Decorator FindPersistentObjectShapeDecorator(string decoratorName)
		{
			// Returns null until some instance has read Decorators, even when the name is valid.
			if (PersistentObjectShape.decorators == null)
			{
				return null;
			}
			else
			{
				return DslDiagrams::ShapeElement.FindDecorator(PersistentObjectShape.decorators, decoratorName);
			}
		}
		#endregion
		/// <summary>
		/// Called once the full tree of shapes is in place.
		/// </summary>
		/// <remarks>
		/// This implementation recreates the host shape of each decorator.
		/// <seealso cref="DslDiagrams::Decorator.RequiresHost" />
		/// <seealso cref="DslDiagrams::Decorator.ConfigureHostShape(DslDiagrams::ShapeElement)" />
		/// </remarks>
		public override void OnInitialize()
        {
			// The base runs first, so the shape tree is complete before decorator hosts are
			// configured against this shape.
			base.OnInitialize();
			// Reading Decorators here builds the shared list if no instance has done so yet.
			foreach (DslDiagrams::Decorator decorator in Decorators)
			{
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
		#region Default size override
		/// <summary>
		/// Default size of the shape, in inches
		/// </summary>
		public override DslDiagrams::SizeD DefaultSize
		{
			get
			{
				// Width 1.5 and height 0.5, in inches.
				return new DslDiagrams::SizeD(1.5, 0.5);
			}
		}
		#endregion
		#region Initialization overrides
		/// <summary>
		/// Initializes any graphics resources that are
		/// specific to this instance.
		/// </summary>
		/// <param name="classStyleSet">The <see cref="DslDiagrams::StyleSet"/> for this instance.</param>
		/// <remarks>
		/// <para>Initializes 'shapeOutline'
		/// pen and 'shapeBackground' brush resources.</para>
		/// <para><see cref = "DslDiagrams::DiagramPens.ShapeOutline"/>
		/// <br><see cref = "DslDiagrams::DiagramBrushes.ShapeBackground"/>
		/// <br>Shape Resources</br>
		/// </br>
		/// </para>
		/// </remarks>
		protected override void InitializeResources(DslDiagrams::StyleSet classStyleSet)
		{
			base.InitializeResources(classStyleSet);
			DslDiagrams::PenSettings linePenSettings = new DslDiagrams::PenSettings();
			linePenSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gray);
			// The width is in diagram units, the same units as DefaultSize.
			linePenSettings.Width = 0.025f;
			// Changes the class style set, which the static cache shares with every instance.
			classStyleSet.OverridePen( DslDiagrams::DiagramPens.ShapeOutline, linePenSettings );
			DslDiagrams::BrushSettings backgroundBrushSettings = new DslDiagrams::BrushSettings();
			backgroundBrushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.LightSteelBlue);
			classStyleSet.OverrideBrush(DslDiagrams::DiagramBrushes.ShapeBackground, backgroundBrushSettings );
		}
		#endregion
		#region GradientBackground Overrides
		/// <summary>
		/// Allow gradiant background
		/// </summary>
		public override bool HasBackgroundGradient
		{
			get { return true; }
		}
		/// <summary>
		/// Return horizontal gradient mode for background gradient
		/// </summary>
		public override global::System.Drawing.Drawing2D.LinearGradientMode BackgroundGradientMode
		{
			// Horizontal mode runs the gradient from left to right.
			get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; }
		}
		#endregion
		#region ShapeGeometry override
		/// <summary>
		/// Return the ShapeGeometry for this ShapeElement
		/// </summary>
		public override DslDiagrams::ShapeGeometry ShapeGeometry
		{
			get
			{
				// Drawn as a rounded rectangle.
				return DslDiagrams::ShapeGeometries.RoundedRectangle;
			}
		}
		#endregion
		#endregion
		
		#region Shape field initialization, Decorators
		/// <summary>
		/// Initializes the fields presented by the shape.
		/// </summary>
		/// <remarks>This method is called on construction of the shape and
		/// must not be called again. This implementation recreates any
		/// shape fields specified in the shape map. After all the shape
		/// fields are created, they are initialized by calling InitializeShapeFields
		/// on all base types. This populates the collection. The PopulateShapeFields and
		/// FinishInitializingShapeFields
		/// methods should not, under normal circumstances, be overridden in user code.</remarks>
		/// <param name="shapeFields">Empty list to be populated with
		/// instances of <see cref="DslDiagrams::ShapeField" />.</param>
		/// <seealso cref="DslDiagrams::ShapeField" />
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields)
		{
			// Base fields go in first, so this class's fields follow them in the shared list.
			base.InitializeShapeFields(shapeFields);
			// "Name" is the key that InitializeDecorators uses to find this field.
			DslDiagrams::TextField nameField = new DslDiagrams::TextField("Name");
			nameField.DefaultText = dratenixDomainModel.SingletonResourceManager.GetString("PersistentObjectShapeNameDefaultText");
			// The name text can take focus. The chevron button below cannot.
			nameField.DefaultFocusable = true;
			nameField.DefaultAutoSize = true;
			// Auto-sizing keeps at least one line of height and one character of width.
			nameField.AnchoringBehavior.MinimumHeightInLines = 1D;
			nameField.AnchoringBehavior.MinimumWidthInCharacters = 1D;
			nameField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(nameField);
			// "ExpandCollapse" is the key that InitializeDecorators uses to find this field.
			DslDiagrams::ChevronButtonField chevronBtnField = new DslDiagrams::ChevronButtonField("ExpandCollapse");
			// The chevron reacts to clicks, but it can never be selected or focused on its own.
			chevronBtnField.DefaultSelectable = false;
			chevronBtnField.DefaultFocusable = false;
			shapeFields.Add(chevronBtnField);
		}
		/// <summary>
		/// Attaches decorator shapes to the shape. Each decorator added to this shape must call InitializeDecorator.
		/// This method is called from the base class's InitializeShapeFields method.
		/// </summary>
		/// <param name="shapeFields">Dictionary that stores each shape field's fully qualified Name.</param>
		/// <param name="decorators">List to be populated with instances of <see cref="DslDiagrams::Decorator" />.</param>
		/// <remarks>This method is called on construction of the shape and
		/// must not be called again. All desired instances of <see cref="DslDiagrams::Decorator" /> should
		/// be created, and then added to the decorators collection.</remarks>
		/// <seealso cref="DslDiagrams::Decorator" />
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<DslDiagrams::ShapeField> shapeFields, global::System.Collections.Generic.IList<DslDiagrams::Decorator> decorators)
		{
			base.InitializeDecorators(shapeFields, decorators);
			// Looks fields up by the names given in InitializeShapeFields, so the strings "Name"
			// and "ExpandCollapse" must stay in step with it.
			DslDiagrams::ShapeField nameShapeField = DslDiagrams::ShapeElement.FindShapeField(shapeFields, "Name");
			DslDiagrams::Decorator nameDecorator = new DslDiagrams::ShapeDecorator(nameShapeField, DslDiagrams::ShapeDecoratorPosition.InnerTopCenter, DslDiagrams::PointD.Empty);
			decorators.Add(nameDecorator);
			DslDiagrams::ShapeField ecbField = DslDiagrams::ShapeElement.FindShapeField(shapeFields, "ExpandCollapse");
			// The cast needs the "ExpandCollapse" field to be a ToggleButtonField, which the
			// ChevronButtonField added in InitializeShapeFields supplies.
			DslDiagrams::Decorator ecbDecorator = new DslDiagrams::ExpandCollapseDecorator(this.Store, (DslDiagrams::ToggleButtonField)ecbField, DslDiagrams::ShapeDecoratorPosition.InnerTopRight, DslDiagrams::PointD.Empty);
			decorators.Add(ecbDecorator);
		}
		#endregion
		
		#region Fixup
		/// <summary>
		/// Called by the Diagram Framework when the bounds of the shape change.
		/// </summary>
		/// <param name="fixupState">None</param>
		/// <param name="iteration">zero-based number representing the pass through the OnBoundsFixup method.
		/// This can be used to control logic for fixups that should only be executed once after the bounds have
		/// changed (zero), versus logic that should be executed multiple times during the fixup pass (greater than 0).</param>
		/// <param name="createdDuringViewFixup">If true, the fixup is occurring right after the diagram was created.</param>
		public override void OnBoundsFixup(DslDiagrams::BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
			base.OnBoundsFixup(fixupState, iteration, createdDuringViewFixup);
			// Repositions hosted decorators once per bounds change. Later passes of the same fixup
			// skip it.
			if (iteration == 0)
			{
				foreach (DslDiagrams::Decorator decorator in Decorators)
				{
					if (decorator.RequiresHost)
					{
						decorator.RepositionHostShape(decorator.GetHostShape(this));
					}
				}
			}
		}
		#endregion

		#region Compartment overrides
		/// <summary>
		/// The single compartment header box is visible if its contents
		/// are not null or empty.
		/// </summary>
		public override bool IsSingleCompartmentHeaderVisible
		{
			get
			{
				// Always true, whatever the header holds.
				return true;
			}
		}
		
		private static DslDiagrams::CompartmentDescription[] compartmentDescriptions;
		/// <summary>
		/// Returns the list of list compartment descriptions for this shape, specifying
		/// the names, titles and guid Ids of each compartment.
		/// Should not be called except by the DiagramFramework.
		/// </summary>
		/// <returns>Returns list of list compartment descriptions for this shape.</returns>
		public override DslDiagrams::CompartmentDescription[] GetCompartmentDescriptions()
		{
			if (compartmentDescriptions == null)
			{
				DslDiagrams::CompartmentDescription[] baseDescriptions = base.GetCompartmentDescriptions();
				int baseDescriptionsLength = 0;
				if (baseDescriptions != null)
				{
					baseDescriptionsLength = baseDescriptions.Length;
				}
				// Base descriptions come first, then this class's two. With no base descriptions,
				// Properties sits at index 0 and Methods at 1. With 2, they sit at 2 and 3. The
				// array's element type is ElementListCompartmentDescription, so any base entry of
				// another description type makes the copy below throw.
				compartmentDescriptions = new DslDiagrams::ElementListCompartmentDescription[2 + baseDescriptionsLength];
				if (baseDescriptions != null)
				{
					baseDescriptions.CopyTo(compartmentDescriptions, 0);
				}
				string _PropertiesCompartmentTitle = dratenixDomainModel.SingletonResourceManager.GetString("PersistentObjectShapePropertiesCompartmentTitle");
				// The name "PropertiesCompartment" must match the mapping name in
				// GetCompartmentMappings, or the compartment gets no list.
				DslDiagrams::ElementListCompartmentDescription _PropertiesCompartmentDesc = new DslDiagrams::ElementListCompartmentDescription("PropertiesCompartment", _PropertiesCompartmentTitle, System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White), false, System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightSteelBlue), false, null, null, false);
				compartmentDescriptions[baseDescriptionsLength] = _PropertiesCompartmentDesc;
				string _MethodsCompartmentTitle = dratenixDomainModel.SingletonResourceManager.GetString("PersistentObjectShapeMethodsCompartmentTitle");
				// The name "MethodsCompartment" must match its mapping name as well.
				DslDiagrams::ElementListCompartmentDescription _MethodsCompartmentDesc = new DslDiagrams::ElementListCompartmentDescription("MethodsCompartment", _MethodsCompartmentTitle, System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White), false, System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.LightSteelBlue), false, null, null, false);
				compartmentDescriptions[baseDescriptionsLength + 1] = _MethodsCompartmentDesc;
			}
			return compartmentDescriptions;
		}
		private static global::System.Collections.Generic.Dictionary<global::System.Type, DslDiagrams::CompartmentMapping[]> compartmentMappings;

		/// <summary>
		/// Gets a list of compartment information that determines
		/// how and which list is displayed in the specified list compartment.
		/// </summary>
		/// <param name="melType">Type of the ModelElement linked to this presentation element.</param>
		/// <returns>Lists of compartment information.</returns>
		/// <remarks>
		/// <para>Directly calling this method causes the diagram to initialize itself, violating the
		/// <seealso cref="DslDiagrams::ShapeElement.OnInitialize">OnInitialize</seealso> constraint.</para>
		/// </remarks>
		/// <exception cref="global::System.ArgumentNullException">When melType is null.</exception>
		protected override DslDiagrams::CompartmentMapping[] GetCompartmentMappings(global::System.Type melType)
		{
			if (melType == null)
			{
				throw new global::System.ArgumentNullException("melType");
			}
			// Filled once for the whole class, without locking, on the first call with any
			// melType.
			if (compartmentMappings == null)
			{
				compartmentMappings = new System.Collections.Generic.Dictionary<System.Type, DslDiagrams::CompartmentMapping[]>();
				// Grab the mappings from the base class
				DslDiagrams::CompartmentMapping[] persistentObjectDomainClassMappings = base.GetCompartmentMappings(typeof(global::dratenix.Dsl.PersistentObject));
				int persistentObjectDomainClassMappingsLength = 0;
				if (persistentObjectDomainClassMappings != null)
				{
					persistentObjectDomainClassMappingsLength = persistentObjectDomainClassMappings.Length;
				}
				// allocate array to hold default and all mappings
				DslDiagrams::CompartmentMapping[] persistentObjectDomainClassPropertiesCompartmentMapping = new DslDiagrams::CompartmentMapping[2 + persistentObjectDomainClassMappingsLength];
				if (persistentObjectDomainClassMappings != null)
				{
					persistentObjectDomainClassMappings.CopyTo(persistentObjectDomainClassPropertiesCompartmentMapping, 0);
				}
				persistentObjectDomainClassPropertiesCompartmentMapping[persistentObjectDomainClassMappingsLength] = new DslDiagrams::ElementListCompartmentMapping("PropertiesCompartment", global::dratenix.Dsl.Property.NameAndTypeDomainPropertyId, global::dratenix.Dsl.Property.DomainClassId, new DslDiagrams::ElementListGetter(GetElementsFromPersistentObjectForPropertiesCompartment), null, null, null);
				persistentObjectDomainClassPropertiesCompartmentMapping[persistentObjectDomainClassMappingsLength + 1] = new DslDiagrams::ElementListCompartmentMapping("MethodsCompartment", global::dratenix.Dsl.NamedElement.NameDomainPropertyId, global::dratenix.Dsl.Method.DomainClassId, new DslDiagrams::ElementListGetter(GetElementsFromPersistentObjectForMethodsCompartment), null, null, null);
				// Only PersistentObject is registered. Any other type is resolved by the ancestor
				// search below.
				compartmentMappings.Add(typeof(global::dratenix.Dsl.PersistentObject), persistentObjectDomainClassPropertiesCompartmentMapping);
			}
			DslDiagrams::CompartmentMapping[] compartmentMapping;
			if (compartmentMappings.TryGetValue(melType, out compartmentMapping))
			{
				return compartmentMapping;
			}
			// We want to return the compartment mappings for the most specific type, 
			// e.g. if the melType is Bar and the compartment mappings contains Foo and Bar
			// then we want Bar's mapping and not Foo's mapping.
			global::System.Type bestMatch = null;
			// Keeps the most derived registered type that melType can be assigned to. Each
			// candidate replaces bestMatch only when it derives from the current bestMatch.
			foreach (global::System.Type type in compartmentMappings.Keys)
			{
				if (type.IsAssignableFrom(melType))
				{
					if ((bestMatch == null) || bestMatch.IsAssignableFrom(type))
					{
						bestMatch = type;
					}
				}
			}
			if (bestMatch != null)
			{
				return compartmentMappings[bestMatch];
			}
			else
			{
				// A type with no registered ancestor gets an empty array, not null.
				return new DslDiagrams::CompartmentMapping[] { };
			}
		}
		internal static global::System.Collections.IList GetElementsFromPersistentObjectForPropertiesCompartment(DslModeling::ModelElement element)
		{
			// The cast throws for any element that is not a PersistentObjectBase. The mapping
			// registers this getter only for PersistentObject.
			return ((global::dratenix.Dsl.PersistentObjectBase)(element)).Properties;
		}
		internal static global::System.Collections.IList GetElementsFromPersistentObjectForMethodsCompartment(DslModeling::ModelElement element)
		{
			// Same cast rule as the properties getter.
			return ((global::dratenix.Dsl.PersistentObjectBase)(element)).Methods;
		}
		#endregion

	}
}
