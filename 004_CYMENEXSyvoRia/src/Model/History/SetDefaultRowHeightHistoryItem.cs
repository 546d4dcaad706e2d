/*
 * History items for a sheet's default row height, its custom-height flag, and both together. Each
 * reads the current value from the format properties and writes new values through the Core
 * setters, then recalculates row heights for the owning worksheet. Properties with no worksheet
 * are changed without recalculation.
 */
namespace CYMENEX.SyvoRia.Model.History {
	#region SetDefaultRowHeightHistoryItem
	public class SetDefaultRowHeightHistoryItem : SetFloatHistoryItem<SheetFormatProperties> {
		public SetDefaultRowHeightHistoryItem(SheetFormatProperties properties, float height)
			: base(properties, height, properties.DocumentModel) {
		}
		protected override float GetOldValue(SheetFormatProperties target) {
			return target.DefaultRowHeight;
		}
		protected override void SetNewValue(SheetFormatProperties target, float value) {
			target.SetDefaultRowHeightCore(value);
			Worksheet sheet = target.Worksheet;
			if (sheet != null)
				sheet.Workbook.RowHeightCalculator.RecalculateHeight(sheet);
		}
	}
	#endregion
	#region SetIsCustomDefaultRowHeightHistoryItem
	public class SetIsCustomDefaultRowHeightHistoryItem : SetBoolHistoryItem<SheetFormatProperties> {
		public SetIsCustomDefaultRowHeightHistoryItem(SheetFormatProperties properties, bool value)
			: base(properties, value, properties.DocumentModel) {
		}
		protected override bool GetOldValue(SheetFormatProperties target) {
			return target.IsCustomHeight;
		}
		protected override void SetNewValue(SheetFormatProperties target, bool value) {
			target.SetIsCustomHeightCore(value);
			Worksheet sheet = target.Worksheet;
			if (sheet != null)
				sheet.Workbook.RowHeightCalculator.RecalculateHeight(sheet);
		}
	}
	#endregion
	#region SetCustomDefaultRowHeightHistoryItem
	/// <summary>
	/// The flag and the height change in one item with a single recalculation after both are set,
	/// where two separate items would recalculate twice.
	/// </summary>
	public class SetCustomDefaultRowHeightHistoryItem : SetBoolFloatHistoryItem<SheetFormatProperties> {
		public SetCustomDefaultRowHeightHistoryItem(SheetFormatProperties properties, bool custom, float height)
			: base(properties, custom, height, properties.DocumentModel) {
		}
		protected override bool GetOldValue(SheetFormatProperties target) {
			return target.IsCustomHeight;
		}
		protected override float GetOldValue2(SheetFormatProperties target) {
			return target.DefaultRowHeight;
		}
		protected override void SetNewValue(SheetFormatProperties target, bool value, float value2) {
			// The flag is set before the height, so the recalculation sees both new values.
			target.SetIsCustomHeightCore(value);
			target.SetDefaultRowHeightCore(value2);
			Worksheet sheet = target.Worksheet;
			if (sheet != null)
				sheet.Workbook.RowHeightCalculator.RecalculateHeight(sheet);
		}
	}
	#endregion
}
