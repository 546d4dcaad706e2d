/*
 * Plain record pairing a tile item's view info with its grid column and row.
 */
namespace CYMENEX.XtraEditors {
    public class TileNavigationItem {
        public TileItemViewInfo Item { get; set; }
        public int Column { get; set; }
        public int Row { get; set; }
    }
}
