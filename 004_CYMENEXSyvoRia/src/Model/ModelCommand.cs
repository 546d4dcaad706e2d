/*
 * Collapses or expands outline groups of rows or columns on a worksheet. The base class walks each
 * group from the side facing its button and gathers runs of consecutive indices that the subclass
 * accepts. Each run is then hidden or unhidden in one call. Validate must run before ExecuteCore,
 * because it builds the group list passed to both the changing and the changed events.
 */
using System.Collections.Generic;
using System;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	public abstract class CollapseExpandGroupModelCommandBase : SpreadsheetModelCommand {
		#region Fields
		readonly List<GroupItem> groups;
		/// <summary>
		/// Filled by Validate and reused by ExecuteCore for the changed event.
		/// </summary>
		List<CYMENEX.SyvoRia.SpreadsheetGroupInfo> APIGroupInfos;
		#endregion
		#region abstract Properties
		protected abstract bool IsRowGroup { get; }
		#endregion
		#region abstract Methods
		protected abstract bool ShouldModify(int index);
		protected abstract void Modify(int startIndex, int endIndex);
		protected abstract void StartExecute(int index);
		#endregion
		public static CollapseExpandGroupModelCommandBase CreateInstance(bool rows, Worksheet worksheet, List<GroupItem> groups) {
			if (rows)
				return new CollapseExpandRowGroupCommand(worksheet, groups);
			else
				return new CollapseExpandColumnGroupCommand(worksheet, groups);
		}
		protected CollapseExpandGroupModelCommandBase(Worksheet worksheet, List<GroupItem> groups)
			: base(worksheet) {
			Guard.ArgumentNotNull(groups, "groups");
			this.groups = groups;
		}
		#region Properties
		public bool Collapse { get; set; }
		/// <summary>
		/// Level and IsCollapsed hold the outline level and collapsed flag of the last index
		/// AllowUnhide accepted. Level is reset to 0 at the start of each group.
		/// </summary>
		protected int Level { get; set; }
		protected bool IsCollapsed { get; set; }
		#endregion
		protected internal override bool Validate() {
			if (groups.Count == 0)
				return false;
			else {
				APIGroupInfos = ConvertToApiObject(groups);
				// The negation of Collapse is passed as the state. A false result from the
				// changing event makes validation fail.
				return this.DocumentModel.RaiseGroupStateChanging(!Collapse, IsRowGroup, APIGroupInfos);
			}
		}
		List<CYMENEX.SyvoRia.SpreadsheetGroupInfo> ConvertToApiObject(List<GroupItem> groups) {
			var result = new List<CYMENEX.SyvoRia.SpreadsheetGroupInfo>();
		  
		   groups.ForEach(group => result.Add(new CYMENEX.SyvoRia.SpreadsheetGroupInfo(group.Start, group.End)));
			return result;
		}

		protected internal override void ExecuteCore() {
			// Unhide notifications are switched off while the groups are processed and switched
			// back on before the single changed event is raised.
			Worksheet.NeedRowUnhideNotified = false;
			Worksheet.NeedColumnUnhideNotified = false;
			groups.ForEach(group => ProccesGroup(group.Start, group.End, group.ButtonPosition));
			ResetGroupCache();
			Worksheet.NeedRowUnhideNotified = true;
			Worksheet.NeedColumnUnhideNotified = true;
			DocumentModel.RaiseGroupStateChanged(!Collapse, IsRowGroup, APIGroupInfos);
		}
		void ResetGroupCache() {
			ResetGroupCacheType type = (IsRowGroup) ? ResetGroupCacheType.Row : ResetGroupCacheType.Column;
			Worksheet.ResetGroupCache(type);
		}
		void ProccesGroup(int startIndex, int endIndex, int buttonIndex) {
			Level = 0;
			// The button row or column gets the new collapsed flag before the group's indices are
			// walked.
			StartExecute(buttonIndex);
			int start = startIndex;
			int end = endIndex;
			int step = 1;
			// When the button lies past the end, the walk runs downward from endIndex and breaks
			// below startIndex. Example: start 5, end 10 and button 11 visit 10, 9, down to 5. If
			// 7 is rejected, Modify(8, 10) runs at 7, and Modify(5, 6) runs after the loop.
			if (endIndex < buttonIndex) {
				start = endIndex;
				end = startIndex;
				step = -1;
			}
			int currentStart = -1;
			for (int i = start; i <= endIndex; i += step) {
				if (i < startIndex)
					break;
				if (ShouldModify(i)) {
					if (currentStart < 0)
						currentStart = i;
				}
				else {
					if (currentStart >= 0) {
						// A run ends at the index visited just before this one. Min and Max order
						// the bounds for either walking direction.
						int modifyStart = Math.Min(currentStart, i - step);
						int modifyEnd = Math.Max(currentStart, i - step);
						Modify(modifyStart, modifyEnd);
						currentStart = -1;
					}
				}
			}
			// A run still open when the walk ends extends to end, the far side of the group.
			if (currentStart >= 0) {
				int modifyStart = Math.Min(currentStart, end);
				int modifyEnd = Math.Max(currentStart, end);
				Modify(modifyStart, modifyEnd);
			}
		}
	}

	public class CollapseExpandColumnGroupCommand : CollapseExpandGroupModelCommandBase {
		public CollapseExpandColumnGroupCommand(Worksheet worksheet, List<GroupItem> groups)
			: base(worksheet, groups) {
		}
		protected override bool IsRowGroup { get { return false; } }

		protected override void Modify(int startIndex, int endIndex) {
			if (Collapse)
				Worksheet.HideColumns(startIndex, endIndex, false);
			else
				Worksheet.UnhideColumns(startIndex, endIndex, false);
		}
		protected override void StartExecute(int index) {
			Worksheet.Columns.GetIsolatedColumn(index).IsCollapsed = Collapse;
		}
		/// <summary>
		/// Collapsing accepts every column, while expanding asks AllowUnhide first.
		/// </summary>
		protected override bool ShouldModify(int index) {
			if (!Collapse)
				if (!AllowUnhide(index))
					return false;
			return true;
		}
		bool AllowUnhide(int index) {
			Column column = Worksheet.Columns.GetIsolatedColumn(index);
			// While Level is 0, every index is accepted. Otherwise, an index deeper than the last
			// accepted one, when that one was collapsed, is skipped and stays hidden. Each
			// accepted index becomes the reference for the next.
			if (Level != 0 && column.OutlineLevel > Level && IsCollapsed)
				return false;
			else {
				Level = column.OutlineLevel;
				IsCollapsed = column.IsCollapsed;
				return true;
			}
		}
	}
	public class CollapseExpandRowGroupCommand : CollapseExpandGroupModelCommandBase {
		public CollapseExpandRowGroupCommand(Worksheet worksheet, List<GroupItem> groups)
			: base(worksheet, groups) {
		}
		protected override bool IsRowGroup { get { return true; } }
		protected override void Modify(int startIndex, int endIndex) {
			if (Collapse)
				Worksheet.HideRows(startIndex, endIndex, false);
			else
				Worksheet.UnhideRows(startIndex, endIndex, false);
		}
		protected override bool ShouldModify(int index) {
			if (!Collapse)
				if (!AllowUnhide(index))
					return false;
			// Rows are also filtered by visibility, so collapsing touches only visible rows and
			// expanding touches only hidden ones.
			return (Worksheet.IsRowVisible(index) == Collapse);
		}
		protected override void StartExecute(int index) {
			Worksheet.Rows.GetRow(index).IsCollapsed = Collapse;
		}
		bool AllowUnhide(int index) {
			Row row = Worksheet.Rows.GetRow(index);
			if (Level != 0 && row.OutlineLevel > Level && IsCollapsed)
				return false;
			else {
				Level = row.OutlineLevel;
				IsCollapsed = row.IsCollapsed;
				return true;
			}
		}
	}
}
