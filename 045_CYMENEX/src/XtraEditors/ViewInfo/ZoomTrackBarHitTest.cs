/*
 * Hit-test results for a zoom track bar's buttons and thumb.
 */
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.ViewInfo {
	public enum ZoomTrackBarHitTest { None, ZoomInButton, ZoomOutButton, ZoomThumb }
}
