/*
 * Computes a paragraph's minimum and maximum height by folding its row boxes, one at a time, into
 * an immutable ParagraphHeights value. For each box, GetNextState picks a state object by the
 * box's kind, and that state's CalculateHeights builds a new value from the previous one. Text,
 * space and inline-object states only raise the maxima of the line being built. A line-break state
 * closes the line: it adds the line's height to MaxHeight, raises MinHeight to at least that
 * height, and zeroes the per-line fields so the next line starts fresh.
 */
using System;
using System.Diagnostics;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Tables.Native {
	/// <summary>
	/// States never change an instance; each one returns a new value. MaxAscentAndFree, MaxDescent,
	/// MaxFloatingObjectWidth and MaxSpaceHeight describe the current line, while MinHeight and
	/// MaxHeight carry results across finished lines.
	/// </summary>
	public struct ParagraphHeights {
		/// <summary>
		/// The argument order (ascent, descent, floating width, min, max, space) differs from the
		/// property order, so positional calls must follow this order.
		/// </summary>
		public ParagraphHeights(int maxAscentAndFree, int maxDescent, int maxFloatingObjectWidth, int minHeight, int maxHeight, int maxSpaceHeight) {
			this.MinHeight = minHeight;
			this.MaxHeight = maxHeight;
			this.MaxSpaceHeight = maxSpaceHeight;
			this.MaxAscentAndFree = maxAscentAndFree;
			this.MaxFloatingObjectWidth = maxFloatingObjectWidth;
			this.MaxDescent = maxDescent;
		}
		public int MaxHeight { get; }
		public int MinHeight { get; }
		/// <summary>
		/// Height of the current line, for example ascent 12 plus descent 4 gives 16. Zero means no
		/// text or inline object has raised it on this line yet.
		/// </summary>
		public int LineHeight { get { return MaxAscentAndFree + MaxDescent; } }
		public int MaxFloatingObjectWidth { get; }
		public int MaxAscentAndFree { get; }
		public int MaxDescent { get; }
		public int MaxSpaceHeight { get; }
	}
	#region ParagraphHeightsCalculatorState
	public abstract class ParagraphHeightsCalculatorState {
		protected ParagraphHeightsCalculatorState(Paragraph paragraph) {
			this.Paragraph = paragraph;
		}
		protected Paragraph Paragraph { get; }
		protected PieceTable PieceTable { get { return Paragraph.PieceTable; } }
		protected DocumentModel DocumentModel { get { return Paragraph.DocumentModel; } }
		/// <summary>
		/// These factories are virtual so a subclass can substitute another state for a box kind.
		/// The base versions create a new state bound to the same paragraph.
		/// </summary>
		protected internal virtual ParagraphHeightsCalculatorState GetLineBreakHeightsCalculatorState(Layout.Box box) {
			return new LineBreakHeightsCalculatorState(Paragraph);
		}
		protected internal virtual ParagraphHeightsCalculatorState GetTextHeightsCalculatorState() {
			return new TextHeightsCalculatorState(Paragraph);
		}
		protected internal virtual ParagraphHeightsCalculatorState GetSpaceHeightsCalculatorState() {
			return new SpaceHeightsCalculatorState(Paragraph);
		}
		protected internal virtual ParagraphHeightsCalculatorState GetInlineObjectHeightsCalculatorState() {
			return new InlineDrawingObjectHeightsCalculatorState(Paragraph);
		}
		protected internal virtual ParagraphHeightsCalculatorState GetFloatingObjectHeightsCalculatorState() {
			return new FloatingObjectHeightsCalculatorState(Paragraph);
		}
		protected internal virtual ParagraphHeightsCalculatorState GetLastParagraphInCellHeightsCalculatorState() {
			return new LastParagraphInCellHeightsCalculatorState(Paragraph);
		}
		private bool IsParagraphMark(Layout.Box box) {
			return box.RowBoxType == RowBoxType.ParagraphMark || box.RowBoxType == RowBoxType.SectionBreak;
		}
		public abstract ParagraphHeights CalculateHeights(Layout.Box box, ParagraphHeights heights);
		/// <summary>
		/// Order matters: a paragraph or section mark in a cell's last paragraph is tested first,
		/// so it gets the last-in-cell state before any other kind is considered.
		/// </summary>
		public ParagraphHeightsCalculatorState GetNextState(Layout.Box box, bool isLastParagraphInCell) {
			if (isLastParagraphInCell && IsParagraphMark(box))
				return GetLastParagraphInCellHeightsCalculatorState();
			else if (box.IsInlineObject)
				return GetInlineObjectHeightsCalculatorState();
			else if (box.IsWhiteSpaceBox)
				return GetSpaceHeightsCalculatorState();
			else if (box.IsLineBreak)
				return (isLastParagraphInCell && IsParagraphMark(box)) ? GetLastParagraphInCellHeightsCalculatorState() : GetLineBreakHeightsCalculatorState(box);
			else if (box is IDrawingObjectBox) {
				// Only a non-inline container goes to the floating state. An inline container
				// falls through to text measuring.
				DrawingObjectContainerRun containerRun = (DrawingObjectContainerRun)box.GetRun(PieceTable);
				if (!containerRun.Inline)
					return GetFloatingObjectHeightsCalculatorState();
			}
			return GetTextHeightsCalculatorState();
		}
	}
	class DefaultParagraphHeightsCalculatorState : ParagraphHeightsCalculatorState {
		public DefaultParagraphHeightsCalculatorState(Paragraph paragraph) : base(paragraph) { }
		/// <summary>
		/// Returns the heights unchanged, so this state adds nothing for its box.
		/// </summary>
		public override ParagraphHeights CalculateHeights(Layout.Box box, ParagraphHeights heights) {
			return heights;
		}
	}
	class LastParagraphInCellHeightsCalculatorState : LineBreakHeightsCalculatorState {
		public LastParagraphInCellHeightsCalculatorState(Paragraph paragraph) : base(paragraph) { }
		protected override int CalculateLineHeight(Layout.Box box, ParagraphHeights heights) {
			// An empty line takes the tallest space seen instead of the mark's own height, e.g.
			// ascent 0, descent 0, space 14 gives 14.
			return heights.LineHeight == 0 ? heights.MaxSpaceHeight : heights.LineHeight;
		}
	}
	class SpaceHeightsCalculatorState : ParagraphHeightsCalculatorState {
		public SpaceHeightsCalculatorState(Paragraph paragraph) : base(paragraph) { }
		public override ParagraphHeights CalculateHeights(Layout.Box box, ParagraphHeights heights) {
			// Spaces do not touch ascent or descent. They only matter if the line ends up
			// otherwise empty.
			int maxSpaceHeight = Math.Max(box.Bounds.Height, heights.MaxSpaceHeight);
			return new ParagraphHeights(heights.MaxAscentAndFree, heights.MaxDescent, heights.MaxFloatingObjectWidth, heights.MinHeight, heights.MaxHeight, maxSpaceHeight);
		}
	}
	class LineBreakHeightsCalculatorState : ParagraphHeightsCalculatorState {
		public LineBreakHeightsCalculatorState(Paragraph paragraph) : base(paragraph) { }
		public override ParagraphHeights CalculateHeights(Layout.Box box, ParagraphHeights heights) {
			int lineHeight = Math.Max(CalculateLineHeight(box, heights), heights.MaxFloatingObjectWidth);
			int minHeight = Math.Max(heights.MinHeight, lineHeight);
			int maxHeight = lineHeight + heights.MaxHeight;
			// Zeroing the per-line fields starts the next line empty, so its LineHeight is 0 until
			// something raises it.
			return new ParagraphHeights(0, 0, 0, minHeight, maxHeight, 0);
		}
		protected virtual int CalculateLineHeight(Layout.Box box, ParagraphHeights heights) {
			// A line with nothing measured yet takes the break box's own height.
			return heights.LineHeight == 0 ? box.Bounds.Height : heights.LineHeight;
		}
	}
	class TextHeightsCalculatorState : ParagraphHeightsCalculatorState {
		public TextHeightsCalculatorState(Paragraph paragraph) : base(paragraph) { }
		protected virtual int CalcAscentAndFree(Layout.Box box) { return box.CalcAscentAndFree(PieceTable); }
		protected virtual int CalcDescent(Layout.Box box) { return box.CalcDescent(PieceTable); }
		public override ParagraphHeights CalculateHeights(Layout.Box box, ParagraphHeights heights) {
			// Keeps the largest ascent and descent separately, so the line height is max ascent
			// plus max descent even when they come from different boxes.
			int maxAscentAndFree = Math.Max(heights.MaxAscentAndFree, CalcAscentAndFree(box));
			int maskDescent = Math.Max(heights.MaxDescent, CalcDescent(box));
			return new ParagraphHeights(maxAscentAndFree, maskDescent, heights.MaxFloatingObjectWidth, heights.MinHeight, heights.MaxHeight, heights.MaxSpaceHeight);
		}
	}
	class InlineDrawingObjectHeightsCalculatorState : ParagraphHeightsCalculatorState {
		public InlineDrawingObjectHeightsCalculatorState(Paragraph paragraph) : base(paragraph) { }
		public override ParagraphHeights CalculateHeights(Layout.Box box, ParagraphHeights heights) {
			IDrawingObjectBox objectBox = box as IDrawingObjectBox;
			Debug.Assert(objectBox != null);
			DrawingObjectContainerRun containerRun = (DrawingObjectContainerRun)box.GetRun(PieceTable);
			Debug.Assert(containerRun.Inline);
			// The object box is updated from its run before its Bounds.Height is read below.
			FloatingObjectSizeController fosc = new FloatingObjectSizeController(PieceTable, null);
			fosc.UpdateFloatingObjectBox(objectBox, containerRun);
			// The object's whole height counts as ascent, and descent is left unchanged.
			int ascentAndFree = Math.Max(heights.MaxAscentAndFree, box.Bounds.Height);
			return new ParagraphHeights(ascentAndFree, heights.MaxDescent, heights.MaxFloatingObjectWidth, heights.MinHeight, heights.MaxHeight, heights.MaxSpaceHeight);
		}
	}
	#endregion
}
