/*
 * Range kinds for border preview: cell, row, column or table.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SelectedRangeTypeForBorderPreview
	public enum SelectedRangeTypeForBorderPreview {
		Cell,
		Row,
		Column,
		Table
	}
	#endregion
}
