/*
 * A paragraph formatter state that lays out a floating table starting at the current paragraph,
 * then returns the formatter to paragraph-start formatting after the table. A table already in the
 * floating tables layout is skipped. Otherwise the table is formatted, its boxes are added to the
 * layout, and following content is kept off the pages the table fills. If the table lands on the
 * current page and forces a restart, the formatter rolls back instead and every floating table's
 * position is locked.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class FloatingTableFormatting : ParagraphFormatterState {
		public FloatingTableFormatting(ParagraphFormatter formatter) : base(formatter) { }
		FloatingTablesLayout FloatingTablesLayout { get => Formatter.RowsController.FloatingTablesLayout; }
		/// <summary>
		/// Index of the last page in the page controller, which is the page currently being filled.
		/// </summary>
		int ParentPageIndex { get => Formatter.PageController.PageCount - 1; }
		public override DocumentFormatterStateType Type { get => DocumentFormatterStateType.FloatingTableFormatting; }
		public override InnerParagraphFormatResult FormatParagraph() {
			ParagraphIndex endParagraphIndex;
			if (!FloatingTablesLayout.TrySkipFloatingTable(Formatter.ParagraphIndex, out endParagraphIndex))
				if (!TryFormatTable(out endParagraphIndex))
					return InnerParagraphFormatResult.Continue();
			// The resume index is capped at the second-to-last paragraph; for example, with 10
			// paragraphs it is at most 8.
			Formatter.ParagraphIndex = endParagraphIndex.Min(new ParagraphIndex(Formatter.PieceTable.Paragraphs.Count - 2));
			Formatter.ChangeState(DocumentFormatterStateType.BeginParagraphFormatting, false);
			return InnerParagraphFormatResult.Continue();
		}
		bool TryFormatTable(out ParagraphIndex endParagraphIndex) {
			FloatingTableFormatter tableFormatter = Formatter.CreateFloatingTableFormatter();
			List<FloatingTableBox> floatingTableBoxes = tableFormatter.Format();
			Formatter.RowsController.AddFloatingTablesToLayout(floatingTableBoxes);
			// Several boxes mean the table spans pages, so every page except the last is closed at
			// the end of its table part.
			if (floatingTableBoxes.Count > 1)
				SuppressFollowingContentFormattingForMiddlePages(floatingTableBoxes);
			// A restart is checked only when the first part lands on the current page or the piece
			// table is a header or footer. Otherwise the current page is ended at the last run of
			// the table's starting paragraph.
			if (floatingTableBoxes[0].PageIndex == ParentPageIndex || PieceTable.IsHeaderFooter) {
				FloatingObjectRestartPosition floatingObjectRestartPosition = Formatter.RowsController.CalculateRestartPositionDueFloatingTable(floatingTableBoxes[0]);
				if (floatingObjectRestartPosition != null) {
					Formatter.LastRestartDueToFloatingObjectParagraphStartPos = Formatter.LineFormatter.ParagraphStartPos;
					Formatter.RowsController.LastRestartDueToFloatingObjectPosition = floatingObjectRestartPosition;
					Formatter.RollbackDueFloatingObject(floatingObjectRestartPosition);
					endParagraphIndex = ParagraphIndex.DontCare;
					Formatter.Controller.Context.FloatingTablesLayout.Items.ForEach(box => box.LockPosition = true);
					return false;
				}
			} else
				SuppressFollowingContentFormattingForFirstPage(Formatter.ParagraphIndex);
			// Only this table's boxes are unlocked once it is placed without a restart.
			floatingTableBoxes.ForEach(box => box.LockPosition = false);
			endParagraphIndex = tableFormatter.EndParagraphIndex;
			// Pages are added until the page controller has at least as many pages as the table
			// needs.
			while (Formatter.PageController.PageCount < tableFormatter.GetPageCount())
				Formatter.RowsController.MoveRowToNextPage();
			return true;
		}
		void SuppressFollowingContentFormattingForFirstPage(ParagraphIndex paragraphIndex) {
			var lastPageLastPosition = new PageLastPosition(new FormatterPosition(Formatter.PieceTable.Paragraphs[paragraphIndex].LastRunIndex), PageLastPositionType.None);
			Formatter.PageController.SetPageLastPosition(lastPageLastPosition);
		}
		void SuppressFollowingContentFormattingForMiddlePages(List<FloatingTableBox> floatingTableBoxes) {
			for (int i = 0; i < floatingTableBoxes.Count - 1; i++) {
				var lastPageLastPosition = new PageLastPosition(new FormatterPosition(floatingTableBoxes[i].GetLastFormatterPosition().RunIndex), PageLastPositionType.None);
				Formatter.PageController.SetPageLastPosition(lastPageLastPosition, floatingTableBoxes[i].PageIndex);
			}
		}
	}
}
