/*
 * Maps a row index to the item's location within its group.
 */
namespace CYMENEX.XtraGrid.Views.Tile.ViewInfo {
	public interface IVirtCalculatorScrollable {
		int GetItemLocationInGroup(int rowIndex);
	}
}
