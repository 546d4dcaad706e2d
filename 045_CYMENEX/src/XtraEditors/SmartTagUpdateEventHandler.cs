/*
 * Handler for tile control smart tag updates.
 */
namespace CYMENEX.XtraEditors {
	public delegate void SmartTagUpdateEventHandler(object sender, TileControlSmartTagEventArgs e);
}
