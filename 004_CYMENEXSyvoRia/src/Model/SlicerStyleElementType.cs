/*
 * Slicer item states in three bits, with 1 for selected, 2 for no data and 4 for hovered; 0x07 is
 * hovered, selected and without data.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SlicerStyleElementType
	public enum SlicerStyleElementType {
		UnselectedItemWithData = 0x00,
		SelectedItemWithData = 0x01,
		UnselectedItemWithNoData = 0x02,
		SelectedItemWithNoData = 0x03,
		HoveredUnselectedItemWithData = 0x04,
		HoveredSelectedItemWithData = 0x05,
		HoveredUnselectedItemWithNoData = 0x06,
		HoveredSelectedItemWithNoData = 0x07
	}
	#endregion
}
