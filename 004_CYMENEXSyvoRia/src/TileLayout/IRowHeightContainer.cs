/*
 * Declares internal row height state with a custom-height flag, thick top and bottom flags, and a
 * reset to a given value.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	interface IRowHeightContainer {
		float RowHeight { get; set; }
		bool CustomHeight { get; set; }
		bool ThickTop { get; set; }
		bool ThickBottom { get; set; }
		void ResetRowHeight(float resetValue);
	}
}
