/*
 * Group control that exposes its caption height, taken from the caption bounds of its view info.
 */
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms.Design {
	[System.ComponentModel.DXToolboxItem(false)]
	public class SpreadsheetGroupControl : GroupControl {
		public SpreadsheetGroupControl() {
		}
		public int CaptionHeight { get { return ViewInfo.CaptionBounds.Height; } }
	}
}
