// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
	// A mark over a range of the text: drawn as a background (highlighting style) or an underline (errors).
	public abstract class SpanIndicator
	{
		public TextRange TextRange { get; internal set; }
		public object Tag { get; set; }
	}

	public class HighlightingStyleSpanIndicator : SpanIndicator
	{
		public HighlightingStyleSpanIndicator(string name, HighlightingStyle highlightingStyle)
		{
			HighlightingStyle = highlightingStyle;
		}

		internal HighlightingStyle HighlightingStyle { get; private set; }
	}

	public class CompilerErrorSpanIndicator : SpanIndicator
	{
		public CompilerErrorSpanIndicator()
		{
			UnderlineColor = Color.Red;
		}

		public Color UnderlineColor { get; set; }
	}

	public class SpanIndicatorLayer : IEnumerable<SpanIndicator>
	{
		readonly List<SpanIndicator> indicators = new List<SpanIndicator>();

		/// <summary>
		/// The display priority is ignored in this stub, so it does not order the layers.
		/// </summary>
		public SpanIndicatorLayer(string key, int displayPriority)
		{
			Key = key;
			Visible = true;
		}

		bool visible;

		internal string Key { get; private set; }
		internal Document Document { get; set; }

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				Document?.OnSpanIndicatorsChanged();
			}
		}

		public void Clear()
		{
			lock (indicators)
				indicators.Clear();
			Document?.OnSpanIndicatorsChanged();
		}

		/// <summary>
		/// mustBeUnique is ignored in this stub, so the same range can be marked twice.
		/// </summary>
		public void Add(SpanIndicator indicator, TextRange textRange, bool mustBeUnique)
		{
			indicator.TextRange = textRange;
			lock (indicators)
				indicators.Add(indicator);
			Document?.OnSpanIndicatorsChanged();
		}

		public void Add(SpanIndicator indicator, int offset, int length)
		{
			Add(indicator, new TextRange(offset, offset + length), false);
		}

		// The text changed at offset: a mark stays on the text that it marks (text typed at its end is not in it).
		internal void Shift(int offset, int removed, int inserted)
		{
			lock (indicators)
				foreach (SpanIndicator indicator in indicators)
					indicator.TextRange = new TextRange(SyntaxEditor.Shift(indicator.TextRange.StartOffset, offset, removed, inserted),
						indicator.TextRange.EndOffset > offset + removed ? indicator.TextRange.EndOffset + inserted - removed : Math.Min(indicator.TextRange.EndOffset, offset + inserted));
		}

		public IEnumerator<SpanIndicator> GetEnumerator()
		{
			lock (indicators)
				return ((IEnumerable<SpanIndicator>)indicators.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	// A document's layers: each tells the document when its marks change, so that the editors showing it repaint.
	public class SpanIndicatorLayerCollection : KeyedObjectCollection<SpanIndicatorLayer>
	{
		readonly Document document;

		internal SpanIndicatorLayerCollection(Document document)
			: base(l => l.Key)
		{
			this.document = document;
		}

		public override void Add(SpanIndicatorLayer layer)
		{
			layer.Document = document;
			base.Add(layer);
		}
	}
}
