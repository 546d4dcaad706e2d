/*
 * Paints the label control. A border is drawn only for a non-default border style, and content
 * drawing is passed to the view info's label painter through its reusable LabelInfoArgs.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Drawing {
	using System.Windows.Forms;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.Registrator;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.LookAndFeel;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.Skins;
	using CYMENEX.Utils;
	using CYMENEX.Data.Utils;
	using CYMENEX.Utils.Drawing.Helpers;

	public class LabelControlPainter : BaseControlPainter {
		protected override void DrawBorder(ControlGraphicsInfoArgs info) {
		   // The Default border style draws no border.
		   if((info.ViewInfo as LabelControlViewInfo).OwnerControl.BorderStyle != CYMENEX.XtraEditors.Controls.BorderStyles.Default)
				base.DrawBorder(info);
		}
		protected override void DrawContent(ControlGraphicsInfoArgs info) {
			LabelControlViewInfo vi = info.ViewInfo as LabelControlViewInfo;
			vi.LabelInfoArgs.Cache = info.Cache;
			vi.LabelInfoArgs.Bounds = info.Bounds;
			vi.LabelPainter.DrawObject(vi.LabelInfoArgs);
			// The Cache is cleared after drawing, so the reused args do not keep the graphics
			// cache between paints.
			vi.LabelInfoArgs.Cache = null;
		}
	}
}

#pragma warning restore 1591
