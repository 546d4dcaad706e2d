/*
 * Declares a callback that computes grid items for the tiles from first to last.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	public delegate void CalculateGridItems(int firstTile, int lastTile, GridItems gridItems);
}
