/*
 * Hides or unhides a span of worksheet columns. HideColumnsCommand runs each column in the span
 * through a per-column delegate and records the deepest outline level it meets. It then notifies
 * dependent ranges and charts, optionally updates the matching outline group, corrects the active
 * view's scroll position and raises the sheet's hide/unhide event. UnhideColumnsCommand reuses
 * that sequence with its own delegate and its own view correction. Both clear the sheet's
 * column-unhide notification flag around the per-column loop and set it again afterwards.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Data;
namespace CYMENEX.SyvoRia.Model
{
	#region HideColumnsCommand
	public class HideColumnsCommand : HideUnhideCommandBase
	{
		public HideColumnsCommand(Worksheet sheet, int startIndex, int endIndex, bool needUpdateOutline)
			: base(sheet, startIndex, endIndex, needUpdateOutline)
		{
		}
		protected override ResetGroupCacheType ResetType { get { return ResetGroupCacheType.Column; } }
		protected internal override void ExecuteCore()
		{
			HideColumns(StartIndex, EndIndex);
		}
		private void HideColumns(int startIndex, int endIndex)
		{
			// Reset on every run, so a level left over from an earlier execution cannot trigger an
			// outline update.
			this.MaxOutlineLevel = 0;
			Worksheet.NeedColumnUnhideNotified = false;
			HideUnhideColumnsCore(startIndex, endIndex, new HideUnhideColumnDelegate(HideColumn));
			Worksheet.NeedColumnUnhideNotified = true;
			// Outline groups are touched only when the caller asked for it and some column in the
			// span has an outline level above zero.
			if (NeedUpdateOutline && MaxOutlineLevel > 0)
				UpdateOutlineGroup(startIndex, endIndex, this.MaxOutlineLevel, true);
			CorrectActiveView(startIndex, endIndex);
			Worksheet.RaiseHideUnhideColumns(startIndex, endIndex, true);
		}
		protected delegate void HideUnhideColumnDelegate(Column column);
		protected void HideUnhideColumnsCore(int startIndex, int endIndex, HideUnhideColumnDelegate action)
		{
			// Each column object returned is passed to the action. The notification afterwards
			// covers the full start to end interval, however the columns are split.
			IList<Column> columns = Worksheet.Columns.GetColumnRangesEnsureExist(startIndex, endIndex);
			foreach (Column column in columns)
				action(column);
			CellIntervalRange affectedRange = CellIntervalRange.CreateColumnInterval(Worksheet, startIndex, PositionType.Absolute, endIndex, PositionType.Absolute);
			NotifyHideUnhide(affectedRange);
		}
		private void HideColumn(Column column)
		{
			column.IsHidden = true;
			this.MaxOutlineLevel = Math.Max(MaxOutlineLevel, column.OutlineLevel);
		}
		protected override GroupCollector CreateGroupCollector(Worksheet sheet) 
		{
			return new ColumnGroupCollector(Worksheet);
		}
		/// <summary>
		/// Returns the position just after the first non-hidden column the enumerator yields
		/// between groupIndex and index-1. It returns groupIndex when none is visible, and index
		/// itself when the group starts at or after index. Example: groupIndex 2, index 6, with
		/// visible column 4 yielded first, gives 5.
		/// </summary>
		protected override int GetFirstNotHiddenGroupIndex(int groupIndex, int index)
		{
			if (groupIndex >= index)
				return index;
			IEnumerator<Column> enumerator = Worksheet.Columns.GetExistingColumnsEnumerator(groupIndex, index - 1, true);
			while (enumerator.MoveNext()) 
			{
				Column column = enumerator.Current;
				if (!column.IsHidden)
					return column.Index + 1;
			}
			return groupIndex;
		}
		/// <summary>
		/// Mirror of the left-side lookup. It returns one less than the first non-hidden column
		/// yielded between index+1 and groupIndex, groupIndex when all of them are hidden, and
		/// index when the group ends at or before index.
		/// </summary>
		protected override int GetLastNotHiddenGroupIndex(int index, int groupIndex)
		{
			if (groupIndex <= index)
				return index;
			IEnumerator<Column> enumerator = Worksheet.Columns.GetExistingColumnsEnumerator(index + 1, groupIndex, false);
			while (enumerator.MoveNext())
			{
				Column column = enumerator.Current;
				if (!column.IsHidden)
					return column.Index - 1;
			}
			return groupIndex;
		}
		protected override void ApplyIsCollapsed(int index, bool collapse)
		{
			Worksheet.Columns.GetIsolatedColumn(index).IsCollapsed = collapse;
		}
		protected virtual void CorrectActiveView(int start, int end)
		{
			ModelWorksheetView activeView = Worksheet.ActiveView;
			int colLeft = activeView.TopLeftCell.Column;
			// The view is adjusted only when its left column is past column 0 and falls inside the
			// hidden span.
			if (colLeft <= 0 || start > colLeft || colLeft > end)
				return;
			// A negative result, meaning no visible column was found, is ignored, and the scrolled
			// top row is kept.
			int newLeft = GetLastVisibleColumn();
			if (newLeft < colLeft && newLeft >= 0)
			{
				int topRow = activeView.ScrolledTopLeftCell.Row;
				activeView.ScrolledTopLeftCell = new CellPosition(newLeft, topRow);
			}
		}
		int GetLastVisibleColumn()
		{
			// Starts at the sheet's last column and walks hidden column ranges. While a range
			// reaches the candidate, the candidate moves to just before that range; the first
			// range ending below the candidate stops the loop. Example: with MaxColumnCount 100
			// and columns 95 to 99 hidden, the result goes from 99 to 94.
			int result = Worksheet.MaxColumnCount - 1;
			IEnumerator<IColumnRange> en = new EnumeratorConverter<Column, IColumnRange>(Worksheet.Columns.GetExistingNotVisibleColumnsEnumerator(0, Worksheet.MaxColumnCount - 1, true), ConvertColumnToColumnRange);
			while (en.MoveNext())
			{
				IColumnRange range = en.Current;
				if (range.EndIndex < result)
					break;
				result = range.StartIndex - 1;
			}
			return result;
		}
		IColumnRange ConvertColumnToColumnRange(Column column)
		{
			return column;
		}
	}
	#endregion
	#region UnhideColumnsCommand
	public class UnhideColumnsCommand : HideColumnsCommand
	{
		public UnhideColumnsCommand(Worksheet sheet, int startIndex, int endIndex, bool needUpdateOutline)
			: base(sheet, startIndex, endIndex, needUpdateOutline)
		{
		}
		protected internal override void ExecuteCore()
		{
			UnhideColumns(StartIndex, EndIndex);
		}
		public void UnhideColumns(int startIndex, int endIndex)
		{
			this.MaxOutlineLevel = 0;
			Worksheet.NeedColumnUnhideNotified = false;
			HideUnhideColumnsCore(startIndex, endIndex, new HideUnhideColumnDelegate(UnhideColumn));
			Worksheet.NeedColumnUnhideNotified = true;
			if (NeedUpdateOutline && MaxOutlineLevel > 0)
				UpdateOutlineGroup(startIndex, endIndex, this.MaxOutlineLevel, false);
			CorrectActiveView(startIndex, endIndex);
			Worksheet.RaiseHideUnhideColumns(startIndex, endIndex, false);
		}
		/// <summary>
		/// A column whose custom width is zero also has its custom-width flag cleared. The two
		/// changes run between BeginUpdate and EndUpdate, and EndUpdate sits in finally so it runs
		/// even if a setter throws.
		/// </summary>
		protected internal void UnhideColumn(Column column)
		{
			MaxOutlineLevel = Math.Max(MaxOutlineLevel, column.OutlineLevel);
			if (column.IsCustomWidth && column.Width == 0)
			{
				column.BeginUpdate();
				try
				{
					column.IsCustomWidth = false;
					column.IsHidden = false;
				}
				finally
				{
					column.EndUpdate();
				}
			}
			else
				column.IsHidden = false;
		}
		/// <summary>
		/// Replaces the hide-time scroll correction. It acts only when columns are frozen and the
		/// unhidden span starts left of the top-left column; the top-left column then moves to
		/// start and the horizontal split grows by the difference. Example: top-left 5 and start 2
		/// move it to 2 and add 3.
		/// </summary>
		protected override void CorrectActiveView(int start, int end)
		{
			ModelWorksheetView activeView = Worksheet.ActiveView;
			if (!activeView.IsColumnsFrozen())
				return;
			int colLeft = activeView.TopLeftCell.Column;
			if (start >= colLeft)
				return;
			int row = activeView.TopLeftCell.Row;
			activeView.TopLeftCell = new CellPosition(start, row);
			activeView.HorizontalSplitPosition += colLeft - start;
		}
	}
	#endregion
}
