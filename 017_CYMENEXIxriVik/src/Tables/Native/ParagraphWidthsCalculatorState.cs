/*
 * Accumulates a paragraph's width measures as a state machine fed one box at a time. Each state's
 * CalculateWidths folds a box into a new ParagraphWidths value: minimum, maximum, current line,
 * current word and widest floating object. GetNextState picks the state for the next box from the
 * box's kind. A word closes into the minimum at a separator or line break, and a line closes into
 * the maximum at a line break. After a center or right tab, a chain of aligned states carries the
 * remaining tab space forward, using values set in CalculateWidths, so each such state must
 * calculate before it is asked for a successor.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Tables.Native {
	#region ParagraphWidthsCalculatorState
	internal abstract class ParagraphWidthsCalculatorState {
		protected ParagraphWidthsCalculatorState(Paragraph paragraph) {
			Paragraph = paragraph;
		}
		protected Paragraph Paragraph { get; }
		protected PieceTable PieceTable { get { return Paragraph.PieceTable; } }
		protected DocumentModel DocumentModel { get { return Paragraph.DocumentModel; } }
		public abstract ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths);
		internal abstract ParagraphWidthsCalculatorState GetTextWidthsCalculatorState();
		internal abstract ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState();
		internal virtual ParagraphWidthsCalculatorState GetLineBreakWidthsCalculatorState() {
			return new LineBreakWidthsCalculatorState(Paragraph);
		}
		/// <summary>
		/// Chooses the successor from the box alone, before that box is measured; lineWidth is used
		/// only to find the tab stop a tab box reaches. Tests run in order: non-inline drawing
		/// object, tab, word separator, line break, and otherwise text.
		/// </summary>
		public ParagraphWidthsCalculatorState GetNextState(Box box, int lineWidth) {
			IDrawingObjectBox drawingObjectBox = box as IDrawingObjectBox;
			if (drawingObjectBox != null) {
				DrawingObjectContainerRun drawingObjectRun = (DrawingObjectContainerRun)box.GetRun(PieceTable);
				// The floating state wraps this one, so the states it hands out afterwards are the
				// ones this state would have given, and the word and line sequence continues
				// unbroken.
				if (!drawingObjectRun.Inline)
					return new FloatingObjectWidthsCalculatorState(Paragraph, this);
			}

			TabSpaceBox tabSpaceBox = box as TabSpaceBox;
			if (tabSpaceBox != null) {
				// A new controller is started for the paragraph at every tab box, so the tab found
				// depends only on lineWidth.
				TabsController tabController = new TabsController();
				tabController.BeginParagraph(Paragraph);
				TabInfo tab = tabController.GetNextTab(lineWidth);
				if (tab.IsDefault)
					return GetTextWidthsCalculatorState();
				switch (tab.Alignment) {
					case TabAlignmentType.Left:
						return new LeftTabWidthCalculatorState(Paragraph, tab);
					case TabAlignmentType.Center:
						return new CenterTabWidthCalculatorState(Paragraph, tab);
					case TabAlignmentType.Right:
						return new RightTabWidthCalculatorState(Paragraph, tab);
					case TabAlignmentType.Decimal:
					// Decimal and numbering tabs get no state of their own and fall through to the
					// classification below.
					case TabAlignmentType.Numbering:
						break;
				}
			}

			if (IsWordSeparator(box))
				return GetWordSeparatorWidthsCalculatorState();
			else
				if (box.IsLineBreak)
					return GetLineBreakWidthsCalculatorState();
				else
					return GetTextWidthsCalculatorState();
		}
		/// <summary>
		/// White space and dashes end a word. An inline object does so only when the compatibility
		/// mode is above v11; in other modes it is measured as text.
		/// </summary>
		private bool IsWordSeparator(Box box) {
			if (box.IsWhiteSpaceBox)
				return true;
			if (box.IsDashBox)
				return true;
			if (box.IsInlineObject && DocumentModel.CompatibilitySettings.CompatibilityMode > CYMENEX.Office.Compatibility.OfficeCompatibilityMode.v11)
				return true;
			return false;
		}
		/// <summary>
		/// A floating object with wrap None, or a horizontal rule with zero DxWidth, contributes no
		/// width.
		/// </summary>
		protected bool ShouldConsiderDrawingObjectBounds(DrawingObjectContainerRun drawingObjectRun) {
			if (!drawingObjectRun.Inline && drawingObjectRun.TextWrap.Type == DrawingObjectTextWrapType.None)
				return false;
			if (drawingObjectRun.ContainerProperties.HorizontalRule && drawingObjectRun.ContainerProperties.DxWidth == 0)
				return false;
			return true;
		}
		/// <summary>
		/// Non-drawing boxes give Bounds.Width as is. Drawing boxes, which are expected to be
		/// inline here, are first updated by the size controller, or give 0 when
		/// ShouldConsiderDrawingObjectBounds rejects them.
		/// </summary>
		protected int CalculateNormalBoxWidth(Box box) {
			IDrawingObjectBox drawingObjectBox = box as IDrawingObjectBox;
			if (drawingObjectBox != null) {
				DrawingObjectContainerRun drawingObjectRun = (DrawingObjectContainerRun)box.GetRun(PieceTable);
				Debug.Assert(drawingObjectRun.Inline == true);
				if (ShouldConsiderDrawingObjectBounds(drawingObjectRun)) {
					FloatingObjectSizeController sizeController = new FloatingObjectSizeController(PieceTable, null);
					sizeController.UpdateFloatingObjectBox(drawingObjectBox, drawingObjectRun);
				}
				else
					return 0;
			}
			return box.Bounds.Width;
		}
		/// <summary>
		/// Only a center tab with positive remaining space (position) changes the width. The larger
		/// half of the box is counted, plus the part of the smaller half that does not fit before
		/// the stop. E.g. width 7, position 10: halves 3 and 4, and 10-3 is not negative, so the
		/// result is 4. With position 2, 2-3 is -1, so the result is 4+1=5.
		/// </summary>
		protected int CalculateAlignedBoxWidth(Box box, TabAlignmentType alignment, int position) {
			int boxWidth = CalculateNormalBoxWidth(box);
			if ((position <= 0) || alignment != TabAlignmentType.Center)
				return boxWidth;
			int halfWidth = boxWidth / 2;
			int partToLeft = boxWidth - halfWidth;
			int moveDoc = position - halfWidth;
			if (moveDoc < 0)
				partToLeft = partToLeft + Math.Abs(moveDoc);
			return partToLeft;
		}
	}
	#endregion

	#region EmptyParagraphWidthsCalculatorState
	internal class EmptyParagraphWidthsCalculatorState : ParagraphWidthsCalculatorState {
		public EmptyParagraphWidthsCalculatorState(Paragraph paragraph) : base(paragraph) {
		}

		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			return widths;
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new TextWidthsCalculatorState(Paragraph);
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new WordSeparatorWidthsCalculatorState(Paragraph);
		}
	}
	#endregion

	#region TextWidthsCalculatorState
	internal class TextWidthsCalculatorState : ParagraphWidthsCalculatorState {
		public TextWidthsCalculatorState(Paragraph paragraph) : base(paragraph) {
		}

		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			int boxWidth = CalculateBoxWidth(box);
			return CalculateWidths(box, boxWidth, widths);
		}

		protected virtual ParagraphWidths CalculateWidths(Box box, int boxWidth, ParagraphWidths widths) {
			return new ParagraphWidths(widths.MinWidth, widths.MaxWidth, widths.LineWidth + boxWidth,
				widths.WordWidth + boxWidth, widths.MaxFloatingObjectWidth);
		}
		protected virtual int CalculateBoxWidth(Box box) {
			return CalculateNormalBoxWidth(box);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new TextWidthsCalculatorState(Paragraph);
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new WordSeparatorWidthsCalculatorState(Paragraph);
		}
	}
	#endregion

	#region WordSeparatorWidthsCalculatorState
	internal class WordSeparatorWidthsCalculatorState : TextWidthsCalculatorState {
		public WordSeparatorWidthsCalculatorState(Paragraph paragraph) : base(paragraph) {
		}

		/// <summary>
		/// Closes the word before the separator into the minimum, e.g. min 20 and word 35 give 35.
		/// An inline-object separator also counts as a word of its own width. The separator
		/// lengthens the line, not a word, and the word restarts at 0.
		/// </summary>
		protected override ParagraphWidths CalculateWidths(Box box, int boxWidth, ParagraphWidths widths) {
			int wordWidth = Math.Max(widths.WordWidth, widths.MinWidth);

			if (box.IsInlineObject)
				wordWidth = Math.Max(boxWidth, wordWidth);

			int lineWidth = widths.LineWidth + boxWidth;
			return new ParagraphWidths(wordWidth, widths.MaxWidth, lineWidth, 0, widths.MaxFloatingObjectWidth);
		}
	}
	#endregion

	#region LineBreakWidthsCalculatorState
	internal class LineBreakWidthsCalculatorState : ParagraphWidthsCalculatorState {
		public LineBreakWidthsCalculatorState(Paragraph paragraph) : base(paragraph) {
		}

		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			int minWidth = Math.Max(widths.WordWidth, widths.MinWidth);
			int maxWidth = Math.Max(widths.LineWidth, widths.MaxWidth);
			return new ParagraphWidths(minWidth, maxWidth, 0, 0, widths.MaxFloatingObjectWidth);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new TextWidthsCalculatorState(Paragraph);
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new WordSeparatorWidthsCalculatorState(Paragraph);
		}
	}
	#endregion

	#region FloatingObjectWidthsCalculatorState
	internal class FloatingObjectWidthsCalculatorState : ParagraphWidthsCalculatorState {
		public FloatingObjectWidthsCalculatorState(Paragraph paragraph, ParagraphWidthsCalculatorState prevState) : base(paragraph) {
			PrevState = prevState;
		}
		/// <summary>
		/// State current when the floating object was met; all transitions are delegated to it, and
		/// it may itself be a floating state when objects follow each other.
		/// </summary>
		ParagraphWidthsCalculatorState PrevState { get; }
		/// <summary>
		/// Only MaxFloatingObjectWidth can change, because line and word pass through untouched.
		/// The width used is that of the rectangle bounding the rotated outline, truncated to int.
		/// </summary>
		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			IDrawingObjectBox drawingObjectBox = (IDrawingObjectBox)box;
			DrawingObjectContainerRun drawingObjectRun = (DrawingObjectContainerRun)box.GetRun(PieceTable);
			if (!ShouldConsiderDrawingObjectBounds(drawingObjectRun))
				return widths;

			FloatingObjectSizeController sizeController = new FloatingObjectSizeController(PieceTable, null);
			sizeController.UpdateFloatingObjectBox(drawingObjectBox, drawingObjectRun);

			float angle = DocumentModel.UnitConverter.ModelUnitsToDegreeF(drawingObjectRun.DrawingObject.RotationAngle);
			RectangleF rotatedRect = RectangleUtils.BoundingRectangle(drawingObjectBox.RelativeOutlineBounds, angle);

			int maxFloatingObjectWidth = Math.Max((int)rotatedRect.Width, widths.MaxFloatingObjectWidth);

			return new ParagraphWidths(widths.MinWidth, widths.MaxWidth, widths.LineWidth, widths.WordWidth, 
				maxFloatingObjectWidth);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return PrevState.GetTextWidthsCalculatorState();
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return PrevState.GetWordSeparatorWidthsCalculatorState();
		}
		internal override ParagraphWidthsCalculatorState GetLineBreakWidthsCalculatorState() {
			return PrevState.GetLineBreakWidthsCalculatorState();
		}
	}
	#endregion

	#region TabWidthCalculatorState
	internal abstract class TabWidthCalculatorState : ParagraphWidthsCalculatorState {
		protected TabWidthCalculatorState(Paragraph paragraph, TabInfo tab) : base(paragraph) {
			Tab = tab;
		}
		protected TabInfo Tab { get; }
		protected int TabWidth { get; private set; }
		/// <summary>
		/// A left tab's gap raises the minimum; aligned tabs override this to keep the minimum as
		/// it was.
		/// </summary>
		protected virtual int CalculateMinWidth(int tabWidth, int minWidth) {
			return Math.Max(tabWidth, minWidth);
		}
		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			int lineWidth = widths.LineWidth;

			int layoutTabPos = Tab.GetLayoutPosition(DocumentModel.ToDocumentLayoutUnitConverter);
			TabWidth = layoutTabPos - lineWidth;

			lineWidth = Math.Max(layoutTabPos, lineWidth);

			int minWidth = CalculateMinWidth(TabWidth, widths.MinWidth);

			int wordWidth = Math.Max(TabWidth, widths.WordWidth);

			return new ParagraphWidths(minWidth, widths.MaxWidth, lineWidth, wordWidth, widths.MaxFloatingObjectWidth);
		}
	}
	#endregion

	#region LeftTabWidthCalculatorState
	internal class LeftTabWidthCalculatorState : TabWidthCalculatorState {
		public LeftTabWidthCalculatorState(Paragraph paragraph, TabInfo tab) : base(paragraph, tab) {
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new TextWidthsCalculatorState(Paragraph);
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new WordSeparatorWidthsCalculatorState(Paragraph);
		}
	}
	#endregion

	#region AlignedTabWidthCalculatorState
	/// <summary>
	/// Text or separators after a center or right tab go to states that receive TabWidth as the
	/// space left before the stop.
	/// </summary>
	internal abstract class AlignedTabWidthCalculatorState : TabWidthCalculatorState {
		protected AlignedTabWidthCalculatorState(Paragraph paragraph, TabInfo tab) : base(paragraph, tab) {
		}
		protected override int CalculateMinWidth(int tabWidth, int minWidth) {
			return minWidth;
		}
		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new FirstWordSeparatorAfterAlignedTabWidthsCalculatorState(Paragraph, Tab, TabWidth);
		}
	}
	#endregion

	#region CenterTabWidthCalculatorState
	internal class CenterTabWidthCalculatorState : AlignedTabWidthCalculatorState {
		public CenterTabWidthCalculatorState(Paragraph paragraph, TabInfo tab) : base(paragraph, tab) {
		}
		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new CenterAlignedTextWidthsCalculatorState(Paragraph, Tab, TabWidth);
		}
	}
	#endregion
	#region RightTabWidthCalculatorState
	internal class RightTabWidthCalculatorState : AlignedTabWidthCalculatorState {
		public RightTabWidthCalculatorState(Paragraph paragraph, TabInfo tab) : base(paragraph, tab) {
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new RightAlignedTextWidthsCalculatorState(Paragraph, Tab, TabWidth, 0);
		}
	}
	#endregion

	#region CenterAlignedTextWidthsCalculatorState
	internal class CenterAlignedTextWidthsCalculatorState : TextWidthsCalculatorState {
		public CenterAlignedTextWidthsCalculatorState(Paragraph paragraph, TabInfo tab, int tabWidth) : base(paragraph) {
			Tab = tab;
			TabWidth = tabWidth;
		}
		TabInfo Tab { get; }
		int TabWidth { get; }
		int AlignedBoxWidth { get; set; }
		/// <summary>
		/// The result is kept so the successor's space shrinks by it, e.g. TabWidth 70 and an
		/// aligned width of 4 leave 66.
		/// </summary>
		protected override int CalculateBoxWidth(Box box) {
			AlignedBoxWidth = CalculateAlignedBoxWidth(box, Tab.Alignment, TabWidth);
			return AlignedBoxWidth;
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new FirstWordSeparatorAfterAlignedTabWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new CenterAlignedTextWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth);
		}
	}
	#endregion

	#region RightAlignedTextWidthsCalculatorState
	internal class RightAlignedTextWidthsCalculatorState : TextWidthsCalculatorState {
		public RightAlignedTextWidthsCalculatorState(Paragraph paragraph, TabInfo tab, int tabWidth, int alignedTextWidth) : base(paragraph) {
			Tab = tab;
			TabWidth = tabWidth;
			AlignedTextWidth = alignedTextWidth;
		}
		TabInfo Tab { get; }
		int TabWidth { get; }
		int AlignedBoxWidth { get; set; }
		int AlignedTextWidth { get; set; }

		/// <summary>
		/// The whole aligned run, not the word, raises the minimum, so the word is left unchanged
		/// while the line grows. E.g. boxes of 10 then 15 after the tab give AlignedTextWidth 10,
		/// then 25 in the next state.
		/// </summary>
		protected override ParagraphWidths CalculateWidths(Box box, int boxWidth, ParagraphWidths widths) {
			int textWidth = Math.Max(AlignedTextWidth, widths.MinWidth);
			return new ParagraphWidths(textWidth, widths.MaxWidth, widths.LineWidth + boxWidth, widths.WordWidth, widths.MaxFloatingObjectWidth);
		}

		/// <summary>
		/// Runs before CalculateWidths above, so the box is already included in AlignedTextWidth
		/// there. For a right tab, the aligned width equals the plain width.
		/// </summary>
		protected override int CalculateBoxWidth(Box box) {
			AlignedBoxWidth = CalculateAlignedBoxWidth(box, Tab.Alignment, TabWidth);
			AlignedTextWidth += AlignedBoxWidth;
			return AlignedBoxWidth;
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new FirstWordSeparatorAfterAlignedTabWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new RightAlignedTextWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth, AlignedTextWidth);
		}
	}
	#endregion

	#region WordSeparatorAfterAlignedTextWidthsCalculatorState
	internal class WordSeparatorAfterAlignedTextWidthsCalculatorState : WordSeparatorWidthsCalculatorState {
		public WordSeparatorAfterAlignedTextWidthsCalculatorState(Paragraph paragraph, TabInfo tab, int tabWidth, int centeredWordWidth,
			int centeredLineWidth) : base(paragraph) {
			Tab = tab;
			TabWidth = tabWidth;
			AlignedWordWidth = centeredWordWidth;
			AlignedLineWidth = centeredLineWidth;
		}
		TabInfo Tab { get; }
		protected int TabWidth { get; }
		protected int AlignedBoxWidth { get; set; }
		protected int AlignedWordWidth { get; set; }
		protected int AlignedLineWidth { get; set; }

		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			AlignedBoxWidth = CalculateAlignedBoxWidth(box, Tab.Alignment, TabWidth);
			int lineWidth = widths.LineWidth + AlignedBoxWidth;
			int dx = lineWidth - AlignedLineWidth;
			AlignedWordWidth -= dx;
			AlignedLineWidth += dx;

			int wordWidth = Math.Max(widths.WordWidth, widths.MinWidth);

			return new ParagraphWidths(wordWidth, widths.MaxWidth, lineWidth, 0, widths.MaxFloatingObjectWidth);
		}
		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new WordSeparatorAfterAlignedTextWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth, AlignedWordWidth, AlignedLineWidth);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new AlignedTextAfterWordSeparatorWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth, AlignedWordWidth, AlignedLineWidth);
		}
	}
	#endregion

	#region FirstWordSeparatorAfterAlignedTabWidthsCalculatorState
	internal class FirstWordSeparatorAfterAlignedTabWidthsCalculatorState : WordSeparatorWidthsCalculatorState {
		public FirstWordSeparatorAfterAlignedTabWidthsCalculatorState(Paragraph paragraph, TabInfo tab, int tabWidth) : base(paragraph) {
			Tab = tab;
			TabWidth = tabWidth;
		}
		TabInfo Tab { get; }
		protected int TabWidth { get; }
		protected int AlignedBoxWidth { get; set; }
		protected int AlignedWordWidth { get; set; }
		protected int AlignedLineWidth { get; set; }

		/// <summary>
		/// Records the word and line reached just before the first separator after an aligned tab.
		/// Unlike a plain separator, this state does not raise the minimum; the word restarts at 0.
		/// </summary>
		protected override ParagraphWidths CalculateWidths(Box box, int boxWidth, ParagraphWidths widths) {
			AlignedWordWidth = widths.WordWidth;
			AlignedLineWidth = widths.LineWidth;
			int lineWidth = widths.LineWidth + boxWidth;

			return new ParagraphWidths(widths.MinWidth, widths.MaxWidth, lineWidth, 0, widths.MaxFloatingObjectWidth);
		}

		protected override int CalculateBoxWidth(Box box) {
			AlignedBoxWidth = CalculateAlignedBoxWidth(box, Tab.Alignment, TabWidth);
			return AlignedBoxWidth;
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new WordSeparatorAfterAlignedTextWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth, AlignedWordWidth, AlignedLineWidth);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new AlignedTextAfterWordSeparatorWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth, AlignedWordWidth, AlignedLineWidth);
		}
	}
	#endregion

	#region AlignedTextAfterWordSeparatorWidthsCalculatorState
	internal class AlignedTextAfterWordSeparatorWidthsCalculatorState : ParagraphWidthsCalculatorState {
		public AlignedTextAfterWordSeparatorWidthsCalculatorState(Paragraph paragraph, TabInfo tab, int tabWidth, int alignedWordWidth, 
			int alignedLineWidth) : base(paragraph) {
			Tab = tab;
			TabWidth = tabWidth;
			AlignedWordWidth = alignedWordWidth;
			AlignedLineWidth = alignedLineWidth;
		}

		TabInfo Tab { get; }
		int TabWidth { get; }
		int AlignedBoxWidth { get; set; }
		int AlignedWordWidth { get; }
		int AlignedLineWidth { get; }

		/// <summary>
		/// The line grows by the aligned width, and the word grows by the plain width. E.g. with a
		/// center tab, a 7-wide box and TabWidth 2 add 5 to the line and 7 to the word. The aligned
		/// values pass on unchanged.
		/// </summary>
		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			AlignedBoxWidth = CalculateAlignedBoxWidth(box, Tab.Alignment, TabWidth);
			int normalBoxWidth = CalculateNormalBoxWidth(box);
			int wordWidth = widths.WordWidth + normalBoxWidth;
			int lineWidth = widths.LineWidth + AlignedBoxWidth;
			return new ParagraphWidths(widths.MinWidth, widths.MaxWidth, lineWidth, wordWidth, widths.MaxFloatingObjectWidth);
		}

		internal override ParagraphWidthsCalculatorState GetTextWidthsCalculatorState() {
			return new AlignedTextAfterWordSeparatorWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth, 
				AlignedWordWidth, AlignedLineWidth);
		}

		internal override ParagraphWidthsCalculatorState GetWordSeparatorWidthsCalculatorState() {
			return new WordSeparatorAfterAlignedTextWidthsCalculatorState(Paragraph, Tab, TabWidth - AlignedBoxWidth, 
				AlignedWordWidth, AlignedLineWidth);
		}

		internal override ParagraphWidthsCalculatorState GetLineBreakWidthsCalculatorState() {
			return new LineBreakAfterAlignedTextWidthsCalculatorState(Paragraph, AlignedWordWidth, AlignedLineWidth);
		}
	}
	#endregion
	#region LineBreakAfterAlignedTextWidthsCalculatorState
	internal class LineBreakAfterAlignedTextWidthsCalculatorState : LineBreakWidthsCalculatorState {
		public LineBreakAfterAlignedTextWidthsCalculatorState(Paragraph paragraph, int alignedWordWidth, int alignedLineWidth) : base(paragraph) {
			AlignedWordWidth = alignedWordWidth;
			AlignedLineWidth = alignedLineWidth;
		}
		protected int AlignedWordWidth { get; }
		protected int AlignedLineWidth { get; }

		public override ParagraphWidths CalculateWidths(Box box, ParagraphWidths widths) {
			int minWidth = Math.Max(widths.WordWidth,  AlignedWordWidth - (widths.LineWidth - AlignedLineWidth));
			minWidth = Math.Max(minWidth, widths.MinWidth);
			int maxWidth = Math.Max(widths.LineWidth, widths.MaxWidth);
			return new ParagraphWidths(minWidth, maxWidth, 0, 0, widths.MaxFloatingObjectWidth);
		}
	}
	#endregion
}
