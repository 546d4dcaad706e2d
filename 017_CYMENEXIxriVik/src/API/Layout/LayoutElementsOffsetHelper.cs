/*
 * Shifts the bounds of layout elements by one fixed point while visiting them, moving positions
 * into a container's coordinates; LayoutComment runs it with its content location. Each override
 * moves the element it receives and then passes it to the base visitor method of the same name.
 * Bookmark and range-permission start and end boxes move only horizontally, and every other
 * handled element moves on both axes.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using System.Drawing;
	using CYMENEX.IxriVik.API.Layout;
	using CYMENEX.IxriVik.API.Native;
	using Office;
	#region LayoutElementsOffsetHelper
	internal class LayoutElementsOffsetHelper : LayoutVisitor {
		/// <summary>
		/// Holds the amount added to X and Y. It is fixed at construction, so one instance always
		/// applies the same shift.
		/// </summary>
		readonly Point offset;
		public LayoutElementsOffsetHelper(Point offset) {
			this.offset = offset;
		}
		#region OffsetBounds
		/// <summary>
		/// Keeps the size and writes back a rectangle at the shifted location through SetBounds.
		/// For example, (5, 3, 20, 10) with offsets (100, 200) becomes (105, 203, 20, 10).
		/// </summary>
		void OffsetBounds(LayoutElementBase box, int xOffset, int yOffset) {
			Rectangle originalBounds = box.Bounds;
			Point newLocation = new Point(originalBounds.X + xOffset, originalBounds.Y + yOffset);
			Rectangle newBounds = new Rectangle(newLocation, originalBounds.Size);
			box.SetBounds(newBounds);
		}
		/// <summary>
		/// Applies the full shift on both axes with the stored offset.
		/// </summary>
		void OffsetBounds(LayoutElementBase box) {
			OffsetBounds(box, offset.X, offset.Y);
		}
		#endregion
		/// <summary>
		/// The column is moved before control passes to the base method.
		/// </summary>
		protected internal override void VisitColumn(LayoutColumn column) {
			OffsetBounds(column);
			base.VisitColumn(column);
		}
		protected internal override void VisitBookmarkEndBox(BookmarkBox bookmarkEndBox) {
			// The Y offset is zero, so with offset (100, 200) a bookmark end box at (5, 3) lands
			// at (105, 3), not at (105, 203).
			OffsetBounds(bookmarkEndBox, offset.X, 0);
			base.VisitBookmarkEndBox(bookmarkEndBox);
		}
		protected internal override void VisitBookmarkStartBox(BookmarkBox bookmarkStartBox) {
			// Uses the same horizontal-only shift as the bookmark end box.
			OffsetBounds(bookmarkStartBox, offset.X, 0);
			base.VisitBookmarkStartBox(bookmarkStartBox);
		}
		/// <summary>
		/// The highlight area gets both offsets, unlike the range-permission start and end markers
		/// that follow.
		/// </summary>
		protected internal override void VisitRangePermissionHighlightAreaBox(RangePermissionHighlightAreaBox rangePermissionHighlightAreaBox) {
			OffsetBounds(rangePermissionHighlightAreaBox);
			base.VisitRangePermissionHighlightAreaBox(rangePermissionHighlightAreaBox);
		}
		protected internal override void VisitRangePermissionStartBox(RangePermissionBox rangePermissionStartBox) {
			// The range-permission start marker keeps its Y, like the bookmark boxes.
			OffsetBounds(rangePermissionStartBox, offset.X, 0);
			base.VisitRangePermissionStartBox(rangePermissionStartBox);
		}
		protected internal override void VisitRangePermissionEndBox(RangePermissionBox rangePermissionEndBox) {
			// The end marker matches the start marker, so both markers stay on their original
			// vertical position.
			OffsetBounds(rangePermissionEndBox, offset.X, 0);
			base.VisitRangePermissionEndBox(rangePermissionEndBox);
		}
		/// <summary>
		/// From here to the end, every handler applies the full offset on both axes.
		/// </summary>
		protected internal override void VisitFieldHighlightAreaBox(FieldHighlightAreaBox fieldHighlightAreaBox) {
			OffsetBounds(fieldHighlightAreaBox);
			base.VisitFieldHighlightAreaBox(fieldHighlightAreaBox);
		}
		protected internal override void VisitHiddenTextUnderlineBox(HiddenTextUnderlineBox hiddenTextUnderlineBox) {
			OffsetBounds(hiddenTextUnderlineBox);
			base.VisitHiddenTextUnderlineBox(hiddenTextUnderlineBox);
		}
		protected internal override void VisitHighlightAreaBox(HighlightAreaBox highlightAreaBox) {
			OffsetBounds(highlightAreaBox);
			base.VisitHighlightAreaBox(highlightAreaBox);
		}
		protected internal override void VisitHyphenBox(PlainTextBox hyphen) {
			OffsetBounds(hyphen);
			base.VisitHyphenBox(hyphen);
		}
		protected internal override void VisitSoftHyphenBox(PlainTextBox softHyphen) {
			OffsetBounds(softHyphen);
			base.VisitSoftHyphenBox(softHyphen);
		}
		protected internal override void VisitNonBreakingHyphenBox(PlainTextBox nonBreakingHyphenBox) {
			OffsetBounds(nonBreakingHyphenBox);
			base.VisitNonBreakingHyphenBox(nonBreakingHyphenBox);
		}
		protected internal override void VisitInlinePictureBox(InlinePictureBox inlinePictureBox) {
			OffsetBounds(inlinePictureBox);
			base.VisitInlinePictureBox(inlinePictureBox);
		}
		protected internal override void VisitLineBreakBox(PlainTextBox lineBreakBox) {
			OffsetBounds(lineBreakBox);
			base.VisitLineBreakBox(lineBreakBox);
		}
		protected internal override void VisitNumberingListMarkBox(NumberingListMarkBox numberingListMarkBox) {
			OffsetBounds(numberingListMarkBox);
			base.VisitNumberingListMarkBox(numberingListMarkBox);
		}
		protected internal override void VisitNumberingListWithSeparatorBox(NumberingListWithSeparatorBox numberingListWithSeparatorBox) {
			OffsetBounds(numberingListWithSeparatorBox);
			base.VisitNumberingListWithSeparatorBox(numberingListWithSeparatorBox);
		}
		protected internal override void VisitParagraphMarkBox(PlainTextBox paragraphMarkBox) {
			OffsetBounds(paragraphMarkBox);
			base.VisitParagraphMarkBox(paragraphMarkBox);
		}
		protected internal override void VisitPlainTextBox(PlainTextBox plainTextBox) {
			OffsetBounds(plainTextBox);
			base.VisitPlainTextBox(plainTextBox);
		}
		/// <summary>
		/// Rows are shifted like text boxes, so a row and its boxes each receive the same offset in
		/// their own handler.
		/// </summary>
		protected internal override void VisitRow(LayoutRow row) {
			OffsetBounds(row);
			base.VisitRow(row);
		}
		protected internal override void VisitSpaceBox(PlainTextBox spaceBox) {
			OffsetBounds(spaceBox);
			base.VisitSpaceBox(spaceBox);
		}
		protected internal override void VisitSpecialTextBox(PlainTextBox specialTextBox) {
			OffsetBounds(specialTextBox);
			base.VisitSpecialTextBox(specialTextBox);
		}
		protected internal override void VisitStrikeoutBox(StrikeoutBox strikeoutBox) {
			OffsetBounds(strikeoutBox);
			base.VisitStrikeoutBox(strikeoutBox);
		}
		protected internal override void VisitTabSpaceBox(PlainTextBox tabSpaceBox) {
			OffsetBounds(tabSpaceBox);
			base.VisitTabSpaceBox(tabSpaceBox);
		}
		protected internal override void VisitUnderlineBox(UnderlineBox underlineBox) {
			OffsetBounds(underlineBox);
			base.VisitUnderlineBox(underlineBox);
		}
		/// <summary>
		/// Tables, floating tables, table rows and cells each take the full offset separately.
		/// </summary>
		protected internal override void VisitTable(LayoutTable table) {
			OffsetBounds(table);
			base.VisitTable(table);
		}
		protected internal override void VisitFloatingTable(LayoutFloatingTable floatingTable) {
			OffsetBounds(floatingTable);
			base.VisitFloatingTable(floatingTable);
		}
		protected internal override void VisitTableRow(LayoutTableRow tableRow) {
			OffsetBounds(tableRow);
			base.VisitTableRow(tableRow);
		}
		protected internal override void VisitTableCell(LayoutTableCell tableCell) {
			OffsetBounds(tableCell);
			base.VisitTableCell(tableCell);
		}
		protected internal override void VisitParagraphFrameBox(ParagraphFrameBox paragraphFrameBox) {
			OffsetBounds(paragraphFrameBox);
			base.VisitParagraphFrameBox(paragraphFrameBox);
		}
		protected internal override void VisitInlineDrawingObjectBox(InlineDrawingObjectBox inlineDrawingObjectBox) {
			OffsetBounds(inlineDrawingObjectBox);
			base.VisitInlineDrawingObjectBox(inlineDrawingObjectBox);
		}
		protected internal override void VisitPageNumberBox(PlainTextBox pageNumberBox) {
			OffsetBounds(pageNumberBox);
			base.VisitPageNumberBox(pageNumberBox);
		}
		/// <summary>
		/// Note separators and footnote and endnote reference boxes also take the full offset.
		/// </summary>
		protected internal override void VisitNoteSeparatorBox(NoteSeparatorBox noteSeparatorBox) {
			OffsetBounds(noteSeparatorBox);
			base.VisitNoteSeparatorBox(noteSeparatorBox);
		}
		protected internal override void VisitContinuationNoteSeparatorBox(NoteContinuationSeparatorBox noteContinuationSeparatorBox) {
			OffsetBounds(noteContinuationSeparatorBox);
			base.VisitContinuationNoteSeparatorBox(noteContinuationSeparatorBox);
		}
		protected internal override void VisitFootnoteReferenceBox(FootnoteReferenceBox footnoteReferenceBox) {
			OffsetBounds(footnoteReferenceBox);
			base.VisitFootnoteReferenceBox(footnoteReferenceBox);
		}
		protected internal override void VisitEndnoteReferenceBox(EndnoteReferenceBox endnoteReferenceBox) {
			OffsetBounds(endnoteReferenceBox);
			base.VisitEndnoteReferenceBox(endnoteReferenceBox);
		}
	}
	#endregion
}
