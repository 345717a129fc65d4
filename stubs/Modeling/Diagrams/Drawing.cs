// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Diagrams): drawing (boxes, lines and texts), bitmaps and a plain grid layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	public abstract partial class Diagram
	{
		internal const float PixelsPerInch = 96f;

		/// <summary>
		/// This stub places nodes in a square grid in list order, unlike the Visual Studio runtime,
		/// which arranges shapes by their connections. For example, 5 nodes give ceil(sqrt 5) = 3
		/// columns, so node 4 lands in column 1, row 1. Cells are the largest node's width and
		/// height plus 0.75, starting at 0.5.
		/// </summary>
		public void AutoLayoutShapeElements(ICollection shapeElementCollection)
		{
			List<NodeShape> nodes = (shapeElementCollection ?? new ShapeElement[0]).OfType<NodeShape>().Where(s => !(s is Compartment) && s != this).ToList();
			if (nodes.Count == 0)
			{
				return;
			}
			int columns = (int)Math.Ceiling(Math.Sqrt(nodes.Count));
			double cellWidth = nodes.Max(n => n.AbsoluteBounds.Width) + 0.75, cellHeight = nodes.Max(n => n.AbsoluteBounds.Height) + 0.75;
			for (int i = 0; i < nodes.Count; i++)
			{
				nodes[i].Location = new PointD(0.5 + (i % columns) * cellWidth, 0.5 + (i / columns) * cellHeight);
			}
			Invalidate();
		}

		/// <summary>
		/// This stub paints each node as a filled, outlined rectangle with its decorator texts and
		/// compartment lines, and each link as a straight line between borders. Visual Studio
		/// instead paints shapes through their own geometry and routed connectors.
		/// </summary>
		public Bitmap CreateBitmap(ICollection shapeElementCollection, CreateBitmapPreference preference)
		{
			List<ShapeElement> shapes = (shapeElementCollection ?? new ShapeElement[0]).OfType<ShapeElement>().ToList();
			if (shapes.Contains(this))
			{
				shapes = NestedChildShapes.ToList();
			}
			shapes = shapes.SelectMany(s => new[] { s }.Concat(AllShapes(s))).Where(s => !(s is Compartment) && !s.IsDeleted).Distinct().ToList();
			float ppi = PixelsPerInch;
			RectangleD area = shapes.Count == 0 ? new RectangleD(0, 0, 1, 1) : shapes.Select(s => s.AbsoluteBounds).Aggregate(RectangleD.Union);
			// What is drawn may reach past the shapes' bounds (a connector's loop, texts): a first drawing, on no more than a pixel, measures it.
			using (var probe = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(probe))
			{
				RectangleF drawn = Draw(graphics, shapes, area.X, area.Y, ppi);
				area = RectangleD.Union(area, new RectangleD(area.X + drawn.X / ppi, area.Y + drawn.Y / ppi, drawn.Width / ppi, drawn.Height / ppi));
			}
			area = new RectangleD(area.X - 0.2, area.Y - 0.2, area.Width + 0.4, area.Height + 0.4);
			var bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(area.Width * ppi)), Math.Max(1, (int)Math.Ceiling(area.Height * ppi)));
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				Draw(graphics, shapes, area.X, area.Y, ppi);
			}
			return bitmap;
		}

		// Returns the bounds of what it drew, in pixels, the origin among them.
		internal RectangleF Draw(Graphics graphics, IEnumerable<ShapeElement> shapes, double originX, double originY, float ppi)
		{
			Func<double, double, PointF> map = (x, y) => new PointF((float)((x - originX) * ppi), (float)((y - originY) * ppi));
			List<ShapeElement> list = shapes.Where(s => s != this).ToList();
			RectangleF drawn = RectangleF.Empty;
			foreach (BinaryLinkShape link in list.OfType<BinaryLinkShape>())
			{
				DrawLink(graphics, link, map, ppi, ref drawn);
			}
			foreach (NodeShape node in list.OfType<NodeShape>())
			{
				DrawNode(graphics, node, map, ppi, ref drawn);
			}
			return drawn;
		}

		private static void DrawText(Graphics graphics, string text, Font font, Brush brush, float x, float y, ref RectangleF drawn)
		{
			graphics.DrawString(text, font, brush, x, y);
			drawn = RectangleF.Union(drawn, new RectangleF(new PointF(x, y), graphics.MeasureString(text, font)));
		}

		private static Font FontFor(ShapeElement shape, StyleSetResourceId fontId, float ppi)
		{
			FontSettings settings = shape.StyleSet.GetFont(fontId);
			// The font family is always generic sans serif; only the size and style come from the
			// style set, so the font name of the settings is ignored here.
			return new Font(FontFamily.GenericSansSerif, Math.Max(1f, settings.Size * ppi), settings.Style, GraphicsUnit.Pixel);
		}

		private static Pen PenFor(ShapeElement shape, StyleSetResourceId penId, float ppi)
		{
			PenSettings settings = shape.StyleSet.GetPen(penId);
			return new Pen(settings.Color, Math.Max(1f, settings.Width * ppi)) { DashStyle = settings.DashStyle };
		}

		private static void DrawNode(Graphics graphics, NodeShape node, Func<double, double, PointF> map, float ppi, ref RectangleF drawn)
		{
			RectangleD bounds = node.AbsoluteBounds;
			PointF topLeft = map(bounds.X, bounds.Y);
			var rectangle = new RectangleF(topLeft, new SizeF((float)(bounds.Width * ppi), (float)(bounds.Height * ppi)));
			drawn = RectangleF.Union(drawn, rectangle);
			using (var brush = new SolidBrush(node.StyleSet.GetBrush(DiagramBrushes.ShapeBackground).Color))
			using (Pen pen = PenFor(node, DiagramPens.ShapeOutline, ppi))
			{
				graphics.FillRectangle(brush, rectangle);
				graphics.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
			}
			foreach (ShapeDecorator decorator in node.Decorators.OfType<ShapeDecorator>())
			{
				string text = decorator.Field?.GetDisplayText(node);
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				using (Font font = FontFor(node, (decorator.Field as TextField)?.DefaultFontId, ppi))
				{
					SizeF size = graphics.MeasureString(text, font);
					float x = decorator.Position == ShapeDecoratorPosition.InnerTopLeft ? rectangle.X + 2
						: decorator.Position == ShapeDecoratorPosition.InnerTopRight ? rectangle.Right - size.Width - 2 : rectangle.X + (rectangle.Width - size.Width) / 2;
					float y = decorator.Position == ShapeDecoratorPosition.Center ? rectangle.Y + (rectangle.Height - size.Height) / 2 : rectangle.Y + 2;
					DrawText(graphics, text, font, Brushes.Black, x, y, ref drawn);
				}
			}
			var compartmentShape = node as CompartmentShape;
			if (compartmentShape == null)
			{
				return;
			}
			float line = (float)(CompartmentShape.LineHeight * ppi), top = rectangle.Y + (float)(CompartmentShape.HeaderHeight * ppi);
			using (Font font = FontFor(node, DiagramFonts.ShapeText, ppi))
			using (Pen pen = PenFor(node, DiagramPens.ShapeOutline, ppi))
			{
				foreach (ElementListCompartment compartment in compartmentShape.Compartments)
				{
					graphics.DrawLine(pen, rectangle.X, top, rectangle.Right, top);
					DrawText(graphics, compartment.Title ?? compartment.Name, font, Brushes.DimGray, rectangle.X + 2, top, ref drawn);
					top += line;
					foreach (string item in compartment.ItemTexts)
					{
						DrawText(graphics, item, font, Brushes.Black, rectangle.X + 8, top, ref drawn);
						top += line;
					}
				}
			}
		}

		private static PointD Border(RectangleD box, PointD toward)
		{
			PointD center = box.Center;
			double dx = toward.X - center.X, dy = toward.Y - center.Y;
			if (dx == 0 && dy == 0)
			{
				return center;
			}
			double scale = Math.Min(dx == 0 ? double.MaxValue : box.Width / 2 / Math.Abs(dx), dy == 0 ? double.MaxValue : box.Height / 2 / Math.Abs(dy));
			return new PointD(center.X + dx * Math.Min(1, scale), center.Y + dy * Math.Min(1, scale));
		}

		private static void DrawLink(Graphics graphics, BinaryLinkShape link, Func<double, double, PointF> map, float ppi, ref RectangleF drawn)
		{
			NodeShape from = link.FromShape, to = link.ToShape;
			if (from == null || to == null)
			{
				return;
			}
			PointD start = Border(from.AbsoluteBounds, to.AbsoluteBounds.Center), end = Border(to.AbsoluteBounds, from.AbsoluteBounds.Center);
			PointF a = map(start.X, start.Y), b = map(end.X, end.Y);
			using (Pen pen = PenFor(link, DiagramPens.ConnectionLine, ppi))
			{
				if (from == to)
				{
					// A link from a shape to itself loops over the shape's top right corner.
					PointF corner = map(from.AbsoluteBounds.Right, from.AbsoluteBounds.Y);
					float reach = 0.25f * ppi;
					a = new PointF(corner.X - reach, corner.Y);
					b = new PointF(corner.X, corner.Y + reach);
					graphics.DrawLines(pen, new[] { a, new PointF(a.X, a.Y - reach), new PointF(b.X + reach, a.Y - reach), new PointF(b.X + reach, b.Y), b });
					drawn = RectangleF.Union(drawn, RectangleF.FromLTRB(a.X, a.Y - reach, b.X + reach, b.Y));
				}
				else
				{
					graphics.DrawLine(pen, a, b);
					drawn = RectangleF.Union(drawn, RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)));
				}
			}
			foreach (ConnectorDecorator decorator in link.Decorators.OfType<ConnectorDecorator>())
			{
				string text = decorator.Field?.GetDisplayText(link);
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				bool atSource = decorator.Position == ConnectorDecoratorPosition.SourceTop || decorator.Position == ConnectorDecoratorPosition.SourceBottom;
				bool above = decorator.Position == ConnectorDecoratorPosition.SourceTop || decorator.Position == ConnectorDecoratorPosition.TargetTop;
				PointF near = atSource ? a : b, far = atSource ? b : a;
				using (Font font = FontFor(link, DiagramFonts.ShapeText, ppi))
				{
					SizeF size = graphics.MeasureString(text, font);
					float x = near.X + (far.X - near.X) * 0.1f, y = near.Y + (far.Y - near.Y) * 0.1f;
					DrawText(graphics, text, font, Brushes.Black, x, above ? y - size.Height : y, ref drawn);
				}
			}
		}
	}
}
