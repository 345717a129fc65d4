// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Diagrams): styles, shape fields, decorators and compartment maps; they keep what callers set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>
	/// The prefix passed as null is kept as an empty string, so two ids with a null prefix and an
	/// empty prefix compare equal.
	/// </summary>
	public sealed class StyleSetResourceId
	{
		public StyleSetResourceId(string prefix, string name)
		{
			Prefix = prefix ?? string.Empty;
			Name = name;
		}

		public string Prefix { get; }
		public string Name { get; }

		public override bool Equals(object obj) => obj is StyleSetResourceId other && other.Prefix == Prefix && other.Name == Name;

		public override int GetHashCode() => (Prefix + "/" + Name).GetHashCode();
	}

	public static class DiagramPens
	{
		public static readonly StyleSetResourceId ShapeOutline = new StyleSetResourceId(string.Empty, "ShapeOutline");
		public static readonly StyleSetResourceId ConnectionLine = new StyleSetResourceId(string.Empty, "ConnectionLine");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
	}

	public static class DiagramBrushes
	{
		public static readonly StyleSetResourceId ShapeBackground = new StyleSetResourceId(string.Empty, "ShapeBackground");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecoratorBrush");
	}

	public static class DiagramFonts
	{
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
	}

	public class PenSettings
	{
		public Color Color { get; set; } = Color.Black;
		public float Width { get; set; } = 0.01f;
		public DashStyle DashStyle { get; set; } = DashStyle.Solid;
	}

	public class BrushSettings
	{
		public Color Color { get; set; } = Color.White;
	}

	public class FontSettings
	{
		public FontStyle Style { get; set; } = FontStyle.Regular;
		public float Size { get; set; } = 0.1f;
	}

	public class StyleSet
	{
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, FontSettings> fonts = new Dictionary<StyleSetResourceId, FontSettings>();

		/// <summary>
		/// The whole entry is replaced here. The real StyleSet merges only the settings that were
		/// assigned onto the pen already in the set, so unassigned ones such as the width keep
		/// their inherited values.
		/// </summary>
		public void OverridePen(StyleSetResourceId penId, PenSettings settings) => pens[penId] = settings;

		public void OverrideBrush(StyleSetResourceId brushId, BrushSettings settings) => brushes[brushId] = settings;

		/// <summary>
		/// The baseFontId argument is ignored and the settings are stored as given. The real
		/// StyleSet derives the new font from the base font's settings.
		/// </summary>
		public void AddFont(StyleSetResourceId fontId, StyleSetResourceId baseFontId, FontSettings settings) => fonts[fontId] = settings;

		internal PenSettings GetPen(StyleSetResourceId id) => pens.TryGetValue(id, out PenSettings pen) ? pen : new PenSettings();

		internal BrushSettings GetBrush(StyleSetResourceId id) => brushes.TryGetValue(id, out BrushSettings brush) ? brush : new BrushSettings();

		internal FontSettings GetFont(StyleSetResourceId id) => id != null && fonts.TryGetValue(id, out FontSettings font) ? font : new FontSettings();
	}

	public class ShapeGeometry
	{
		internal ShapeGeometry()
		{
		}
	}

	public static class ShapeGeometries
	{
		public static readonly ShapeGeometry Rectangle = new ShapeGeometry();
		public static readonly ShapeGeometry RoundedRectangle = new ShapeGeometry();
	}

	public class LinkDecorator
	{
		private LinkDecorator()
		{
		}

		public static readonly LinkDecorator DecoratorHollowArrow = new LinkDecorator();
		public static readonly LinkDecorator DecoratorFilledDiamond = new LinkDecorator();
	}

	public class AnchoringBehavior
	{
		public double MinimumHeightInLines { get; set; }
		public double MinimumWidthInCharacters { get; set; }
	}

	public abstract class ShapeField
	{
		private Guid associatedPropertyId;

		protected ShapeField(string fieldName)
		{
			Name = fieldName;
		}

		public string Name { get; }
		public bool DefaultFocusable { get; set; }
		public bool DefaultSelectable { get; set; } = true;
		public AnchoringBehavior AnchoringBehavior { get; } = new AnchoringBehavior();

		public void AssociateValueWith(Store store, Guid domainPropertyId) => associatedPropertyId = domainPropertyId;

		internal object GetValue(ShapeElement shape)
		{
			ModelElement element = shape.ModelElement;
			if (associatedPropertyId == Guid.Empty || element == null)
			{
				return null;
			}
			return element.Store.DomainDataDirectory.FindDomainProperty(associatedPropertyId)?.GetValue(element);
		}

		public virtual string GetDisplayText(ShapeElement parentShape) => Convert.ToString(GetValue(parentShape), CultureInfo.CurrentCulture);
	}

	public class TextField : ShapeField
	{
		public TextField(string fieldName) : base(fieldName)
		{
		}

		public string DefaultText { get; set; } = string.Empty;
		public bool DefaultAutoSize { get; set; }
		public AccessibleStates DefaultAccessibleState { get; set; }
		public StyleSetResourceId DefaultFontId { get; set; } = DiagramFonts.ShapeText;

		public override string GetDisplayText(ShapeElement parentShape)
		{
			object value = GetValue(parentShape);
			return value != null ? Convert.ToString(value, CultureInfo.CurrentCulture) : DefaultText;
		}
	}

	public class ToggleButtonField : ShapeField
	{
		public ToggleButtonField(string fieldName) : base(fieldName)
		{
		}

		public override string GetDisplayText(ShapeElement parentShape) => string.Empty;
	}

	public class ChevronButtonField : ToggleButtonField
	{
		public ChevronButtonField(string fieldName) : base(fieldName)
		{
		}
	}

	public enum ShapeDecoratorPosition
	{
		InnerTopLeft,
		InnerTopCenter,
		InnerTopRight,
		Center
	}

	public enum ConnectorDecoratorPosition
	{
		SourceTop,
		SourceBottom,
		TargetTop,
		TargetBottom
	}

	public abstract class Decorator
	{
		/// <summary>
		/// The offset argument is dropped here. The real Decorator keeps it to shift the decorator
		/// from its anchor position.
		/// </summary>
		protected Decorator(ShapeField field, PointD offset)
		{
			Field = field;
		}

		public ShapeField Field { get; }
		public string Name => Field?.Name;
		public virtual bool RequiresHost => false;

		public void AssociateValueWith(Store store, Guid domainPropertyId) => Field?.AssociateValueWith(store, domainPropertyId);

		public virtual void ConfigureHostShape(ShapeElement parentShape)
		{
		}

		public virtual ShapeElement GetHostShape(ShapeElement parentShape) => null;

		public virtual void RepositionHostShape(ShapeElement hostShape)
		{
		}

		public void UpdateDecoratorHostShapes(ModelElement element, Guid domainClassId)
		{
			if (element != null && !element.IsDeleted && element.GetDomainClass().IsDerivedFrom(domainClassId))
			{
				foreach (ShapeElement shape in PresentationViewsSubject.GetPresentation(element).OfType<ShapeElement>())
				{
					shape.Invalidate();
				}
			}
		}
	}

	public class ShapeDecorator : Decorator
	{
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset) : base(field, offset)
		{
			Position = position;
		}

		public ShapeDecoratorPosition Position { get; }
	}

	public class ExpandCollapseDecorator : ShapeDecorator
	{
		public ExpandCollapseDecorator(Store store, ToggleButtonField field, ShapeDecoratorPosition position, PointD offset) : base(field, position, offset)
		{
		}
	}

	public class ConnectorDecorator : Decorator
	{
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset) : base(field, offset)
		{
			Position = position;
		}

		public ConnectorDecoratorPosition Position { get; }
	}

	public class CompartmentDescription
	{
		public CompartmentDescription(string name, string title)
		{
			Name = name;
			Title = title;
		}

		public string Name { get; }
		public string Title { get; }
	}

	public class ElementListCompartmentDescription : CompartmentDescription
	{
		/// <summary>
		/// Only the name and title are kept. The fill colors, font settings and collapsed flag are
		/// discarded, while the real description stores them for drawing the compartment.
		/// </summary>
		public ElementListCompartmentDescription(string name, string title, Color titleFillColor, bool allowCustomTitleFillColor, Color compartmentFillColor,
			bool allowCustomCompartmentFillColor, FontSettings titleFontSettings, FontSettings itemFontSettings, bool isDefaultCollapsed) : base(name, title)
		{
		}
	}

	public delegate IList ElementListGetter(ModelElement rootElement);

	public abstract class CompartmentMapping
	{
		protected CompartmentMapping(string compartmentId)
		{
			CompartmentId = compartmentId;
		}

		public string CompartmentId { get; }

		public abstract void InitializeCompartmentShape(CompartmentShape compartmentShape);
	}

	public class ElementListCompartmentMapping : CompartmentMapping
	{
		private readonly Guid displayPropertyId;
		private readonly ElementListGetter elementListGetter;

		/// <summary>
		/// The domain class id, sorter, filter and items updater are accepted but never stored or
		/// called. Items therefore show in the order the getter returns them, unfiltered, whereas
		/// the real mapping applies these delegates.
		/// </summary>
		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid domainClassId, ElementListGetter elementListGetter,
			Delegate elementListSorter, Delegate elementListFilter, Delegate elementListItemsUpdater) : base(compartmentId)
		{
			this.displayPropertyId = displayPropertyId;
			this.elementListGetter = elementListGetter;
		}

		public override void InitializeCompartmentShape(CompartmentShape compartmentShape)
		{
			ElementListCompartment compartment = compartmentShape.FindCompartment(CompartmentId);
			ModelElement subject = compartmentShape.ModelElement;
			if (compartment == null || subject == null || subject.IsDeleted)
			{
				return;
			}
			compartment.DisplayPropertyId = displayPropertyId;
			compartment.Items = elementListGetter(subject) ?? new ModelElement[0];
			compartmentShape.FitToCompartments();
			compartmentShape.Invalidate();
		}
	}

	namespace GraphObject
	{
		public enum VGRoutingStyle
		{
			VGRouteStraight
		}
	}
}
