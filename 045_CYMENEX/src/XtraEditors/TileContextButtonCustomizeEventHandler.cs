/*
 * Handler for customizing a tile's context buttons.
 */
namespace CYMENEX.XtraEditors {
    public delegate void TileContextButtonCustomizeEventHandler(object sender, TileContextButtonCustomizeEventArgs e);
}
