/*
 * Handler for tile context button tool tips.
 */
namespace CYMENEX.XtraEditors {
    public delegate void TileContextButtonToolTipEventHandler(object sender, TileContextButtonToolTipEventArgs e);
}
