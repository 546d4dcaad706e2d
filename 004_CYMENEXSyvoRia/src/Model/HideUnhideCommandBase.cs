/*
 * Shared base for row and column hide/unhide commands. It holds the span, the outline-update
 * switch and the deepest outline level seen. It also notifies web ranges, markup and charts of a
 * visibility change and sets outline group collapse state. Derived classes supply the group
 * collector, the not-hidden boundary lookups, how a button position is collapsed and which group
 * cache to reset.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.Data;
namespace CYMENEX.SyvoRia.Model
{
	public abstract class HideUnhideCommandBase : SpreadsheetModelCommand
	{
		readonly int startIndex;
		readonly int endIndex;
		readonly bool needUpdateOutline;
		private int maxOutlineLevel = 0;
		protected abstract ResetGroupCacheType ResetType { get; }
		protected HideUnhideCommandBase(Worksheet sheet, int startIndex, int endIndex, bool needUpdateOutline)
			: base(sheet)
		{
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			this.needUpdateOutline = needUpdateOutline;
			this.maxOutlineLevel = 0;
		}
		protected int StartIndex { get { return startIndex; } }
		protected int EndIndex { get { return endIndex; } }
		protected int MaxOutlineLevel { get { return maxOutlineLevel; } set { maxOutlineLevel = value; } }
		protected bool NeedUpdateOutline { get { return needUpdateOutline; } }
		protected internal bool SuppressMarkup { get; set; }
		/// <summary>
		/// Markup is skipped when SuppressMarkup is set. The chart update is added to the document
		/// history before it is executed.
		/// </summary>
		protected void NotifyHideUnhide(CellIntervalRange affectedRange)
		{
			Worksheet.WebRanges.ChangeRange(affectedRange);
			if (!SuppressMarkup)
				Worksheet.ApplyMarkupAfterHideUnhide(affectedRange);
			ChartsRowColumnVisibilityChangedHistoryItem item = new ChartsRowColumnVisibilityChangedHistoryItem(Worksheet, affectedRange);
			DocumentModel.History.Add(item);
			item.Execute();
		}
		protected abstract GroupCollector CreateGroupCollector(Worksheet sheet);
		protected void UpdateOutlineGroup(int firstIndex, int lastIndex, int outlineLevel, bool collapse)
		{
			GroupCollector groupCollector = CreateGroupCollector(this.Worksheet);
			GroupList groupList = groupCollector.StrongCollectGroups(firstIndex, lastIndex);
			List<GroupItem> groups = groupList.Groups;
			if (groups.Count <= 0)
			{
				this.Worksheet.ResetGroupCache(ResetType);
				return;
			}
			groups.Sort(delegate(GroupItem item1, GroupItem item2)
			{
				return item1.Level.CompareTo(item2.Level);
			});
			// When collapsing, bounds come from the lowest-level group. The left bound lies just
			// past the nearest visible entry between its start and firstIndex, and the right bound
			// just before the nearest visible entry between lastIndex and its end. When expanding,
			// the span itself is used.
			int leftBoundFirstGroupStart = collapse ? GetFirstNotHiddenGroupIndex(groups[0].Start, firstIndex) : firstIndex;
			int rightBoundFirstGroupEnd  = collapse ? GetLastNotHiddenGroupIndex(lastIndex, groups[0].End) : lastIndex;
			foreach (GroupItem item in groups)
			{
				// Groups at or below outlineLevel get their button state set. Expanding sets every
				// such group, while collapsing stops after the first one inside the bounds, which
				// after the sort has the lowest level.
				if (item.Level <= outlineLevel && (!collapse || item.Start >= leftBoundFirstGroupStart && item.End <= rightBoundFirstGroupEnd))
				{
					ApplyIsCollapsed(item.ButtonPosition, collapse);
					if (collapse)
						break;
				}
			}
			// The group cache is reset on both paths, including the early return when no groups
			// were collected.
			this.Worksheet.ResetGroupCache(ResetType); 
		}
		protected abstract int GetFirstNotHiddenGroupIndex(int groupIndex, int index);
		protected abstract int GetLastNotHiddenGroupIndex(int index, int groupIndex);
		protected abstract void ApplyIsCollapsed(int index, bool collapse);
	}
}
