/*
 * Defines three diagram connector shapes, each a BinaryLinkShape with its own domain class id and
 * resource-based display name and description. Each class keeps its style set, shape fields and
 * decorators in static fields that are filled on first read and then shared by every instance of
 * that class. InitializeResources gives each connector its colour: gray for generalization, brown
 * and dotted for comment, dark blue for containment. InitializeInstanceResources puts a hollow
 * arrow or a filled diamond on one end of a connector. The containment connector also adds four
 * text decorators near its two ends and attaches host-requiring decorators to each new shape in
 * OnInitialize.
 */
#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;

namespace dratenix.Dsl
{
	#region Connectors
	#region GeneralizationConnector

	/// <summary>
	/// GeneralizationConnector shape.
	/// </summary>
	[DisplayNameResource("dratenix.Dsl.GeneralizationConnector.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.GeneralizationConnector.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("35bd02a5-0de7-4c5d-9709-8b8ab65055c4")]
	public class GeneralizationConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
	#region Constructor, domain properties
		/// <summary>
		/// GeneralizationConnector domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x35bd02a5, 0xde7, 0x4c5d, 0x97, 0x9, 0x8b, 0x8a, 0xb6, 0x50, 0x55, 0xc4);
		/// <summary>
		/// GeneralizationConnector Constructor.
		/// </summary>
		public GeneralizationConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// GeneralizationConnector Constructor.
		/// </summary>
		public GeneralizationConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	#endregion

	#region Style set
		/// <summary>
		/// One style set per connector type, shared by every instance; it stays null until
		/// ClassStyleSet is first read.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Gets the style set associated with GeneralizationConnector.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				// The first read builds the style set with CreateClassStyleSet. Every later read,
				// from any instance, returns that same cached object.
				if (classStyleSet == null)
				{
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
	#region Shape fields

		/// <summary>
		/// Cached list of shape fields for the type, shared by all instances. It is built on first
		/// access, like the style set.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Gets the ShapeFields for this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				// Lazy creation: CreateShapeFields runs once, and later reads return the stored
				// list.
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
	#region Decorators
		/// <summary>
		/// Shared decorator list for the type. It is filled only by the Decorators getter, and
		/// FindGeneralizationConnectorDecorator reads it.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Static event raised once per type, right after the decorator list is first built, so
		/// subscribers can adjust the shared decorators. A handler attached after that first build
		/// is never called.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets the Decorators for this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// The null check skips raising the event when nobody subscribed. The sender is
					// whichever instance's read triggered the build.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Find a decorator by name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindGeneralizationConnectorDecorator(string decoratorName)
		{
			// Returns null while no instance has yet read Decorators, even for a name that would
			// later match. A caller running before any connector is drawn gets null.
			if (decorators == null)
			{
				return null;
			}
			// The name lookup itself is handed to ShapeElement.FindDecorator over the shared list.
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
	#endregion
	#region Initialize resources/instance resources
		/// <summary>
		/// Initialize resources shared by all shapes of this type.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base call runs first, so the overrides below replace base defaults rather than
			// being replaced by them.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings decoratorPenSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// The same gray pen serves both the decorator outline and the connection line, so line
			// and arrowhead match.
			decoratorPenSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gray);
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLineDecorator, decoratorPenSettings);
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLine, decoratorPenSettings);
			
			// The brush fills the end decorator, gray to match the pen.
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings decoratorBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			decoratorBrushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Gray);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ConnectionLineDecorator, decoratorBrushSettings);
		}
		/// <summary>
		/// Initialize an instance of the GeneralizationConnector class.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// The first end gets a hollow arrow of 0.1 by 0.1. The other end's decorator is null,
			// so that end shows no symbol.
			base.SetDecorators(global::Microsoft.VisualStudio.Modeling.Diagrams.LinkDecorator.DecoratorHollowArrow, new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.1d, 0.1d), null, new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.1d, 0.1d), false);
		}
	#endregion
	}

	#endregion // GeneralizationConnector
	#region CommentConnector

	/// <summary>
	/// CommentConnector shape.
	/// </summary>
	[DisplayNameResource("dratenix.Dsl.CommentConnector.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.CommentConnector.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("c7051f08-3285-418c-8015-0e81f50c5d74")]
	public class CommentConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
	#region Constructor, domain properties
		/// <summary>
		/// CommentConnector domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xc7051f08, 0x3285, 0x418c, 0x80, 0x15, 0x0e, 0x81, 0xf5, 0x0c, 0x5d, 0x74);
		/// <summary>
		/// CommentConnector Constructor.
		/// </summary>
		public CommentConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// CommentConnector Constructor.
		/// </summary>
		public CommentConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	#endregion

	#region Style set
		/// <summary>
		/// Style set shared by every CommentConnector. It is separate from
		/// GeneralizationConnector's field of the same name because each class declares its own
		/// static.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Gets the style set associated with CommentConnector.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					// Built once on first read and cached for all comment connectors.
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
	#region Shape fields

		/// <summary>
		/// Shape fields for comment connectors, created lazily and shared.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Gets the ShapeFields for this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
	#region Decorators
		/// <summary>
		/// Decorator list for comment connectors. FindCommentConnectorDecorator returns null until
		/// this is filled by a Decorators read.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Raised once, when the comment connector decorator list is first created.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets the Decorators for this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// Called only when there are subscribers, with the triggering instance as
					// sender.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Find a decorator by name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindCommentConnectorDecorator(string decoratorName)
		{
			// Null until any CommentConnector has read Decorators, so an early lookup finds
			// nothing.
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
	#endregion
	#region Initialize resources/instance resources
		/// <summary>
		/// Initialize resources shared by all shapes of this type.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base call runs first so the brown settings below take precedence.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings decoratorPenSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// Brown is set before the decorator pen override, so the end decorator outline is
			// drawn brown.
			decoratorPenSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Brown);
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLineDecorator, decoratorPenSettings);
			// The dash style is set after the first override and before the connection line
			// override, so the line itself is drawn dotted in brown.
			decoratorPenSettings.DashStyle = global::System.Drawing.Drawing2D.DashStyle.Dot;
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLine, decoratorPenSettings);
			
			// Brown brush for filling the connector's end decorators.
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings decoratorBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			decoratorBrushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.Brown);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ConnectionLineDecorator, decoratorBrushSettings);
		}
	#endregion
	#region Default routing style
		/// <summary>
		/// Routing style for connectors.
		/// <seealso cref="Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape"/>
		/// <seealso cref="Microsoft.VisualStudio.Modeling.Diagrams.GeneralConnection.RoutingStyle"/>
		/// </summary>
		[global::System.CLSCompliant(false)]
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle DefaultRoutingStyle
		{
			get
			{
				// Comment connectors always route as a single straight line. The other two
				// connectors do not override DefaultRoutingStyle and keep the base routing.
				return global::Microsoft.VisualStudio.Modeling.Diagrams.GraphObject.VGRoutingStyle.VGRouteStraight;
			}
		}
		#endregion
	}

	#endregion // CommentConnector
	#region ContainmentConnector

	/// <summary>
	/// ContainmentConnector shape.
	/// </summary>
	[DisplayNameResource("dratenix.Dsl.ContainmentConnector.DisplayName", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DescriptionResource("dratenix.Dsl.ContainmentConnector.Description", typeof(global::dratenix.Dsl.dratenixDomainModel), "dratenix.Dsl.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::dratenix.Dsl.dratenixDomainModel))]
	[global::System.CLSCompliant(true)]
	[DomainObjectId("fe836b0e-946c-4de7-9e1a-532d192c5cd9")]
	public class ContainmentConnector : global::Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape
	{
	#region Constructor, domain properties
		/// <summary>
		/// ContainmentConnector domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xfe836b0e, 0x946c, 0x4de7, 0x9e, 0x1a, 0x53, 0x2d, 0x19, 0x2c, 0x5c, 0xd9);
		/// <summary>
		/// ContainmentConnector Constructor.
		/// </summary>
		public ContainmentConnector(global::Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store != null ? store.DefaultPartitionForClass(DomainClassId) : null), propertyAssignments)
		{
		}
		/// <summary>
		/// ContainmentConnector Constructor.
		/// </summary>
		public ContainmentConnector(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
	#endregion

	#region Style set
		/// <summary>
		/// Style set shared by every ContainmentConnector, created on first read.
		/// </summary>
		private static global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet;
		/// <summary>
		/// Gets the style set associated with ContainmentConnector.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet ClassStyleSet
		{
			get
			{
				if (classStyleSet == null)
				{
					// Lazy creation: the first reader builds the style set, and later readers get
					// the cached one.
					classStyleSet = CreateClassStyleSet();
				}
				return classStyleSet;
			}
		}
		#endregion
	#region Shape fields

		/// <summary>
		/// Shared shape field list. InitializeShapeFields below adds nothing beyond the base
		/// fields.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields;
		/// <summary>
		/// Gets the ShapeFields for this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> ShapeFields
		{
			get
			{
				if (shapeFields == null)
				{
					// Created once and reused by all containment connectors.
					shapeFields = CreateShapeFields();
				}
				return shapeFields;
			}
		}
		#endregion
	#region Decorators
		/// <summary>
		/// Shared list that, after InitializeDecorators runs, includes the four text decorators
		/// added below.
		/// </summary>
		private static global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators;
		/// <summary>
		/// Fires once, right after the containment decorator list is first built.
		/// </summary>
		public static event global::System.EventHandler DecoratorsInitialized;
		/// <summary>
		/// Gets the Decorators for this shape type.
		/// </summary>
		public override global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> Decorators
		{
			get
			{
				if (decorators == null)
				{
					decorators = CreateDecorators();
					// The event is raised only when a handler is attached.
					if (DecoratorsInitialized != null)
					{
						DecoratorsInitialized(this, global::System.EventArgs.Empty);
					}
				}
				return decorators;
			}
		}
		/// <summary>
		/// Find a decorator by name.
		/// </summary>
		public static global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator FindContainmentConnectorDecorator(string decoratorName)
		{
			// Gives null until the decorator list exists, so a lookup before any containment
			// connector reads Decorators fails.
			if (decorators == null)
			{
				return null;
			}
			return global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement.FindDecorator(decorators, decoratorName);
		}
	#endregion
	#region Shape initialization
		/// <summary>
		/// Sets up the decorators that need a host shape.
		/// </summary>
		public override void OnInitialize()
		{
			// The base call runs before the loop. Reading this.Decorators in the loop builds the
			// shared list if no instance has done so yet.
			base.OnInitialize();
			foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator decorator in this.Decorators)
			{
				// Only decorators that report RequiresHost are bound. This instance becomes their
				// host, so each connector gets its own binding even though the list is shared.
				if (decorator.RequiresHost)
				{
					decorator.ConfigureHostShape(this);
				}
			}
		}
	#endregion
	#region Initialize resources/instance resources
		/// <summary>
		/// Initialize resources shared by all shapes of this type.
		/// </summary>
		protected override void InitializeResources(global::Microsoft.VisualStudio.Modeling.Diagrams.StyleSet classStyleSet)
		{
			// The base call runs first so the dark blue overrides are the ones left in place.
			base.InitializeResources(classStyleSet);
			global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings decoratorPenSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.PenSettings();
			// Dark blue serves both the decorator outline and the connection line pen.
			decoratorPenSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.DarkBlue);
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLineDecorator, decoratorPenSettings);
			classStyleSet.OverridePen(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramPens.ConnectionLine, decoratorPenSettings);
			
			// Dark blue brush fills the diamond at the connector end.
			global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings decoratorBrushSettings = new global::Microsoft.VisualStudio.Modeling.Diagrams.BrushSettings();
			decoratorBrushSettings.Color = global::System.Drawing.Color.FromKnownColor(global::System.Drawing.KnownColor.DarkBlue);
			classStyleSet.OverrideBrush(global::Microsoft.VisualStudio.Modeling.Diagrams.DiagramBrushes.ConnectionLineDecorator, decoratorBrushSettings);
		}
		/// <summary>
		/// Initialize an instance of the ContainmentConnector class.
		/// </summary>
		protected override void InitializeInstanceResources()
		{
			base.InitializeInstanceResources();
			// A filled diamond of 0.1 by 0.1 goes on the first end. The second end's decorator is
			// null, so it has none.
			base.SetDecorators(global::Microsoft.VisualStudio.Modeling.Diagrams.LinkDecorator.DecoratorFilledDiamond, new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.1d, 0.1d), null, new global::Microsoft.VisualStudio.Modeling.Diagrams.SizeD(0.1d, 0.1d), false);
		}
	#endregion
	#region Initialize shape fields and decorators
		/// <summary>
		/// Initialize shape fields for this shape type.
		/// </summary>
		protected override void InitializeShapeFields(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields)
		{
			// Adds no fields of its own. Text fields for this connector are created inside
			// InitializeDecorators instead.
			base.InitializeShapeFields(shapeFields);
		}
		/// <summary>
		/// Initialize decorators for this shape type.
		/// </summary>
		protected override void InitializeDecorators(global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeField> shapeFields, global::System.Collections.Generic.IList<global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator> decorators)
		{
			// The base decorators come first, then four are appended in this order: source
			// multiplicity, source role name, target multiplicity, target role name.
			base.InitializeDecorators(shapeFields, decorators);
			// The string passed here is the field's name, the identifier that distinguishes this
			// text field from the other three.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField sourceMultiplicityTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("SourceMultiplicity");
			// The default text is empty. Auto-sizing with a minimum of one line and one character
			// keeps a visible area even when the text is empty.
			sourceMultiplicityTextField.DefaultText = string.Empty;
			// Focusable so the text can be selected on the diagram.
			sourceMultiplicityTextField.DefaultFocusable = true;
			sourceMultiplicityTextField.DefaultAutoSize = true;
			sourceMultiplicityTextField.AnchoringBehavior.MinimumHeightInLines = 1d;
			sourceMultiplicityTextField.AnchoringBehavior.MinimumWidthInCharacters = 1d;
			// Marked invisible to accessibility tools.
			sourceMultiplicityTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Placed at the bottom side of the source end with an empty offset, so it sits at the
			// default position for that anchor.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator sourceMultiplicityDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(sourceMultiplicityTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.SourceBottom, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(sourceMultiplicityDecorator);
			// The source role name field has the same settings as the multiplicity field; only its
			// name and its anchor differ.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField sourceRoleNameTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("SourceRoleName");
			sourceRoleNameTextField.DefaultText = string.Empty;
			sourceRoleNameTextField.DefaultFocusable = true;
			sourceRoleNameTextField.DefaultAutoSize = true;
			sourceRoleNameTextField.AnchoringBehavior.MinimumHeightInLines = 1d;
			sourceRoleNameTextField.AnchoringBehavior.MinimumWidthInCharacters = 1d;
			sourceRoleNameTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Anchored on the top side of the source end, opposite the source multiplicity.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator sourceRoleNameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(sourceRoleNameTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.SourceTop, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(sourceRoleNameDecorator);
			// The target-end fields repeat the source pattern.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField targetMultiplicityTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TargetMultiplicity");
			targetMultiplicityTextField.DefaultText = string.Empty;
			targetMultiplicityTextField.DefaultFocusable = true;
			targetMultiplicityTextField.DefaultAutoSize = true;
			targetMultiplicityTextField.AnchoringBehavior.MinimumHeightInLines = 1d;
			targetMultiplicityTextField.AnchoringBehavior.MinimumWidthInCharacters = 1d;
			targetMultiplicityTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Placed at the bottom side of the target end, mirroring the source multiplicity.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator targetMultiplicityDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(targetMultiplicityTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.TargetBottom, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(targetMultiplicityDecorator);
			// The fourth and last text field is the target role name.
			global::Microsoft.VisualStudio.Modeling.Diagrams.TextField targetRoleNameTextField = new global::Microsoft.VisualStudio.Modeling.Diagrams.TextField("TargetRoleName");
			targetRoleNameTextField.DefaultText = string.Empty;
			targetRoleNameTextField.DefaultFocusable = true;
			targetRoleNameTextField.DefaultAutoSize = true;
			targetRoleNameTextField.AnchoringBehavior.MinimumHeightInLines = 1d;
			targetRoleNameTextField.AnchoringBehavior.MinimumWidthInCharacters = 1d;
			targetRoleNameTextField.DefaultAccessibleState = global::System.Windows.Forms.AccessibleStates.Invisible;
			// Anchored at the top of the target end, completing one label above and one below at
			// each end.
			global::Microsoft.VisualStudio.Modeling.Diagrams.Decorator targetRoleNameDecorator = new global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecorator(targetRoleNameTextField, global::Microsoft.VisualStudio.Modeling.Diagrams.ConnectorDecoratorPosition.TargetTop, global::Microsoft.VisualStudio.Modeling.Diagrams.PointD.Empty);
			decorators.Add(targetRoleNameDecorator);
		}
	#endregion
	}

	#endregion // ContainmentConnector
	#endregion // Connectors

}
#pragma warning restore 1591
