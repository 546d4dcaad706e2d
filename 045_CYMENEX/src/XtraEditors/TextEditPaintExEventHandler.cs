/*
 * Extended paint event handler for text edits.
 */
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors {
	public delegate void TextEditPaintExEventHandler(object sender, TextEditPaintExEventArgs e);
}
