/*
 * Paints a track bar editor's content. On each call it copies the paint bounds and the view info's
 * state into TrackInfo, draws the skin in-place background, and then lets the view info's track
 * painter draw TrackInfo. When UseForeColorIfNecessary is set and the skin enables its focused-row
 * fore color option, a colorizer is built from the paint ForeColor and disposed after the track is
 * drawn. Borders are drawn last, and the parent background covers the editor's whole bounds.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using System.Security.Permissions;

using CYMENEX.Data;
using CYMENEX.Data.Helpers;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Colors;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Printing;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Drawing {
	#region ControlPainter
	public class TrackBarPainter : BaseEditPainter {
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			TrackBarViewInfo vi = info.ViewInfo as TrackBarViewInfo;
			// TrackInfo is reused across paints, so it must get this call's bounds and state
			// before the track painter reads it.
			vi.TrackInfo.Bounds = info.Bounds;
			vi.TrackInfo.State = vi.TrackInfo.ViewInfo.State;
			SkinElementCustomColorizer customColorizer = null;
			if(vi.UseForeColorIfNecessary && EditorsSkins.GetSkin(vi.LookAndFeel).Properties.GetBoolean(EditorsSkins.OptUseForeColorInFocusedRow, false))
				customColorizer = SkinElementCustomColorizer.CreateSkinElementColorizer(vi.PaintAppearance.ForeColor, true, ContrastColorMode.ContrastHSB, true);
			DrawSkinInplaceBackground(info);
			ObjectPainter.DrawObject(info.Cache, vi.TrackPainter, vi.TrackInfo);
			if(customColorizer != null) customColorizer.Dispose();
		}
		protected override bool IsDrawBorderLast(ControlGraphicsInfoArgs info) {
			return true;
		}
		protected override void DrawParentBackground(BaseEditViewInfo vi, GraphicsCache cache) {
			DrawParentBackground(vi, cache, vi.Bounds);
		}
	}
	#endregion
}
