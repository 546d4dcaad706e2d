/*
 * Sets which column outline levels of a worksheet are shown. Columns at or deeper than the
 * requested level are hidden, shallower grouped columns are unhidden, and each column's collapsed
 * flag comes from visibility recorded per level in the base class. StartExecute fixes the index
 * range and Step, Modify runs once per index and carries PreviousLevel from one call to the next,
 * and FinishExecute records and runs a group-cache reset.
 */
using System;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.Model {
	#region OutlineLevelColumnCommand
	public class OutlineLevelColumnCommand : OutlineLevelCommandBase {
		public OutlineLevelColumnCommand(Worksheet worksheet, int level)
			: base(worksheet, level) {
		}
		protected override bool IsRowOutline { get { return false; } }
		protected override void StartExecute() {
			ClearLevelVisibility(0);
			this.StartIndex = this.Worksheet.Columns.First.StartIndex;
			this.EndIndex = this.Worksheet.Columns.Last.EndIndex;
			// With sums to the right, the range grows one column past the last, clamped to
			// MaxColumnIndex; otherwise it grows one column to the left, clamped at 0, and Step
			// becomes -1.
			if (this.Worksheet.Properties.GroupAndOutlineProperties.ShowColumnSumsRight) {
				this.EndIndex = Math.Min(IndicesChecker.MaxColumnIndex, this.EndIndex + 1);
				this.Step = 1;
			}
			else {
				this.StartIndex = Math.Max(0, this.StartIndex - 1);
				this.Step = -1;
			}
		}
		protected override void Modify(int index) {
			int columnIndex = this.Worksheet.Columns.TryGetColumnIndex(index);
			// A negative result means no column is stored at this index, and the collapsed flag is
			// set only if the preceding column was exactly at the target level.
			if (columnIndex < 0) {
				if (this.PreviousLevel == Level) {
					Column column = this.Worksheet.Columns.GetIsolatedColumn(index);
					column.IsCollapsed = !IsLevelVisible(column.OutlineLevel + 1, false);
					ClearLevelVisibility(column.OutlineLevel + 1);
					SetLevelVisible(column.OutlineLevel, true);
				}
				this.PreviousLevel = 0;
			}
			else {
				Column column = this.Worksheet.Columns.GetIsolatedColumn(index);
				// For example, with Level 2 a level-1 column is unhidden and level 1 is marked
				// visible, while a level-2 or level-3 column is hidden.
				if (column.OutlineLevel < this.Level) {
					if (column.OutlineLevel > 0) {
						this.Worksheet.UnhideColumns(index, index, false);
						SetLevelVisible(column.OutlineLevel, true);
					}
					bool collapsed = PreviousLevel != Level;
					column.IsCollapsed = !IsLevelVisible(column.OutlineLevel + 1, collapsed);
					ClearLevelVisibility(column.OutlineLevel + 1);
				}
				else {
					this.Worksheet.HideColumns(index, index, false);
					SetLevelVisible(column.OutlineLevel, false);
				}
				this.PreviousLevel = column.OutlineLevel;
			}
			// A gap or an ungrouped column ends every run, so all recorded visibility is cleared.
			if (this.PreviousLevel == 0)
				ClearLevelVisibility(0);
		}
		protected override void FinishExecute() {
			ResetGroupCacheHistoryItem item = new ResetGroupCacheHistoryItem(this.Worksheet, ResetGroupCacheType.Column);
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
		protected override bool ValidateCore() {
			return this.Worksheet.Properties.FormatProperties.OutlineLevelCol > 0;
		}
	}
	#endregion
}
