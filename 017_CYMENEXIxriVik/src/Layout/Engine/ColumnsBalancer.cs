/*
 * Evens out the columns of the last filled page area when a multi-column section is followed by a
 * continuous one. Balance checks section and page conditions and picks a restart position. It then
 * binary-searches for the smallest area height whose content still fits the same page and area,
 * testing each height with a full reformat through FormatContent. Probes run with controller
 * events unsubscribed. A legacy-rules step can enlarge the chosen height before the final
 * reformat.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region ColumnsBalancer
	public class ColumnsBalancer {
		readonly ParagraphFormatter paragraphFormatter;

		public ColumnsBalancer(ParagraphFormatter paragraphFormatter) {
			this.paragraphFormatter = paragraphFormatter;
		}
		/// <summary>
		/// Shortcuts to shared layout state, all reached through the paragraph formatter's
		/// controller.
		/// </summary>
		ParagraphFormatter ParagraphFormatter { get { return paragraphFormatter; } }
		DocumentFormattingController Controller { get { return this.ParagraphFormatter.Controller; } }
		PageController PageController { get { return Controller.PageController; } }
		PageAreaController PageAreaController { get { return Controller.PageAreaController; } }
		RowsController RowsController { get { return Controller.RowsController; } }
		DocumentModel DocumentModel { get { return Controller.DocumentModel; } }
		PieceTable PieceTable { get { return Controller.PieceTable; } }
		IDocumentFormattingContext Context { get { return Controller.Context; } }

		public InnerParagraphFormatResult Balance(InnerParagraphFormatResult sectionFinishResult) {
			// The section checked is the one about to start; its predecessor is the multi-column
			// section being balanced.
			bool balance = ShouldBalanceColumns(DocumentModel.Sections[sectionFinishResult.FinishSectionResult.NextSectionIndex]);
			if (!balance)
				return sectionFinishResult;

			int lastNonEmptyPageIndex = GetLastNonEmptyPageIndex();
			if (lastNonEmptyPageIndex < 0)
				return sectionFinishResult;
			int lastNonEmptyPageAreaIndex = GetLastNonEmptyPageAreaIndex(lastNonEmptyPageIndex);
			if (lastNonEmptyPageAreaIndex < 0)
				return sectionFinishResult;

			Page page = this.PageController.Pages[lastNonEmptyPageIndex];
			PageArea area = page.Areas[lastNonEmptyPageAreaIndex];
			if (!ShouldBalanceColumns(page, area))
				return sectionFinishResult;

			DocumentModelPosition restartPosition = CalculateRestartPosition(lastNonEmptyPageIndex, lastNonEmptyPageAreaIndex);
			int areaHeight = CalculateOptimalAreaHeight(lastNonEmptyPageIndex, lastNonEmptyPageAreaIndex, restartPosition, area.Bounds.Height);
			if (this.PageController.DocumentModel.CompatibilitySettings.UseLegacyFormattingRulesForContinuousSections)
				areaHeight = AdjustOptimalHeightAsWord2010Does(restartPosition, lastNonEmptyPageIndex, lastNonEmptyPageAreaIndex, areaHeight);
			return FormatContent(restartPosition, lastNonEmptyPageIndex, lastNonEmptyPageAreaIndex, areaHeight);
		}
		/// <summary>
		/// Finds the smallest height in [0, maxAreaHeight] at which content fits, treating fit as
		/// monotonic in height. Example with maxAreaHeight 100: mid 50 fits, so high becomes 49;
		/// mid 24 fails, so low becomes 25; this repeats until low passes high. If no height fits,
		/// the result is maxAreaHeight + 1.
		/// </summary>
		int CalculateOptimalAreaHeight(int pageIndex, int areaIndex, DocumentModelPosition restartPosition, int maxAreaHeight) {
			int result = maxAreaHeight;
			// Events stay off across all probe reformats and are restored in finally even if a
			// probe throws.
			Controller.UnsubscribeFromEvents();
			try {
				var low = 0;
				var high = maxAreaHeight;
				while (low <= high) {
					var mid = (low + ((high - low) >> 1));
					var res = IsContentFitToArea(restartPosition, pageIndex, areaIndex, mid);
					if (res)
						high = mid - 1;
					else
						low = mid + 1;
				}
				result = low;
			}
			finally {
				Controller.SubscribeToEvents();
			}
			return result;
		}
		/// <summary>
		/// Reformats at the searched height, then inspects the resulting area. The height is raised
		/// only when the last row of the last column holds more than one box and the
		/// spacing-adjusted bottom lies below the area's bottom, and then only by that difference.
		/// An empty area kept only for notes leaves the height unchanged.
		/// </summary>
		int AdjustOptimalHeightAsWord2010Does(DocumentModelPosition restartPosition, int targetPageIndex, int targetPageAreaIndex, int areaHeight) {
			Controller.UnsubscribeFromEvents();
			try {
				FormatContent(restartPosition, targetPageIndex, targetPageAreaIndex, areaHeight);
			}
			finally {
				Controller.SubscribeToEvents();
			}
			int resultPageIndex = GetLastNonEmptyPageIndex();
			PageArea resultArea = this.PageController.Pages[resultPageIndex].Areas[targetPageAreaIndex];
			if (IsEmptyAreaWithNotes(resultArea, targetPageAreaIndex))
				return areaHeight;

			Row last = resultArea.Columns.Last.Rows.Last;
			bool createEmptyRow = last.Boxes.Count > 1;
			if (!createEmptyRow)
				return areaHeight;
			int areaBottom = resultArea.Bounds.Bottom;
			int bottomNoSpacing = CalculateAreaBottomBasedOnParagraphSpacingAfter_WinWord2010AndEarlier(resultArea);
			if (bottomNoSpacing > areaBottom)
				return areaHeight + (bottomNoSpacing - areaBottom);
			return areaHeight;
		}
		/// <summary>
		/// Raises each column's spacing-free last-row bottom to the largest one and splits the
		/// leftover spacing evenly. Example: bottoms 100 and 90 with 10 units of spacing each give
		/// 20; 10 of that goes to levelling the second column, so the result is 100 + 10 / 2 = 105.
		/// If no column has rows, the result is 0.
		/// </summary>
		int CalculateAreaBottomBasedOnParagraphSpacingAfter_WinWord2010AndEarlier(PageArea area) {
			List<int> list = new List<int>();
			int totalAdditionalSpace = 0;
			int maxBoundBottom = 0;
			foreach (Column column in area.Columns) {
				Row lastRow = column.Rows.Last;
				if (lastRow == null)
					continue;
				int boundsBottomNoSpacing = CalculateRowBottomNoSpacingAfter(lastRow);
				list.Add(boundsBottomNoSpacing);
				maxBoundBottom = Math.Max(maxBoundBottom, boundsBottomNoSpacing);
				totalAdditionalSpace += lastRow.Bounds.Bottom - boundsBottomNoSpacing;
			}
			if (list.Count <= 0)
				return maxBoundBottom;
			int moreSpace = totalAdditionalSpace;
			for (int i = list.Count - 1; i >= 0; i--)
				moreSpace -= (maxBoundBottom - list[i]);
			if (moreSpace <= 0)
				return maxBoundBottom;
			else
				return maxBoundBottom + moreSpace / list.Count;
		}
		/// <summary>
		/// Only a paragraph's last row carries its spacing after, which is converted to layout
		/// units before it is subtracted.
		/// </summary>
		int CalculateRowBottomNoSpacingAfter(Row row) {
			if (row.IsLastParagraphRow) {
				int spacingAfter = row.Paragraph.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(row.Paragraph.SpacingAfter);
				return row.Bounds.Bottom - spacingAfter;
			}
			else
				return row.Bounds.Bottom;
		}
		/// <summary>
		/// Balancing is skipped for footnotes placed at the page bottom, for a single column
		/// holding one row, or when any column ends in a column break; &amp;&amp; binds tighter
		/// than || here.
		/// </summary>
		bool ShouldBalanceColumns(Page page, PageArea area) {
			if (page.InnerFootnotes != null && page.InnerFootnotes.Count > 0 && area.Section.Footnotes.Position == NotePosition.BottomOfPage)
				return false;
			if (area.Columns.Count == 1 && area.Columns.First.Rows.Count == 1 || ContainsColumnBreak(area))
				return false;

			return true;
		}
		/// <summary>
		/// Balancing needs to be enabled on the controller, the section must start continuously,
		/// the previous section must have several columns, and no page break may be forced between
		/// the two.
		/// </summary>
		bool ShouldBalanceColumns(Section section) {
			if (!Controller.ColumnBalancingAllowed)
				return false;

			if (section.GeneralSettings.StartType != SectionStartType.Continuous) return false;

			Section previousSection = section.GetPreviousSection();
			if (previousSection == null || previousSection.Columns.ColumnCount == 1)
				return false;

			return !PageAreaControllerState.ShouldForceNextPageBreak(previousSection, section);
		}
		/// <summary>
		/// Runs one full reformat with the target area limited to areaHeight, until the section
		/// finishes or balancing aborts. The handler and balance mode are removed in finally on
		/// every exit path.
		/// </summary>
		InnerParagraphFormatResult FormatContent(DocumentModelPosition restartPosition, int targetPageIndex, int targetPageAreaIndex, int areaHeight) {
			Controller.PageController.BeginBalanceColumns(targetPageIndex, targetPageAreaIndex, areaHeight);
			this.PageController.PageFormattingStarted += OnPageFormattingStarted;
			try {
				Controller.ResetFrom(restartPosition, true);
				this.ParagraphFormatter.Restart(restartPosition);
				this.ParagraphFormatter.ChangeState(DocumentFormatterStateType.BeginParagraphFormatting, false);
				InnerParagraphFormatResult result;
				do {
					result = this.ParagraphFormatter.FormatParagraphCore();
					if (result.Status == InnerParagraphFormatStatus.ColumnBalancingAborted)
						return result;
				} while (result.Status != InnerParagraphFormatStatus.FinishSection);
				return result;
			}
			finally {
				this.PageController.PageFormattingStarted -= OnPageFormattingStarted;
				Controller.PageController.EndBalanceColumns();
			}
		}
		/// <summary>
		/// Content fits when formatting was not aborted and the last non-empty page and area did
		/// not move past the ones being balanced.
		/// </summary>
		bool IsContentFitToArea(DocumentModelPosition restartPosition, int initialNonEmptyPage, int initialBalancePageArea, int areaHeight) {
			InnerParagraphFormatResult result = FormatContent(restartPosition, initialNonEmptyPage, initialBalancePageArea, areaHeight);
			if (result.Status == InnerParagraphFormatStatus.ColumnBalancingAborted)
				return false;
			int lastNonEmptyPageIndex = GetLastNonEmptyPageIndex();
			if (lastNonEmptyPageIndex > initialNonEmptyPage)
				return false;
			int lastNonEmptyPageAreaIndex = GetLastNonEmptyPageAreaIndex(lastNonEmptyPageIndex);
			if (lastNonEmptyPageAreaIndex > initialBalancePageArea)
				return false;
			return true;
		}
		/// <summary>
		/// Any footnote or endnote layout makes every page count as non-empty, so the last page is
		/// returned.
		/// </summary>
		int GetLastNonEmptyPageIndex() {
			PageCollection pages = Controller.PageController.Pages;
			for (int i = pages.Count - 1; i >= 0; i--)
				if (!pages[i].IsEmpty || Context.FootnotesLayout.Count > 0 || Context.EndnotesLayout.Count > 0)
					return i;
			return -1;
		}
		int GetLastNonEmptyPageAreaIndex(int pageIndex) {
			PageAreaCollection areas = Controller.PageController.Pages[pageIndex].Areas;
			for (int i = areas.Count - 1; i >= 0; i--)
				if (!areas[i].IsEmpty || Context.FootnotesLayout.Contains(i) || Context.EndnotesLayout.Contains(i))
					return i;
			return -1;
		}
		/// <summary>
		/// When the target page starts, cached floating objects are re-registered and the
		/// horizontal position controller is recreated, so rows there are laid out with those
		/// objects present.
		/// </summary>
		void OnPageFormattingStarted(object sender, PageFormattingCompleteEventArgs e) {
			ColumnsBalanceInfo info = this.PageController.BalanceInfo;
			Debug.Assert(info != null);
			if (info.FloatingObjectCache.Count == 0 || e.Page.PageIndex != info.TargetPageIndex)
				return;
			foreach (DrawingObjectBox obj in info.FloatingObjectCache)
				this.PageController.FloatingObjectsLayout.Add(obj.GetDrawingObjectRun(), obj);
			this.RowsController.RecreateHorizontalPositionController();
		}
		bool ContainsColumnBreak(PageArea area) {
			foreach (Column column in area.Columns) {
				if (column.Rows.Last != null && column.Rows.Last.Boxes.Last is ColumnBreakBox)
					return true;
			}
			return false;
		}
		/// <summary>
		/// An empty area holding only notes restarts from the previous area's end. Otherwise it
		/// restarts from the area's first position, moved back for floating tables.
		/// CalculateResetFromPosition then adjusts the result.
		/// </summary>
		DocumentModelPosition CalculateRestartPosition(int pageIndex, int areaIndex) {
			PageArea area = Context.DocumentLayout.Pages[pageIndex].Areas[areaIndex];
			DocumentModelPosition position;
			if (IsEmptyAreaWithNotes(area, areaIndex)) {
				PageArea previousPageArea = GetPreviousPageArea(pageIndex, areaIndex);
				Debug.Assert(previousPageArea != null);
				position = previousPageArea.GetLastPosition(PieceTable);
			}
			else {
				position = area.GetFirstPosition(PieceTable);
				position = AdjustPositionAccordingFloatingTable(area, position);
			}
			return DocumentChangesHandler.CalculateResetFromPosition(Controller, PieceTable, position, DocumentLayoutResetType.PrimaryLayoutFormPosition, false);
		}
		/// <summary>
		/// Takes the earliest start of any floating table in the same section and piece table that
		/// begins before the position, setting LockPosition on each table that moved it.
		/// </summary>
		DocumentModelPosition AdjustPositionAccordingFloatingTable(PageArea area, DocumentModelPosition position) {
			foreach (FloatingTableBox floatingTable in this.PageController.FloatingTablesLayout.Items) {
				if (((object)floatingTable.Section == (object)area.Section) && PieceTable.Equals(floatingTable.PieceTable)) {
					FormatterPosition floatingPosition = floatingTable.GetFirstFormatterPosition();
					DocumentModelPosition modelPosition = PositionConverter.ToDocumentModelPosition(PieceTable, floatingPosition);
					if (modelPosition < position) {
						position = modelPosition;
						floatingTable.LockPosition = true;
					}
				}
			}
			return position;
		}
		bool IsEmptyAreaWithNotes(PageArea area, int areaIndex) {
			return area.IsEmpty && (Context.FootnotesLayout.Contains(areaIndex) || Context.EndnotesLayout.Contains(areaIndex));
		}
		/// <summary>
		/// From the first area, steps back while the page at pageIndex holds only notes. Example:
		/// if page 3 is notes-only and page 2 is not, the result is pages[1].Areas.Last. Returns
		/// null when the walk reaches page 0.
		/// </summary>
		PageArea GetPreviousPageArea(int pageIndex, int areaIndex) {
			PageCollection pages = Context.DocumentLayout.Pages;
			if (areaIndex > 0)
				return pages[pageIndex].Areas[areaIndex - 1];
			while (pageIndex > 0 && pages[pageIndex].ContainsNotesOnly) pageIndex--;
			if (pageIndex > 0)
				return pages[pageIndex - 1].Areas.Last;
			return null;
		}
	}
	#endregion
}
