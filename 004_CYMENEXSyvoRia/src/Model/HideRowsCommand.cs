/*
 * Hides or unhides a span of worksheet rows through one shared sequence. Bounded ranges and the
 * row visibility map are told about the change, and drawing anchors are invalidated through a
 * history item. Each row the enumerator yields goes to a per-row delegate that tracks the deepest
 * outline level. Then dependents are notified, the outline group is optionally updated, the active
 * view is corrected and the sheet's event is raised. The sheet's row-unhide notification flag
 * stays off for the whole run.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Utils;
using CYMENEX.Data;
namespace CYMENEX.SyvoRia.Model
{
	#region HideRowsCommand
	public class HideRowsCommand : HideUnhideCommandBase
	{
		public HideRowsCommand(Worksheet sheet, int startIndex, int endIndex, bool needUpdateOutline)
			: base(sheet, startIndex, endIndex, needUpdateOutline)
		{
		}
		protected override ResetGroupCacheType ResetType { get { return ResetGroupCacheType.Row; } }
		protected internal override void ExecuteCore()
		{
			Worksheet.NeedRowUnhideNotified = false;
			HideUnhideRows(StartIndex, EndIndex, new HideUnhideRowDelegate(HideRow), true);
			Worksheet.NeedRowUnhideNotified = true;
		}
		protected delegate void HideUnhideRowDelegate(Row row);
		protected void HideUnhideRows(int startIndex, int endIndex, HideUnhideRowDelegate action, bool hide)
		{
			this.MaxOutlineLevel = 0;
			// The hide flag is passed to both bounded ranges and, in HideUnhideCore, the row
			// visibility map before any per-row delegate runs.
			Worksheet.BoundedRanges.OnRowVisibilityChanged(startIndex, endIndex, hide);
			InvalidateAnchorDatasByRows(startIndex, endIndex);
			HideUnhideCore(startIndex, endIndex, action, hide);
			CellIntervalRange affectedRange = CellIntervalRange.CreateRowInterval(Worksheet, startIndex, PositionType.Absolute, endIndex, PositionType.Absolute);
			NotifyHideUnhide(affectedRange);
			if (NeedUpdateOutline && MaxOutlineLevel > 0)
				UpdateOutlineGroup(startIndex, endIndex, this.MaxOutlineLevel, hide);
			CorrectActiveView(startIndex, endIndex);
			this.Worksheet.RaiseHideUnhideRows(startIndex, endIndex, hide);
		}
		private void HideUnhideCore(int startIndex, int endIndex, HideUnhideRowDelegate action, bool hide)
		{
			this.Worksheet.Rows.RowsVisibility.OnRowsVisibilityChange(startIndex, endIndex, hide);
			foreach (Row row in Worksheet.Rows.GetExistingRows(startIndex, endIndex, false))
				action(row);
		}
		/// <summary>
		/// Hiding writes no Row property here; the hidden state goes through RowsVisibility, so
		/// this delegate only tracks the outline level.
		/// </summary>
		private void HideRow(Row row)
		{
			this.MaxOutlineLevel = Math.Max(MaxOutlineLevel, row.OutlineLevel);
		}
		protected override GroupCollector CreateGroupCollector(Worksheet sheet)
		{
			return new RowGroupCollector(Worksheet);
		}
		/// <summary>
		/// Same lookup as the column version: the position after the first non-hidden row yielded
		/// between groupIndex and index-1, groupIndex if there is none, and index if the group
		/// starts at or after it.
		/// </summary>
		protected override int GetFirstNotHiddenGroupIndex(int groupIndex, int index) 
		{
			if (groupIndex >= index)
				return index;
			IEnumerator<Row> enumerator = Worksheet.Rows.GetExistingRowsEnumerator(groupIndex, index - 1, true);
			while (enumerator.MoveNext())
			{
				Row row = enumerator.Current;
				if (!row.IsHidden)
					return row.RowIndex + 1;
			}
			return groupIndex;
		}
		/// <summary>
		/// Right-side counterpart: one less than the first non-hidden row yielded between index+1
		/// and groupIndex, otherwise groupIndex, or index when the group ends at or before it.
		/// </summary>
		protected override int GetLastNotHiddenGroupIndex(int index, int groupIndex)
		{
			if (groupIndex <= index)
				return index;
			IEnumerator<Row> enumerator = Worksheet.Rows.GetExistingRowsEnumerator(index + 1, groupIndex, false);
			while (enumerator.MoveNext())
			{
				Row row = enumerator.Current;
				if (!row.IsHidden)
					return row.RowIndex - 1;
			}
			return groupIndex;
		}
		protected override void ApplyIsCollapsed(int index, bool collapse)
		{
			Worksheet.Rows[index].IsCollapsed = collapse;
		}
		void InvalidateAnchorDatasByRows(int startIndex, int endIndex)
		{
			// Skipped when the sheet has neither drawing objects nor VML shapes. Otherwise the
			// invalidation is added to the document history and then executed.
			if (Worksheet.DrawingObjects.Count <= 0 && Worksheet.VmlDrawing.Shapes.Count <= 0)
				return;
			InvalidateAnchorDataByRowHistoryItem item = new InvalidateAnchorDataByRowHistoryItem(Worksheet, startIndex, endIndex);
			DocumentModel.History.Add(item);
			item.Execute();
		}
		protected virtual void CorrectActiveView(int start, int end)
		{
			ModelWorksheetView activeView = Worksheet.ActiveView;
			int rowTop = activeView.TopLeftCell.Row;
			// Scrolls only when the current top row lies inside the span.
			if (start > rowTop || rowTop > end)
				return;
			// The last visible row on the sheet becomes the new scrolled top if it lies above the
			// current top. A negative result is ignored.
			int newTop = this.Worksheet.Rows.RowsVisibility.GetLastVisibleRowIndex(0, this.Worksheet.MaxRowCount - 1);
			if (newTop < rowTop && newTop >= 0)
			{
				int column = activeView.ScrolledTopLeftCell.Column;
				activeView.ScrolledTopLeftCell = new CellPosition(column, newTop);
			}
		}
	}
	#endregion
	#region UnhideRowsCommand
	public class UnhideRowsCommand : HideRowsCommand
	{
		public UnhideRowsCommand(Worksheet sheet, int startIndex, int endIndex, bool needUpdateOutline)
			: base(sheet, startIndex, endIndex, needUpdateOutline)
		{
		}
		protected internal override void ExecuteCore()
		{
			Worksheet.NeedRowUnhideNotified = false;
			HideUnhideRows(StartIndex, EndIndex, new HideUnhideRowDelegate(UnhideRow), false);
			Worksheet.NeedRowUnhideNotified = true;
		}
		private void UnhideRow(Row row)
		{
			MaxOutlineLevel = Math.Max(MaxOutlineLevel, row.OutlineLevel);
			// A row with a zero custom height has that custom height cleared through the
			// document's row height calculator.
			if (row.IsCustomHeight && row.Height == 0)
				this.DocumentModel.RowHeightCalculator.ClearCustomHeight(row);
		}
		/// <summary>
		/// Runs the hide-time scroll check first. Then, with frozen rows and a span starting above
		/// the top row, it moves the top-left row up to start and grows the vertical split by the
		/// difference. Example: top row 10 and start 7 add 3.
		/// </summary>
		protected override void CorrectActiveView(int start, int end)
		{
			base.CorrectActiveView(start, end);
			ModelWorksheetView activeView = Worksheet.ActiveView;
			if (!activeView.IsRowsFrozen())
				return;
			int rowTop = activeView.TopLeftCell.Row;
			if (start >= rowTop)
				return;
			int column = activeView.TopLeftCell.Column;
			activeView.TopLeftCell = new CellPosition(column, start);
			activeView.VerticalSplitPosition += rowTop - start;
		}
	}
	#endregion
}
