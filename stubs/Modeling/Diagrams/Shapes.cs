// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Diagrams): presentation elements, shapes, connectors and the diagram, plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e00")]
	[DependsOnDomainModel(typeof(CoreDomainModel))]
	public class CoreDesignSurfaceDomainModel : DomainModel
	{
		public static readonly Guid DomainModelId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e00");

		public CoreDesignSurfaceDomainModel(Store store) : base(store, DomainModelId)
		{
		}

		protected override Type[] GetGeneratedDomainModelTypes() => new[]
		{
			typeof(PresentationElement), typeof(ShapeElement), typeof(NodeShape), typeof(CompartmentShape), typeof(Compartment), typeof(ElementListCompartment),
			typeof(SwimlaneShape), typeof(LinkShape), typeof(BinaryLinkShape), typeof(Diagram),
			typeof(PresentationViewsSubject), typeof(ParentShapeContainsNestedChildShapes), typeof(ParentShapeHasRelativeChildShapes), typeof(LinkConnectsToNode)
		};

		protected override DomainRolePlayerInfo[] GetGeneratedDomainRoles() => new[]
		{
			new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Subject", PresentationViewsSubject.SubjectDomainRoleId),
			new DomainRolePlayerInfo(typeof(PresentationViewsSubject), "Presentation", PresentationViewsSubject.PresentationDomainRoleId),
			new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "ParentShape", ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId),
			new DomainRolePlayerInfo(typeof(ParentShapeContainsNestedChildShapes), "NestedChildShapes", ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId),
			new DomainRolePlayerInfo(typeof(ParentShapeHasRelativeChildShapes), "ParentShape", ParentShapeHasRelativeChildShapes.ParentShapeDomainRoleId),
			new DomainRolePlayerInfo(typeof(ParentShapeHasRelativeChildShapes), "RelativeChildShapes", ParentShapeHasRelativeChildShapes.RelativeChildShapesDomainRoleId),
			new DomainRolePlayerInfo(typeof(LinkConnectsToNode), "Link", LinkConnectsToNode.LinkDomainRoleId),
			new DomainRolePlayerInfo(typeof(LinkConnectsToNode), "Nodes", LinkConnectsToNode.NodesDomainRoleId)
		};

		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			return type == ClosureType.CopyClosure ? (IElementVisitorFilter)new CoreDesignSurfaceCopyClosure() : new CoreDesignSurfaceDeleteClosure();
		}
	}

	public class CoreDesignSurfaceCopyClosure : IElementVisitorFilter
	{
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return targetRelationship is PresentationViewsSubject ? VisitorFilterResult.Never : VisitorFilterResult.DoNotCare;
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return elementLink is PresentationViewsSubject ? VisitorFilterResult.Never : VisitorFilterResult.DoNotCare;
		}
	}

	public class CoreDesignSurfaceDeleteClosure : IElementVisitorFilter
	{
		public VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.DoNotCare;
		}

		public VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return targetDomainRole.Id == PresentationViewsSubject.PresentationDomainRoleId ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
	}

	public abstract class FixUpDiagramBase : AddRule
	{
		protected bool SkipFixup(ModelElement childElement) => childElement == null || childElement.IsDeleted || childElement.Store.InSerializationTransaction;
	}

	public struct PointD
	{
		public static readonly PointD Empty = new PointD(0, 0);

		public PointD(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
	}

	public struct SizeD
	{
		public SizeD(double width, double height)
		{
			Width = width;
			Height = height;
		}

		public double Width { get; set; }
		public double Height { get; set; }
	}

	public struct RectangleD
	{
		public RectangleD(double x, double y, double width, double height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public RectangleD(PointD location, SizeD size) : this(location.X, location.Y, size.Width, size.Height)
		{
		}

		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public double Right => X + Width;
		public double Bottom => Y + Height;
		public PointD Location => new PointD(X, Y);
		public SizeD Size => new SizeD(Width, Height);
		public PointD Center => new PointD(X + Width / 2, Y + Height / 2);

		public bool Contains(PointD point) => point.X >= X && point.X <= Right && point.Y >= Y && point.Y <= Bottom;

		public bool IntersectsWith(RectangleD other) => other.X < Right && X < other.Right && other.Y < Bottom && Y < other.Bottom;

		public static RectangleD Union(RectangleD a, RectangleD b)
		{
			double x = Math.Min(a.X, b.X), y = Math.Min(a.Y, b.Y);
			return new RectangleD(x, y, Math.Max(a.Right, b.Right) - x, Math.Max(a.Bottom, b.Bottom) - y);
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", X, Y, Width, Height);

		public static bool TryParse(string text, out RectangleD bounds)
		{
			bounds = default(RectangleD);
			string[] parts = (text ?? string.Empty).Split(',');
			double[] values = new double[4];
			if (parts.Length != 4 || parts.Where((p, i) => !double.TryParse(p.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])).Any())
			{
				return false;
			}
			bounds = new RectangleD(values[0], values[1], values[2], values[3]);
			return true;
		}
	}

	public enum BoundsFixupState
	{
		ViewFixup,
		NestedChildShapesFixup
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e01")]
	public abstract class PresentationElement : ModelElement
	{
		protected PresentationElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		public ModelElement ModelElement
		{
			get => DomainRoleInfo.GetLinkedElement(this, PresentationViewsSubject.PresentationDomainRoleId);
			set => DomainRoleInfo.SetLinkedElement(this, PresentationViewsSubject.PresentationDomainRoleId, value);
		}

		public ModelElement Subject => ModelElement;
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e02")]
	public abstract partial class ShapeElement : PresentationElement
	{
		private StyleSet instanceStyleSet;
		private IList<ShapeField> shapeFields;
		private IList<Decorator> decorators;
		private RectangleD bounds;

		protected ShapeElement(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		public ShapeElement ParentShape => (ShapeElement)(DomainRoleInfo.GetLinkedElement(this, ParentShapeContainsNestedChildShapes.NestedChildShapesDomainRoleId)
			?? DomainRoleInfo.GetLinkedElement(this, ParentShapeHasRelativeChildShapes.RelativeChildShapesDomainRoleId));

		public LinkedElementCollection<ShapeElement> NestedChildShapes => GetRoleCollection<LinkedElementCollection<ShapeElement>, ShapeElement>(ParentShapeContainsNestedChildShapes.ParentShapeDomainRoleId);

		public LinkedElementCollection<ShapeElement> RelativeChildShapes => GetRoleCollection<LinkedElementCollection<ShapeElement>, ShapeElement>(ParentShapeHasRelativeChildShapes.ParentShapeDomainRoleId);

		public Diagram Diagram
		{
			get
			{
				ShapeElement shape = this;
				while (shape != null && !(shape is Diagram))
				{
					shape = shape.ParentShape;
				}
				return (Diagram)shape;
			}
		}

		/// <summary>
		/// Bounds live in a plain field with a hand-written undo entry. Setting them raises no
		/// domain-property change and takes no part in the store's property data, unlike the real
		/// AbsoluteBounds, which is a domain property.
		/// </summary>
		public virtual RectangleD AbsoluteBounds
		{
			get => bounds;
			set
			{
				RectangleD old = bounds;
				bounds = value;
				if (!old.Equals(value))
				{
					Store.TransactionManager.CurrentTransaction?.UndoLog.Add(() => bounds = old);
				}
			}
		}

		public virtual SizeD DefaultSize => new SizeD(1, 1);
		public virtual bool HasBackgroundGradient => false;
		public virtual LinearGradientMode BackgroundGradientMode => LinearGradientMode.Horizontal;
		public virtual ShapeGeometry ShapeGeometry => ShapeGeometries.Rectangle;

		/// <summary>
		/// The set is cached per shape instance, so InitializeResources runs once for every shape.
		/// In the real library the class style set is built once per shape class and shared, and
		/// StyleSet can differ from it once instance resources are set.
		/// </summary>
		protected virtual StyleSet ClassStyleSet => instanceStyleSet ?? (instanceStyleSet = CreateClassStyleSet());

		public StyleSet StyleSet => ClassStyleSet;

		protected StyleSet CreateClassStyleSet()
		{
			var styleSet = new StyleSet();
			InitializeResources(styleSet);
			return styleSet;
		}

		protected virtual void InitializeResources(StyleSet classStyleSet)
		{
			classStyleSet.OverridePen(DiagramPens.ShapeOutline, new PenSettings { Color = System.Drawing.Color.Black });
			classStyleSet.OverridePen(DiagramPens.ConnectionLine, new PenSettings { Color = System.Drawing.Color.Black });
			classStyleSet.OverrideBrush(DiagramBrushes.ShapeBackground, new BrushSettings { Color = System.Drawing.Color.White });
		}

		protected virtual void InitializeInstanceResources()
		{
		}

		/// <summary>
		/// The field list is built and cached per instance here. The real library builds shape
		/// fields and decorators once per shape class and shares them.
		/// </summary>
		public virtual IList<ShapeField> ShapeFields => shapeFields ?? (shapeFields = CreateShapeFields());

		protected IList<ShapeField> CreateShapeFields()
		{
			var fields = new List<ShapeField>();
			InitializeShapeFields(fields);
			return fields;
		}

		protected virtual void InitializeShapeFields(IList<ShapeField> shapeFields)
		{
		}

		public virtual IList<Decorator> Decorators => decorators ?? (decorators = CreateDecorators());

		protected IList<Decorator> CreateDecorators()
		{
			var list = new List<Decorator>();
			InitializeDecorators(ShapeFields, list);
			return list;
		}

		protected virtual void InitializeDecorators(IList<ShapeField> shapeFields, IList<Decorator> decorators)
		{
		}

		public static Decorator FindDecorator(IList<Decorator> decorators, string decoratorName) => decorators?.FirstOrDefault(d => d.Name == decoratorName);

		public static ShapeField FindShapeField(IList<ShapeField> shapeFields, string shapeFieldName) => shapeFields?.FirstOrDefault(f => f.Name == shapeFieldName);

		private bool initialized;

		public virtual void OnInitialize()
		{
			if (!initialized)
			{
				initialized = true;
				InitializeInstanceResources();
			}
		}

		public virtual void OnBoundsFixup(BoundsFixupState fixupState, int iteration, bool createdDuringViewFixup)
		{
		}

		/// <summary>
		/// This repaints the whole client view of the diagram's active view, or nothing when no
		/// view is attached. The real Invalidate redraws only the shape's area in the views that
		/// show it.
		/// </summary>
		public void Invalidate() => Diagram?.ActiveDiagramView?.DiagramClientView.Invalidate();

		public virtual bool DoHitTest(PointD point, DiagramHitTestInfo hitTestInfo)
		{
			foreach (ShapeElement child in NestedChildShapes.Reverse().Concat(RelativeChildShapes.Reverse()))
			{
				if (!(child is LinkShape) && child.DoHitTest(point, hitTestInfo))
				{
					return true;
				}
			}
			if (this is Diagram || AbsoluteBounds.Contains(point))
			{
				hitTestInfo.HitDiagramItem = new DiagramItem(this);
				return true;
			}
			return false;
		}

		protected virtual ShapeElement CreateChildShape(ModelElement element) => null;

		protected virtual void OnChildConfiguring(ShapeElement child, bool createdDuringViewFixup)
		{
		}

		protected virtual void OnChildConfigured(ShapeElement child, bool childWasPlaced, bool createdDuringViewFixup)
		{
		}

		internal ShapeElement FixUpChildShapes(ModelElement childElement, bool createdDuringViewFixup)
		{
			if (childElement == null || childElement.IsDeleted
				|| NestedChildShapes.Any(s => s.ModelElement == childElement)
				|| (Diagram != null && PresentationViewsSubject.GetPresentation(childElement).OfType<ShapeElement>().Any(s => s.Diagram == Diagram)))
			{
				return null;
			}
			ShapeElement shape = CreateChildShape(childElement);
			if (shape == null)
			{
				return null;
			}
			shape.ModelElement = childElement;
			OnChildConfiguring(shape, createdDuringViewFixup);
			NestedChildShapes.Add(shape);
			var link = shape as BinaryLinkShape;
			if (link != null && (link.FromShape == null || link.ToShape == null))
			{
				link.ConnectToSubjectEnds();
			}
			if (shape is NodeShape)
			{
				Place(shape);
			}
			OnChildConfigured(shape, true, createdDuringViewFixup);
			shape.OnInitialize();
			shape.OnBoundsFixup(createdDuringViewFixup ? BoundsFixupState.ViewFixup : BoundsFixupState.NestedChildShapesFixup, 0, createdDuringViewFixup);
			return shape;
		}

		private void Place(ShapeElement shape)
		{
			SizeD size = shape.AbsoluteBounds.Width > 0 ? shape.AbsoluteBounds.Size : shape.DefaultSize;
			List<RectangleD> taken = NestedChildShapes.Where(s => s != shape && s is NodeShape).Select(s => s.AbsoluteBounds).ToList();
			double left = this is Diagram ? 0.5 : AbsoluteBounds.X + 0.25, top = this is Diagram ? 0.5 : AbsoluteBounds.Y + 0.5;
			for (int i = 0; ; i++)
			{
				var candidate = new RectangleD(left + (i % 4) * 2.5, top + (i / 4) * 2.0, size.Width, size.Height);
				if (!taken.Any(r => r.IntersectsWith(candidate)))
				{
					shape.AbsoluteBounds = candidate;
					return;
				}
			}
		}

		public virtual void OnDragDrop(DiagramDragEventArgs e)
		{
			ElementGroupPrototype prototype = e.Prototype;
			ModelElement target = ModelElement;
			if (prototype == null || target == null || !prototype.CanMerge(target))
			{
				if (ParentShape != null)
				{
					ParentShape.OnDragDrop(e);
				}
				return;
			}
			ElementGroup group;
			using (Transaction transaction = Store.TransactionManager.BeginTransaction("Drop"))
			{
				group = prototype.Merge(target);
				transaction.Commit();
			}
			e.Handled = true;
			foreach (ModelElement root in group.RootElements)
			{
				foreach (NodeShape shape in PresentationViewsSubject.GetPresentation(root).OfType<NodeShape>().Where(s => s.Diagram == Diagram))
				{
					shape.AbsoluteBounds = new RectangleD(e.MousePosition, shape.AbsoluteBounds.Size);
				}
			}
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e03")]
	public abstract class NodeShape : ShapeElement
	{
		protected NodeShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		public PointD Location
		{
			get => AbsoluteBounds.Location;
			set => AbsoluteBounds = new RectangleD(value, AbsoluteBounds.Size);
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e04")]
	public abstract class SwimlaneShape : NodeShape
	{
		protected SwimlaneShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		public virtual bool ForwardDragDropToParent => true;
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e05")]
	public abstract class CompartmentShape : NodeShape
	{
		internal const double HeaderHeight = 0.3, LineHeight = 0.17;

		protected CompartmentShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		public virtual bool IsSingleCompartmentHeaderVisible => true;

		public virtual CompartmentDescription[] GetCompartmentDescriptions() => new CompartmentDescription[0];

		public CompartmentMapping[] GetCompartmentMappings() => ModelElement == null ? new CompartmentMapping[0] : GetCompartmentMappings(ModelElement.GetType());

		protected virtual CompartmentMapping[] GetCompartmentMappings(Type melType) => new CompartmentMapping[0];

		public ReadOnlyCollection<ElementListCompartment> Compartments => RelativeChildShapes.OfType<ElementListCompartment>().ToList().AsReadOnly();

		public ElementListCompartment FindCompartment(string compartmentName) => Compartments.FirstOrDefault(c => c.Name == compartmentName);

		public override void OnInitialize()
		{
			base.OnInitialize();
			foreach (ElementListCompartmentDescription description in GetCompartmentDescriptions().OfType<ElementListCompartmentDescription>())
			{
				if (FindCompartment(description.Name) == null)
				{
					RelativeChildShapes.Add(new ElementListCompartment(Partition) { Name = description.Name, Title = description.Title });
				}
			}
			foreach (CompartmentMapping mapping in GetCompartmentMappings())
			{
				mapping.InitializeCompartmentShape(this);
			}
		}

		internal void FitToCompartments()
		{
			double height = HeaderHeight + Compartments.Sum(c => LineHeight * (1 + Math.Max(1, c.Items.Count))) + 0.05;
			if (AbsoluteBounds.Height < height)
			{
				AbsoluteBounds = new RectangleD(AbsoluteBounds.Location, new SizeD(Math.Max(AbsoluteBounds.Width, DefaultSize.Width), height));
			}
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e06")]
	public abstract class Compartment : NodeShape
	{
		protected Compartment(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		public string Name { get; set; }
		public string Title { get; set; }
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e07")]
	public class ElementListCompartment : Compartment
	{
		public ElementListCompartment(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		public IList Items { get; internal set; } = new ModelElement[0];
		internal Guid DisplayPropertyId { get; set; }

		public IEnumerable<string> ItemTexts
		{
			get
			{
				DomainPropertyInfo property = Store.DomainDataDirectory.FindDomainProperty(DisplayPropertyId);
				return Items.OfType<ModelElement>().Where(e => !e.IsDeleted).Select(e => Convert.ToString(property?.GetValue(e), CultureInfo.CurrentCulture)).ToList();
			}
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e08")]
	public abstract class LinkShape : ShapeElement
	{
		protected LinkShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e09")]
	public abstract class BinaryLinkShape : LinkShape
	{
		protected BinaryLinkShape(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
		}

		protected virtual GraphObject.VGRoutingStyle DefaultRoutingStyle => GraphObject.VGRoutingStyle.VGRouteStraight;

		/// <summary>
		/// The body is empty, so no end decorators are recorded or drawn. The real BinaryLinkShape
		/// sets the decorators shown at the from and to ends.
		/// </summary>
		protected void SetDecorators(LinkDecorator fromDecorator, SizeD fromDecoratorSize, LinkDecorator toDecorator, SizeD toDecoratorSize, bool setDefault)
		{
		}

		private LinkConnectsToNode End(bool from) => DomainRoleInfo.GetElementLinks<LinkConnectsToNode>(this, LinkConnectsToNode.LinkDomainRoleId).FirstOrDefault(l => l.IsFrom == from);

		private void SetEnd(bool from, NodeShape node)
		{
			LinkConnectsToNode end = End(from);
			if (end != null && node != null)
			{
				DomainRoleInfo.SetRolePlayer(end, LinkConnectsToNode.NodesDomainRoleId, node);
			}
			else if (end != null)
			{
				end.Delete(LinkConnectsToNode.LinkDomainRoleId);
			}
			else if (node != null)
			{
				new LinkConnectsToNode(this, node) { IsFrom = from };
			}
		}

		public NodeShape FromShape
		{
			get => End(true)?.Nodes;
			set => SetEnd(true, value);
		}

		public NodeShape ToShape
		{
			get => End(false)?.Nodes;
			set => SetEnd(false, value);
		}

		public void Connect(NodeShape fromShape, NodeShape toShape)
		{
			FromShape = fromShape;
			ToShape = toShape;
		}

		internal void ConnectToSubjectEnds()
		{
			var link = ModelElement as ElementLink;
			Diagram diagram = Diagram;
			if (link == null || diagram == null)
			{
				return;
			}
			NodeShape[] ends = link.LinkedElements.Select(e => e == null ? null
				: PresentationViewsSubject.GetPresentation(e).OfType<NodeShape>().FirstOrDefault(s => s.Diagram == diagram)).ToArray();
			if (ends.All(e => e != null))
			{
				Connect(ends[0], ends[1]);
			}
		}

		/// <summary>
		/// A connected link reports the union of its two end nodes' bounds, for example ends at
		/// (0,0,2,1) and (4,3,1,1) give (0,0,5,4). The real link shape takes its bounds from its
		/// routed geometry.
		/// </summary>
		public override RectangleD AbsoluteBounds
		{
			get
			{
				NodeShape from = FromShape, to = ToShape;
				return from == null || to == null ? base.AbsoluteBounds : RectangleD.Union(from.AbsoluteBounds, to.AbsoluteBounds);
			}
			set => base.AbsoluteBounds = value;
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e0a")]
	public abstract partial class Diagram : NodeShape
	{
		public enum CreateBitmapPreference
		{
			FavorSmallSizeOverClarity
		}

		private string name = string.Empty;
		private bool completed;

		protected Diagram(Partition partition, params PropertyAssignment[] propertyAssignments) : base(partition, propertyAssignments)
		{
			AbsoluteBounds = new RectangleD(0, 0, 11, 8.5);
		}

		/// <summary>
		/// The name is a plain field here with its own undo entry, and null is stored as an empty
		/// string. The real Diagram.Name is a domain property that raises change events.
		/// </summary>
		public string Name
		{
			get => name;
			set
			{
				string old = name;
				name = value ?? string.Empty;
				Store.TransactionManager.CurrentTransaction?.UndoLog.Add(() => name = old);
			}
		}

		public DiagramView ActiveDiagramView { get; internal set; }

		public static void FixUpDiagram(ModelElement existingParentElement, ModelElement newChildElement)
		{
			if (existingParentElement == null || newChildElement == null)
			{
				return;
			}
			foreach (ShapeElement parentShape in PresentationViewsSubject.GetPresentation(existingParentElement).OfType<ShapeElement>().ToList())
			{
				parentShape.FixUpChildShapes(newChildElement, false);
			}
		}

		public void Associate(ModelElement subject)
		{
			ModelElement = subject;
			PostDeserialization(true);
		}

		internal static void CompleteLoadedDiagrams(Store store)
		{
			foreach (Diagram diagram in store.ElementDirectory.FindElements<Diagram>().Where(d => !d.completed && d.ModelElement != null))
			{
				diagram.PostDeserialization(true);
			}
		}

		public virtual void PostDeserialization(bool loadSucceeded)
		{
			completed = true;
			foreach (BinaryLinkShape connector in AllShapes(this).OfType<BinaryLinkShape>().Where(s => s.ModelElement == null).ToList())
			{
				connector.ModelElement = UnshownLinkBetween(connector);
			}
			foreach (ShapeElement orphan in AllShapes(this).Where(s => !(s is Compartment) && s.ModelElement == null).ToList())
			{
				orphan.Delete();
			}
			ModelElement subject = ModelElement;
			if (subject == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(Name))
			{
				Name = subject.GetDomainClass().NameDomainProperty?.GetValue(subject) as string;
			}
			var embedded = new List<ModelElement>();
			new DepthFirstElementWalker(new ElementCollector(embedded.Add), new EmbeddingVisitorFilter(), false).DoTraverse(subject);
			foreach (ModelElement element in embedded.Where(e => e != subject))
			{
				ModelElement parent = DomainClassInfo.FindEmbeddingElement(element);
				foreach (ShapeElement parentShape in PresentationViewsSubject.GetPresentation(parent).OfType<ShapeElement>().Where(s => s.Diagram == this).ToList())
				{
					parentShape.FixUpChildShapes(element, true);
				}
			}
			foreach (ElementLink link in embedded.SelectMany(e => e.Links).Distinct().Where(l => !l.GetDomainRelationship().IsEmbedding).ToList())
			{
				FixUpChildShapes(link, true);
			}
			foreach (ShapeElement shape in AllShapes(this))
			{
				shape.OnInitialize();
			}
		}

		private readonly Dictionary<Type, Type> connectorTypes = new Dictionary<Type, Type>();

		private ElementLink UnshownLinkBetween(BinaryLinkShape connector)
		{
			ModelElement from = connector.FromShape?.ModelElement, to = connector.ToShape?.ModelElement;
			if (from == null || to == null)
			{
				return null;
			}
			foreach (ElementLink link in from.Links.Where(l => l.Source == from && l.Target == to && !l.GetDomainRelationship().IsEmbedding).ToList())
			{
				Type shapeType;
				if (!connectorTypes.TryGetValue(link.GetType(), out shapeType))
				{
					ShapeElement probe = CreateChildShape(link);
					shapeType = probe?.GetType();
					probe?.Delete();
					connectorTypes[link.GetType()] = shapeType;
				}
				if (shapeType == connector.GetType() && !PresentationViewsSubject.GetPresentation(link).OfType<ShapeElement>().Any(s => s.Diagram == this))
				{
					return link;
				}
			}
			return null;
		}

		internal static IEnumerable<ShapeElement> AllShapes(ShapeElement parent)
		{
			foreach (ShapeElement child in parent.NestedChildShapes.Concat(parent.RelativeChildShapes).ToList())
			{
				yield return child;
				foreach (ShapeElement grandChild in AllShapes(child))
				{
					yield return grandChild;
				}
			}
		}

		public virtual void OnViewMouseEnter(DiagramPointEventArgs pointArgs)
		{
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e10")]
	[DomainRelationship(AllowsDuplicates = false)]
	public class PresentationViewsSubject : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e10");
		public static readonly Guid SubjectDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e11");
		public static readonly Guid PresentationDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e12");

		public PresentationViewsSubject(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainRole(DomainRoleOrder.Source, PropertyName = "Presentation", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e11")]
		public ModelElement Subject => DomainRoleInfo.GetRolePlayer(this, SubjectDomainRoleId);

		[DomainRole(DomainRoleOrder.Target, PropertyName = "Subject", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e12")]
		public PresentationElement Presentation => (PresentationElement)DomainRoleInfo.GetRolePlayer(this, PresentationDomainRoleId);

		public static LinkedElementCollection<PresentationElement> GetPresentation(ModelElement element)
		{
			return new LinkedElementCollection<PresentationElement>(element, SubjectDomainRoleId);
		}

		public static ReadOnlyCollection<PresentationViewsSubject> GetLinksToPresentation(ModelElement subject)
		{
			return DomainRoleInfo.GetElementLinks<PresentationViewsSubject>(subject, SubjectDomainRoleId);
		}
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e20")]
	[DomainRelationship(IsEmbedding = true)]
	public class ParentShapeContainsNestedChildShapes : ElementLink
	{
		public static readonly Guid ParentShapeDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e21");
		public static readonly Guid NestedChildShapesDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e22");

		public ParentShapeContainsNestedChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainRole(DomainRoleOrder.Source, PropertyName = "NestedChildShapes", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e21")]
		public ShapeElement ParentShape => (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId);

		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e22")]
		public ShapeElement NestedChildShapes => (ShapeElement)DomainRoleInfo.GetRolePlayer(this, NestedChildShapesDomainRoleId);
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e30")]
	[DomainRelationship(IsEmbedding = true)]
	public class ParentShapeHasRelativeChildShapes : ElementLink
	{
		public static readonly Guid ParentShapeDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e31");
		public static readonly Guid RelativeChildShapesDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e32");

		public ParentShapeHasRelativeChildShapes(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		[DomainRole(DomainRoleOrder.Source, PropertyName = "RelativeChildShapes", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e31")]
		public ShapeElement ParentShape => (ShapeElement)DomainRoleInfo.GetRolePlayer(this, ParentShapeDomainRoleId);

		[DomainRole(DomainRoleOrder.Target, PropertyName = "ParentShape", Multiplicity = Multiplicity.ZeroOne, PropagatesDelete = true)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e32")]
		public ShapeElement RelativeChildShapes => (ShapeElement)DomainRoleInfo.GetRolePlayer(this, RelativeChildShapesDomainRoleId);
	}

	[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e40")]
	[DomainRelationship(AllowsDuplicates = true)]
	public class LinkConnectsToNode : ElementLink
	{
		public static readonly Guid DomainClassId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e40");
		public static readonly Guid LinkDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e41");
		public static readonly Guid NodesDomainRoleId = new Guid("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e42");

		public LinkConnectsToNode(Partition partition, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments) : base(partition, roleAssignments, propertyAssignments)
		{
		}

		internal LinkConnectsToNode(LinkShape link, NodeShape node)
			: base(link.Partition, new[] { new RoleAssignment(LinkDomainRoleId, link), new RoleAssignment(NodesDomainRoleId, node) }, null)
		{
		}

		internal bool IsFrom { get; set; }

		[DomainRole(DomainRoleOrder.Source, PropertyName = "Nodes", Multiplicity = Multiplicity.ZeroMany, PropagatesDelete = true)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e41")]
		public LinkShape Link => (LinkShape)DomainRoleInfo.GetRolePlayer(this, LinkDomainRoleId);

		[DomainRole(DomainRoleOrder.Target, PropertyName = "Link", Multiplicity = Multiplicity.ZeroMany)]
		[DomainObjectId("b2c6f4a3-2d75-4b49-8b75-1f2e4d9b8e42")]
		public NodeShape Nodes => (NodeShape)DomainRoleInfo.GetRolePlayer(this, NodesDomainRoleId);
	}
}
