/*
 * History item for the sheet's default column width: GetOldValue reads the current width and
 * SetNewValue writes one through SetDefaultColumnWidthCore, with no recalculation afterwards.
 */
namespace CYMENEX.SyvoRia.Model.History {
	#region SetDefaultColumnWidthHistoryItem
	public class SetDefaultColumnWidthHistoryItem : SetFloatHistoryItem<SheetFormatProperties> {
		public SetDefaultColumnWidthHistoryItem(SheetFormatProperties properties, float width)
			: base(properties, width, properties.DocumentModel) {
		}
		protected override float GetOldValue(SheetFormatProperties target) {
			return target.DefaultColumnWidth;
		}
		protected override void SetNewValue(SheetFormatProperties target, float value) {
			target.SetDefaultColumnWidthCore(value);
		}
	}
	#endregion
}
