/*
 * History items for one row's height, its custom-height flag, and both together. Each writes
 * through the row's Core setters, then asks the document model's row height calculator to
 * recalculate that row only, unlike the sheet-wide recalculation for default heights.
 */
namespace CYMENEX.SyvoRia.Model.History {
	#region SetRowHeightHistoryItem
	public class SetRowHeightHistoryItem : SetFloatHistoryItem<Row> {
		public SetRowHeightHistoryItem(Row row, float height)
			: base(row, height, row.DocumentModel) {
		}
		protected override float GetOldValue(Row target) {
			return target.Height;
		}
		protected override void SetNewValue(Row target, float value) {
			target.SetHeightCore(value);
			target.DocumentModel.RowHeightCalculator.RecalculateHeight(target);
		}
	}
	#endregion
	#region SetIsCustomRowHeightHistoryItem
	public class SetIsCustomRowHeightHistoryItem : SetBoolHistoryItem<Row> {
		public SetIsCustomRowHeightHistoryItem(Row row, bool value)
			: base(row, value, row.DocumentModel) {
		}
		protected override bool GetOldValue(Row target) {
			return target.IsCustomHeight;
		}
		protected override void SetNewValue(Row target, bool value) {
			target.SetIsCustomHeightCore(value);
			target.DocumentModel.RowHeightCalculator.RecalculateHeight(target);
		}
	}
	#endregion
	#region SetCustomRowHeightHistoryItem
	/// <summary>
	/// Sets the custom flag first, then the height, then recalculates once, so the calculator
	/// handles the pair as one change.
	/// </summary>
	public class SetCustomRowHeightHistoryItem : SetBoolFloatHistoryItem<Row> {
		public SetCustomRowHeightHistoryItem(Row row, bool custom, float height)
			: base(row, custom, height, row.DocumentModel) {
		}
		protected override bool GetOldValue(Row target) {
			return target.IsCustomHeight;
		}
		protected override float GetOldValue2(Row target) {
			return target.Height;
		}
		protected override void SetNewValue(Row target, bool value, float value2) {
			target.SetIsCustomHeightCore(value);
			target.SetHeightCore(value2);
			target.DocumentModel.RowHeightCalculator.RecalculateHeight(target);
		}
	}
	#endregion
}
