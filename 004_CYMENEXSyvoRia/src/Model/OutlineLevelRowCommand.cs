/*
 * Does for rows what the column outline command does for columns: it hides rows at or deeper than
 * the requested outline level, unhides shallower grouped rows and sets collapsed flags, with the
 * range and direction depending on whether summary rows sit below.
 */
using System;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.Model {
	#region OutlineLevelRowCommand
	public class OutlineLevelRowCommand : OutlineLevelCommandBase {
		public OutlineLevelRowCommand(Worksheet worksheet, int level)
			: base(worksheet, level) {
		}
		protected override bool IsRowOutline { get { return true; } }
		protected override void StartExecute() {
			ClearLevelVisibility(0);
			this.StartIndex = this.Worksheet.Rows.First.RowIndex;
			this.EndIndex = this.Worksheet.Rows.Last.RowIndex;
			if (this.Worksheet.Properties.GroupAndOutlineProperties.ShowRowSumsBelow) {
				this.EndIndex = Math.Min(Utils.IndicesChecker.MaxRowIndex, this.EndIndex + 1);
				this.Step = 1;
			}
			else {
				this.StartIndex = Math.Max(0, this.StartIndex - 1);
				this.Step = -1;
			}
		}
		protected override void Modify(int index) {
			Row row = this.Worksheet.Rows.TryGetRow(index);
			// TryGetRow gives null for an index with no row, and GetRow is called only when the
			// preceding row was exactly at the target level; any other gap just resets
			// PreviousLevel.
			if (row == null) {
				if (this.PreviousLevel == Level) {
					row = this.Worksheet.Rows.GetRow(index);
					row.IsCollapsed = !IsLevelVisible(row.OutlineLevel + 1, false);
					ClearLevelVisibility(row.OutlineLevel + 1);
					SetLevelVisible(row.OutlineLevel, true);
				}
				this.PreviousLevel = 0;
			}
			else {
				if (row.OutlineLevel < Level) {
					if (row.OutlineLevel > 0) {
						this.Worksheet.UnhideRows(index, index, false);
						SetLevelVisible(row.OutlineLevel, true);
					}
					// The default passed to IsLevelVisible is false only when the previous row was
					// at the target level, as in the gap branch above.
					bool collapsed = PreviousLevel != Level;
					row.IsCollapsed = !IsLevelVisible(row.OutlineLevel + 1, collapsed);
					ClearLevelVisibility(row.OutlineLevel + 1);
				}
				else {
					this.Worksheet.HideRows(index, index, false);
					SetLevelVisible(row.OutlineLevel, false);
				}
				this.PreviousLevel = row.OutlineLevel;
			}
			if (this.PreviousLevel == 0)
				ClearLevelVisibility(0);
		}
		protected override void FinishExecute() {
			ResetGroupCacheHistoryItem item = new ResetGroupCacheHistoryItem(this.Worksheet, ResetGroupCacheType.Row);
			this.DocumentModel.History.Add(item);
			item.Execute();
			// Unlike the column command, this one then checks the processed range, including the
			// added summary index, for empty rows.
			this.Worksheet.Rows.CheckForEmptyRows(StartIndex, EndIndex);
		}
		protected override bool ValidateCore() {
			return this.Worksheet.Properties.FormatProperties.OutlineLevelRow > 0;
		}
	}
	#endregion
}
