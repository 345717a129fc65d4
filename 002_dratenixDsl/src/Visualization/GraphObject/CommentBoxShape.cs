using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace dratenix.Dsl
{
	/// <summary>
	/// A Shape represents a comment in a class model.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5fb7d9d3-f89f-496c-aa31-0827b8392e9d")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("dratenix.Dsl.CommentBoxShape.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("dratenix.Dsl.CommentBoxShape.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	public class CommentBoxShape : DslDiagrams::NodeShape
	{
		#region Constructors, domain class Id
		/// <summary>
		/// The DomainClass ID for this class.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x5fb7d9d3, 0xf89f, 0x496c, 0xaa, 0x31, 0x08, 0x27, 0xb8, 0x39, 0x2e, 0x9d);

		/// <summary>
		/// Initializes a new instance of <see cref="CommentBoxShape"/>.
		/// </summary>
		/// <param name="store">Store where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		/// <remarks>If the 'store' parameter is null, then '<paramref name="propertyAssignments"/>' must
		/// contain a value for the '<see cref="DslModeling::ModelElement.PartitionId"/>' property.</remarks>
		public CommentBoxShape(DslModeling::Store store, params DslModeling::PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// Initializes a new instance of <see cref="CommentBoxShape"/>.
		/// </summary>
		/// <param name="partition">DslModeling::Partition where the element is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		/// <remarks>If the 'store' parameter is null, then '<paramref name="propertyAssignments"/>' must
		/// contain a value for the '<see cref="DslModeling::ModelElement.PartitionId"/>' property.</remarks>
		public CommentBoxShape(DslModeling::Partition partition, params DslModeling::PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		
		#region Public properties
		#region Style set overrides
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
		public static DslDiagrams::Decorator FindCommentBoxShapeDecorator(string decoratorName)
		{
			if (CommentBoxShape.decorators == null)
			{
				return null;
			}
			else
			{
				return DslDiagrams::ShapeElement.FindDecorator(CommentBoxShape.decorators, decoratorName);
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
			base.OnInitialize();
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
				return new DslDiagrams::SizeD(1.5, 0.3);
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
			DslDiagrams::PenSettings penSettings = new DslDiagrams::PenSettings();
			penSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Brown);
			classStyleSet.OverridePen( DslDiagrams::DiagramPens.ShapeOutline, penSettings );
			DslDiagrams::BrushSettings brushSettings = new DslDiagrams::BrushSettings();
			brushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Khaki);
			classStyleSet.OverrideBrush(DslDiagrams::DiagramBrushes.ShapeBackground, brushSettings );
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
			get { return global::System.Drawing.Drawing2D.LinearGradientMode.Horizontal; }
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
			base.InitializeShapeFields(shapeFields);
			DslDiagrams::TextField myCommentTextField = new DslDiagrams::TextField("MyComment");
			myCommentTextField.DefaultText = dratenixDomainModel.SingletonResourceManager.GetString("CommentBoxShapeMyCommentDefaultText");
			myCommentTextField.DefaultFocusable = true;
			myCommentTextField.DefaultAutoSize = true;
			myCommentTextField.AnchoringBehavior.MinimumHeightInLines = 1D;
			myCommentTextField.AnchoringBehavior.MinimumWidthInCharacters = 1D;
			myCommentTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			shapeFields.Add(myCommentTextField);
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
			DslDiagrams::ShapeField myCommentShapeField = DslDiagrams::ShapeElement.FindShapeField(shapeFields, "MyComment");
			DslDiagrams::Decorator myCommentDecorator = new DslDiagrams::ShapeDecorator(myCommentShapeField, DslDiagrams::ShapeDecoratorPosition.Center, DslDiagrams::PointD.Empty);
			decorators.Add(myCommentDecorator);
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
	}
}
