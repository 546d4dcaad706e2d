/*
 * Splits the preliminary page of a sheet into the printed pages of a page set and copies
 * single-cell text boxes onto each page. Build picks a pages builder from the sheet's print order
 * and asks it for pages until it returns null. Each page is added to the page set and gets the
 * first preliminary grid index of its page column and page row as offsets. It then receives the
 * text boxes that fall inside it, with their grid indexes shifted by those offsets. Boxes are
 * found by binary search within row ranges taken from the row info list shared with the pages
 * builder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Office.Layout;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class PageSetSingleBoxesBuilder : IPageSetPartialBuilder {
		public void Build(DocumentLayout layout, PageSetBuilderContext context) {
			PreliminaryDocumentLayout preliminaryLayout = context.PreliminaryLayout;
			PageSetGrids grids = context.Grids;
			PageSetGridOffsets offsets = context.Offsets;
			PageSet pageSet = context.PageSet;
			Page page = preliminaryLayout.PreliminaryPage;
			BoxColumnIndexComparable boxPredicate = new BoxColumnIndexComparable(page);			
			List<PreliminaryPageRowInfo> pageRowInfos = new List<PreliminaryPageRowInfo>();
			PageSetGrid gridColumns = grids.GridColumns;
			PageSetGrid gridRows = grids.GridRows;
			Worksheet sheet = preliminaryLayout.Sheet;
			// The row info list starts empty and is handed to the pages builder;
			// AppendSignleTextBoxes reads it for every page.
			PagesBuilderBase pagesBuilder = CreatePagesBuilder(sheet.PrintSetup.PagePrintOrder, preliminaryLayout, pageRowInfos, gridColumns.Count, gridRows.Count);
			pagesBuilder.ColumnRepeatedAreaIndex = gridColumns.RepeatedAreaGridIndex;
			pagesBuilder.RowRepeatedAreaIndex = gridRows.RepeatedAreaGridIndex;
			PageGrid firstRowGrids = page.GridRows;
			IList<SingleCellTextBox> originalBoxes = page.Content.SingleBoxes;
			Page pageCurrent = pagesBuilder.CreatePage(gridColumns, gridRows);
			while (pageCurrent != null) {
				pageSet.AddPage(pageCurrent);
				// Offsets are read from the pages builder's current page column and row index
				// right after CreatePage, so they belong to the page just made.
				int columnGridOffset = GetGridOffset(offsets.OffsetColumns, pagesBuilder.CurrentPageColumnIndex);
				int rowGridOffset = GetGridOffset(offsets.OffsetRows, pagesBuilder.CurrentPageRowIndex);
				pageCurrent.ColumnGridOffset = columnGridOffset;
				pageCurrent.RowGridOffset = rowGridOffset;
				AppendSignleTextBoxes(sheet, pageRowInfos, boxPredicate, firstRowGrids, originalBoxes, pageCurrent, columnGridOffset, rowGridOffset);
				pageCurrent = pagesBuilder.CreatePage(gridColumns, gridRows);
			}
			// PageSet caches PrintableCount on its first read and uses this value to compute it,
			// so it has to be set before that count is read.
			pageSet.RepeatedAreaPageCount = pagesBuilder.RepeatedAreaPageCount;
		}
		/// <summary>
		/// DownThenOver selects the N-ordered builder; any other order selects the Z-ordered one.
		/// </summary>
		PagesBuilderBase CreatePagesBuilder(PagePrintOrder order, PreliminaryDocumentLayout preliminaryLayout, List<PreliminaryPageRowInfo> pageRowInfos, int pageColumnsCount, int pageRowsCount) {
			if (order == PagePrintOrder.DownThenOver)
				return new NOrderedPagesBuilder(preliminaryLayout, pageRowInfos, pageColumnsCount, pageRowsCount);
			else
				return new ZOrderedPagesBuilder(preliminaryLayout, pageRowInfos, pageColumnsCount, pageRowsCount);
		}
		int GetGridOffset(List<PageGridOffset> offset, int index) {
			return offset[index].FirstPreliminaryGridIndex;
		}
		/// <summary>
		/// Each pair of neighbouring row infos bounds one row of boxes, running from one past the
		/// earlier row's LastCellIndex up to the later row's LastCellIndex. Within that range, the
		/// first and last boxes whose columns fall on the page are found by searching with the
		/// page's first and last model column. Each box between them is then shifted onto the page.
		/// Rows whose model index lies past the page's last actual row are skipped.
		/// </summary>
		void AppendSignleTextBoxes(Worksheet sheet, List<PreliminaryPageRowInfo> pageRowInfos, BoxColumnIndexComparable predicate, PageGrid preliminaryGridRows, IList<SingleCellTextBox> preliminaryBoxes, Page targetPage, int columnGridOffset, int rowGridOffset) {
			int rowInfosCount = pageRowInfos.Count;
			if (rowInfosCount <= 0)
				return;
			Debug.Assert(pageRowInfos.Count >= 2);
			PageGrid preliminaryGridColumns = predicate.GridColumns;
			PageGrid grdiColumns = targetPage.GridColumns;
			PageGrid gridRows = targetPage.GridRows;
			int gridColumnsCount = grdiColumns.Count;
			int gridRowsCount = gridRows.Count;
			for (int infoIndex = 1; infoIndex < rowInfosCount; infoIndex++) {
				PreliminaryPageRowInfo rowInfoFirst = pageRowInfos[infoIndex - 1];
				PreliminaryPageRowInfo rowInfoSecond = pageRowInfos[infoIndex];
				predicate.ModelColumnIndex = grdiColumns.First.ModelIndex;
				// Example: LastCellIndex values of 4 and 9 give the box range 5 to 9.
				int firstCellIndex = rowInfoFirst.LastCellIndex + 1;
				int lastCellIndex = rowInfoSecond.LastCellIndex;
				int firstBoxIndex = GetFirstBoxIndex(preliminaryGridColumns, grdiColumns, preliminaryBoxes, firstCellIndex, lastCellIndex, predicate);
				if (firstBoxIndex < 0)
					continue;
				if (preliminaryGridRows[rowInfoSecond.GridRowIndex].ModelIndex > gridRows.ActualLast.ModelIndex)
					continue;
				predicate.ModelColumnIndex = grdiColumns.Last.ModelIndex;
				int lastBoxIndex = GetLastBoxIndex(preliminaryGridColumns, grdiColumns, preliminaryBoxes, firstCellIndex, lastCellIndex, predicate, firstBoxIndex);
				Debug.Assert(lastBoxIndex >= firstBoxIndex);
				for (int boxIndex = firstBoxIndex; boxIndex <= lastBoxIndex; boxIndex++) {
					SingleCellTextBox box = TryCreateShiftedBox(preliminaryBoxes[boxIndex], columnGridOffset, rowGridOffset, gridColumnsCount, gridRowsCount);
					if (box != null)
						targetPage.Content.SingleBoxes.Add(box);
				}
			}
		}
		/// <summary>
		/// A negative search result is the complement of the insertion point, and an insertion
		/// point past lastCellIndex means no box in the range. The found box is kept only if its
		/// model column lies between the page's first and last model columns.
		/// </summary>
		int GetFirstBoxIndex(PageGrid preliminaryGridColumns, PageGrid targetGridColumns, IList<SingleCellTextBox> preliminaryBoxes, int firstCellIndex, int lastCellIndex, BoxColumnIndexComparable predicate) {
			int firstIndex = Algorithms.BinarySearchReverseOrder(preliminaryBoxes, predicate, firstCellIndex, lastCellIndex);
			if (firstIndex < 0) {
				firstIndex = ~firstIndex;
				if (firstIndex > lastCellIndex)
					return -1;
			}
			int gridColumnIndex = preliminaryBoxes[firstIndex].GridColumnIndex;
			int modelColumnIndex = preliminaryGridColumns[gridColumnIndex].ModelIndex;
			if ((modelColumnIndex >= targetGridColumns.First.ModelIndex) && modelColumnIndex <= targetGridColumns.Last.ModelIndex)
				return firstIndex;
			return -1;
		}
		/// <summary>
		/// On a miss, the box just before the insertion point is taken, capped at lastCellIndex;
		/// for example, a complement of 12 gives 11. If that box's model column lies past the
		/// page's last column, firstRowBoxIndex is returned, so the caller copies only that one
		/// box.
		/// </summary>
		int GetLastBoxIndex(PageGrid preliminaryGridColumns, PageGrid targetGridColumns, IList<SingleCellTextBox> preliminaryBoxes, int firstCellIndex, int lastCellIndex, BoxColumnIndexComparable predicate, int firstRowBoxIndex) {
			int lastIndex = Algorithms.BinarySearchReverseOrder(preliminaryBoxes, predicate, firstCellIndex, lastCellIndex);
			if (lastIndex < 0) {
				lastIndex = ~lastIndex;
				lastIndex--;
				lastIndex = Math.Min(lastIndex, lastCellIndex);
			}
			int gridColumnIndex = preliminaryBoxes[lastIndex].GridColumnIndex;
			int modelColumnIndex = preliminaryGridColumns[gridColumnIndex].ModelIndex;
			if (modelColumnIndex <= targetGridColumns.Last.ModelIndex)
				return lastIndex;
			else
				return firstRowBoxIndex;
		}
		/// <summary>
		/// Shifts the box onto the page and rejects it when its column or row falls outside the
		/// page grid. Clip columns are clamped to the page: column 12 with offset 10 on a 5-column
		/// page becomes 2, and clip columns 9 to 15 become 0 to 4. The copy keeps the original's
		/// format index, flags and text width.
		/// </summary>
		SingleCellTextBox TryCreateShiftedBox(SingleCellTextBox box, int offsetX, int offsetY, int gridColumnsCount, int gridRowsCount) {
			short gridColumnIndex = (short)(box.GridColumnIndex - offsetX);
			int gridRowIndex = box.GridRowIndex - offsetY;
			if (CheckInValidGridIndex(gridColumnIndex, gridColumnsCount) || CheckInValidGridIndex(gridRowIndex, gridRowsCount))
				return null;
			short clipFirstColumnIndex = (short)Math.Max(0, box.ClipFirstColumnIndex - offsetX);
			short clipLastColumnIndex = (short)Math.Min(gridColumnsCount - 1, box.ClipLastColumnIndex - offsetX);
			if (CheckInValidGridIndex(clipFirstColumnIndex, gridColumnsCount) || CheckInValidGridIndex(clipLastColumnIndex, gridColumnsCount))
				return null;
			SingleCellTextBox result = new SingleCellTextBox(box.DisplayFormatIndex, box.HasCell, box.HasPivotIndent);
			result.TextWidth = box.TextWidth;
			result.GridColumnIndex = gridColumnIndex;
			result.GridRowIndex = gridRowIndex;
			result.ClipFirstColumnIndex = clipFirstColumnIndex;
			result.ClipLastColumnIndex = clipLastColumnIndex;
			return result;
		}
		/// <summary>
		/// True when index lies outside 0 to count - 1.
		/// </summary>
		bool CheckInValidGridIndex(int index, int count) {
			return index < 0 || index >= count;
		}
	}
	/// <summary>
	/// Search key for row infos: CompareTo gives the model row of the info's grid row minus
	/// ModelRowIndex, which is negative when the info's row comes before the key. ModelRowIndex
	/// starts at -1, so the caller sets it before comparing.
	/// </summary>
	public class RowInfoRowIndexComparable : IComparable<PreliminaryPageRowInfo> {
		#region Fields
		readonly PageGrid gridRows;
		int modelRowIndex = -1;
		#endregion
		public RowInfoRowIndexComparable(Page page) {
			Guard.ArgumentNotNull(page, "page");
			gridRows = page.GridRows;
			modelRowIndex = -1;
		}
		#region Properties
		public int ModelRowIndex { get { return modelRowIndex; } set { modelRowIndex = value; } }
		#endregion
		public int CompareTo(PreliminaryPageRowInfo other) {
			return gridRows[other.GridRowIndex].ModelIndex - modelRowIndex;
		}
	}
	/// <summary>
	/// Search key for text boxes by model column. AppendSignleTextBoxes sets ModelColumnIndex to
	/// the page's first or last model column before each search, and reads GridColumns to map box
	/// columns to model columns.
	/// </summary>
	public class BoxColumnIndexComparable : IComparable<SingleCellTextBox> {
		#region Fields
		readonly PageGrid gridColumns;
		int modelColumnIndex = -1;
		#endregion
		public BoxColumnIndexComparable(Page page) {
			Guard.ArgumentNotNull(page, "page");
			gridColumns = page.GridColumns;
			modelColumnIndex = -1;
		}
		#region Properties
		public PageGrid GridColumns { get { return gridColumns; } }
		public int ModelColumnIndex { get { return modelColumnIndex; } set { modelColumnIndex = value; } }
		#endregion
		public int CompareTo(SingleCellTextBox other) {
			return gridColumns[other.GridColumnIndex].ModelIndex - modelColumnIndex;
		}
	}
}
