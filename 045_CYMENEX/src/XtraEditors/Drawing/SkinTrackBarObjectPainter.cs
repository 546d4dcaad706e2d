/*
 * Draws a track bar using colors, margins and images from the editor skin of the provider passed
 * to the constructor, and hands layout to a TrackBarSkinInfoCalculator. The thumb's horizontal
 * offset comes from the track element's left content margin, and tick lines use the tick line
 * element's fore color. Labels use the item's own label ForeColor when one is set, otherwise the
 * skin label element, falling back to the tick line element. Thumb width is measured from the
 * thumb element's image when it has one.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Drawing {
	public class SkinTrackBarObjectPainter : TrackBarObjectPainter {
		/// <summary>
		/// Skin source for every element lookup in this painter; set once by the constructor.
		/// </summary>
		ISkinProvider provider;
		public SkinTrackBarObjectPainter(ISkinProvider provider) {
			this.provider = provider;
		}
		protected override ISkinProvider Provider { get { return provider; } }
		protected internal override TrackBarInfoCalculator GetCalculator(TrackBarViewInfo viewInfo) {
			return new TrackBarSkinInfoCalculator(viewInfo, this);
		}
		protected void Draw() {
		}
		/// <summary>
		/// The view info is not consulted, so every track bar painted by this instance gets the
		/// same track element.
		/// </summary>
		protected override SkinElement GetTrack(TrackBarViewInfo vi) {
			return EditorsSkins.GetSkin(provider)[EditorsSkins.SkinTrackBarTrack];
		}
		public override int ThumbOffsetX(TrackBarViewInfo vi) {
			return GetTrack(vi).ContentMargins.Left;
		}
		protected override void DrawLine(TrackBarObjectInfoArgs e, Point p1, Point p2) {
			e.Paint.DrawLine(e.Graphics, e.Cache.GetPen(EditorsSkins.GetSkin(provider)[EditorsSkins.SkinTrackBarTickLine].Color.GetForeColor()), p1, p2);
		}
		protected override Brush GetLabelsBrush(TrackBarObjectInfoArgs e) {
			RepositoryItemTrackBar item = e.ViewInfo.Item as RepositoryItemTrackBar;
			// An explicit label ForeColor wins over the skin and is still passed through
			// DXSkinColorHelper with the view's LookAndFeel.
			if(!item.LabelAppearance.ForeColor.IsEmpty)
				return e.Cache.GetSolidBrush(DXSkinColorHelper.GetDXSkinColor(item.LabelAppearance.ForeColor, e.ViewInfo.LookAndFeel));
			Skin skin = EditorsSkins.GetSkin(provider);
			SkinElement element = skin[EditorsSkins.SkinTrackBarLabel];
			// Skins without a dedicated label element fall back to the tick line color, so labels
			// and ticks then match.
			if(element == null)
				element = skin[EditorsSkins.SkinTrackBarTickLine];
			return e.Cache.GetSolidBrush(DXSkinColorHelper.GetDXSkinColor(element.Color.GetForeColor(), e.ViewInfo.LookAndFeel));
		}
		public override int GetThumbBestWidth(TrackBarViewInfo vi) {
			// Without a thumb image there is nothing to measure, so the base width applies.
			if(GetTrackThumb(vi).Image == null) return base.GetThumbBestWidth(vi);
			// The image is measured inside a DPI scope for the thumb element built from the
			// cache's ScaleFactor, or null when there is no cache; the scope is disposed once the
			// width is returned.
			using(SafeForcedSkinElementDpiChange scope = SafeForcedSkinElementDpiChange.Create(GetTrackThumb(vi), vi.GInfo.Cache?.ScaleFactor, false)) {
				Size sz = GetTrackThumb(vi).Image.GetImageBounds(0).Size;
				// For vertical bars the measured size is swapped before GetWidth, so an 11x21
				// image is handled as 21x11.
				if(vi.Orientation == Orientation.Vertical) sz = new Size(sz.Height, sz.Width);
				return vi.TrackBarHelper.GetWidth(sz);
			}
		}
		public override void DrawThumb(TrackBarObjectInfoArgs e) {
			DrawSkinThumb(e);
		}
		protected override void DrawTrackLineCore(TrackBarObjectInfoArgs e, Rectangle bounds) {
			DrawSkinTrackLineCore(e, bounds);
		}
	}
}
