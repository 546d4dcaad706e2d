/*
 * Looks up the tile item for a given object.
 */
namespace CYMENEX.XtraEditors {
	public interface ITileItemProvider {
		TileItem GetTileItem(object obj);
	}
}
