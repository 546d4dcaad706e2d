/*
 * Painters for the zoom track bar. ZoomTrackBarObjectPainter draws the normal track bar, then the
 * zoom in and zoom out buttons with the view info's ButtonPainter, and finally a short line across
 * the middle of the track. It draws no tick points, sets the thumb height to the view info's
 * PreferredDimension, and builds thumbs from coordinate tables centered on the thumb position. The
 * Office 2003 subclass takes its fill brush and its single outline color from
 * Office2003TrackBarThumbPainter. ZoomTrackBarSkinButtonPainter draws the two zoom buttons as skin
 * elements, choosing the image index from the button state.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils;
using CYMENEX.Utils.Colors;
using System.Drawing.Drawing2D;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.Drawing {
	public class ZoomTrackBarPainter : TrackBarPainter {
	}
	public class Office2003ZoomTrackBarObjectPainter : ZoomTrackBarObjectPainter {
		/// <summary>
		/// Each call creates a new Office2003TrackBarThumbPainter and returns the brush it
		/// supplies.
		/// </summary>
		protected Brush GetFillBrush(TrackBarObjectInfoArgs e) {
			return new Office2003TrackBarThumbPainter().GetThumbFillBrush(e);
		}
		public override void FillThumb(TrackBarObjectInfoArgs e, bool bMirror, Point[] polygon, bool hot) {
			e.Graphics.FillPolygon(GetFillBrush(e), polygon);
		}
		protected virtual Color GetForeColor(TrackBarObjectInfoArgs e) {
			return new Office2003TrackBarThumbPainter().GetThumbBorderColor(e);
		}
		public override void DrawArrowThumb(TrackBarObjectInfoArgs e, bool bMirror) {
			// Half the best thumb width gives the horizontal extent. A width of 11 gives delta 5,
			// so the pentagon spans x from -5 to 5 and y from -8 to 7, with its tip at (0,7).
			int delta = GetThumbBestWidth(e.ViewInfo) / 2;
			int[,] points = new int[,] { { 0, 7 }, { -delta, 2 }, { -delta, -8 }, { delta, -8 }, { delta, 2} };
			int[,] lines = new int[,] { { -delta, 2 }, { -delta, -8 }, { delta, -8 }, { delta, 2 }, { 0, 7 } };
			Color color = GetForeColor(e);
			// Every edge shares one color, unlike the base zoom painter's light and dark edges;
			// the final argument equals the number of rows in the tables.
			Color[] lineColors = new Color[] { color, color, color, color, color };
			DrawThumb(e, bMirror, points, lines, lineColors, 5);
		}
		public override void DrawRectThumb(TrackBarObjectInfoArgs e) {
			int delta = GetThumbBestWidth(e.ViewInfo) / 2;
			int[,] points = new int[,] { { -delta, 7 }, { -delta, -8 }, { delta, -8 }, { delta, 7 } };
			int[,] lines = new int[,] { { -delta, -8 }, { delta, -8 }, { delta, 7 }, { -delta, 7 } };
			Color color = GetForeColor(e);
			Color[] lineColors = new Color[] { color, color, color, color};
			// The rectangular thumb is never mirrored, so it always passes false.
			DrawThumb(e, false, points, lines, lineColors, 4);
		}
		protected override Color GetTrackLineMiddleLineColor(TrackBarObjectInfoArgs e) {
			return Office2003Colors.Default[Office2003Color.Default];
		}
	}
	public class ZoomTrackBarObjectPainter : TrackBarObjectPainter {
		protected internal override TrackBarInfoCalculator GetCalculator(TrackBarViewInfo viewInfo) {
			return new ZoomTrackBarInfoCalculator(viewInfo as ZoomTrackBarViewInfo, this);
		}
		/// <summary>
		/// The buttons are drawn after the base output so they appear on top of the track.
		/// </summary>
		public override void DrawObject(ObjectInfoArgs e) {
			base.DrawObject(e);
			DrawButtons(e);
		}
		protected virtual void DrawButtons(ObjectInfoArgs e) {
			// These casts require TrackBarObjectInfoArgs that carry a ZoomTrackBarViewInfo.
			ZoomTrackBarViewInfo vi = (e as TrackBarObjectInfoArgs).ViewInfo as ZoomTrackBarViewInfo;
			// The button infos live on the view info, so they receive this paint's cache before
			// they are drawn.
			vi.ZoomInButtonInfo.Cache = e.Cache;
			vi.ZoomOutButtonInfo.Cache = e.Cache;
			vi.ButtonPainter.DrawObject(vi.ZoomInButtonInfo);
			vi.ButtonPainter.DrawObject(vi.ZoomOutButtonInfo);
		}
		public override int GetThumbBestHeight(TrackBarViewInfo vi) {
			return vi.PreferredDimension;
		}
		/// <summary>
		/// Left empty so the zoom bar draws no tick marks.
		/// </summary>
		public override void DrawPoints(TrackBarObjectInfoArgs e) {}
		public override void DrawArrowThumb(TrackBarObjectInfoArgs e, bool bMirror) {
			int delta = GetThumbBestWidth(e.ViewInfo) / 2;
			// These are the five outline vertices of the Office variant plus two inner points at
			// delta - 1, which add a shade line along the right side. lineColors holds one color
			// per row of lines: three light, two dark-dark and two dark.
			int[,] points = new int[,] { { 0, 7 }, { -delta, 2 }, { -delta, -8 }, { delta, -8 }, { delta, 2}, { delta - 1, -7}, { delta - 1, 2} };
			int[,] lines = new int[,] { { -delta, 2 }, { -delta, -8 }, { delta, -8 }, { delta, 2 }, { 0, 7 }, { delta - 1, 2 }, { 0, 6} };
			Color[] lineColors = new Color[] { SystemColors.ControlLightLight, SystemColors.ControlLightLight, SystemColors.ControlLightLight, 
																				 SystemColors.ControlDarkDark, SystemColors.ControlDarkDark, SystemColors.ControlDark, SystemColors.ControlDark};
			DrawThumb(e, bMirror, points, lines, lineColors, 7);
		}
		public override void DrawRectThumb(TrackBarObjectInfoArgs e) {
			int delta = GetThumbBestWidth(e.ViewInfo) / 2;
			int[,] points = new int[,] { { -delta, 7 }, { -delta, -8 }, { delta, -8 }, { delta, 7 }, { delta - 1, -7 }, { delta - 1, 6} };
			// Six rows: the outer rectangle plus an inner bottom line running from delta - 1 to
			// -(delta - 1), so it stays one pixel inside both sides.
			int[,] lines = new int[,] { { -delta, -8 }, { delta, -8 }, { delta, 7 }, { -delta, 7 }, { delta - 1, 6 }, { -(delta - 1), 6} };
			Color[] lineColors = new Color[] { SystemColors.ControlLightLight, SystemColors.ControlLightLight, 
																				 SystemColors.ControlDarkDark, SystemColors.ControlDarkDark, SystemColors.ControlDark, SystemColors.ControlDark};
			DrawThumb(e, false, points, lines, lineColors, 6);
		}
		protected virtual Color GetTrackLineMiddleLineColor(TrackBarObjectInfoArgs e) {
			return e.ViewInfo.BorderPainter.DefaultAppearance.BorderColor;
		}
		protected virtual void DrawTrackLineMiddleLine(TrackBarObjectInfoArgs e) {
			// The line sits at the horizontal center of the track line and reaches 3 px past each
			// edge. With X=10, Width=100, Y=20 and Height=4 it goes from (60,17) to (60,27), then
			// both ends pass through TrackBarHelper.Rotate.
			int x = e.ViewInfo.TrackLineRect.X + e.ViewInfo.TrackLineRect.Width / 2;
			int y1 = e.ViewInfo.TrackLineRect.Y - 3;
			int y2 = e.ViewInfo.TrackLineRect.Bottom + 3;
			Point p1 = e.ViewInfo.TrackBarHelper.Rotate(new Point(x, y1));
			Point p2 = e.ViewInfo.TrackBarHelper.Rotate(new Point(x, y2));
			e.Graphics.DrawLine(e.Cache.GetPen(GetTrackLineMiddleLineColor(e)), p1, p2);
		}
		protected override void DrawTrackLineCore(TrackBarObjectInfoArgs e, Rectangle bounds) {
			// The middle line is drawn after the base track line so the track does not cover it.
			base.DrawTrackLineCore(e, bounds);
			DrawTrackLineMiddleLine(e);
		}
	}
	public class ZoomTrackBarSkinButtonPainter : EditorButtonPainter {
		ISkinProvider provider;
		public ZoomTrackBarSkinButtonPainter(ObjectPainter buttonPainter, ISkinProvider provider) : base(buttonPainter) {
			this.provider = provider;
		}
		public ISkinProvider Provider { get { return provider; } }
		/// <summary>
		/// Hot maps to image 1, Pressed to 2 and Disabled to 3; any other state leaves ImageIndex
		/// as the SkinElementInfo was built.
		/// </summary>
		protected virtual void UpdateSkinInfoState(SkinElementInfo skinInfo, EditorButtonObjectInfoArgs info) {
			skinInfo.State = info.State;
			if(info.State == ObjectState.Hot) {
				skinInfo.ImageIndex = 1;
				return;
			}
			if(info.State == ObjectState.Pressed) {
				skinInfo.ImageIndex = 2;
				return;
			}
			if(info.State == ObjectState.Disabled)
				skinInfo.ImageIndex = 3;
		}
		protected internal virtual SkinElementInfo GetButtonElementInfo(EditorButtonObjectInfoArgs info) {
			SkinElementInfo skinInfo = null;
			// Only ZoomOut and ZoomIn buttons get an element. For any other kind this returns
			// null, and DrawButton then draws nothing.
			if(info.Button.Kind == ButtonPredefines.ZoomOut)
				skinInfo = new SkinElementInfo(EditorsSkins.GetSkin(Provider)[EditorsSkins.SkinZoomTrackBarZoomOutButton], info.Bounds);
			else if(info.Button.Kind == ButtonPredefines.ZoomIn)
				skinInfo = new SkinElementInfo(EditorsSkins.GetSkin(Provider)[EditorsSkins.SkinZoomTrackBarZoomInButton], info.Bounds);
			if(skinInfo != null)
				UpdateSkinInfoState(skinInfo, info);
			return skinInfo;
		}
		/// <summary>
		/// Left empty so nothing is drawn over the skin element image.
		/// </summary>
		protected override void DrawContent(ObjectInfoArgs e) {
		}
		protected override void DrawButton(ObjectInfoArgs e) {
			EditorButtonObjectInfoArgs info = e as EditorButtonObjectInfoArgs;
			SkinElementInfo skinInfo = GetButtonElementInfo(info);
			if(skinInfo == null) return;
			ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, skinInfo);
		}
	}
}
