/*
 * Paints a track bar context item from the rectangles and skin images its view info has already
 * laid out. After the base item drawing, the zoom-in glyph, zoom-out glyph, track, middle line and
 * thumb are drawn in that order, so the thumb lands on top of the track. During the out animation
 * each part is drawn in the rectangle from GetAnimatedRect instead.
 */
using System.Drawing.Drawing2D;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.Utils {
	/// <summary>
	/// Represents an TrackBarContextButtonPainter object, which provides the TrackBarContextButtonViewInfo painting logic.
	/// </summary>
	public class TrackBarContextButtonPainter : ContextItemPainter {
		/// <summary>
		/// Initializes a new instance of the TrackBarContextButtonPainter class with the specified TrackBarContextButtonViewInfo object.
		/// </summary>
		/// <param name="viewInfo"></param>
		public TrackBarContextButtonPainter(TrackBarContextButtonViewInfo viewInfo) : base(viewInfo) { }

		/// <summary>
		/// A null result here would break every drawing call below, so the painter must be created
		/// for a TrackBarContextButtonViewInfo.
		/// </summary>
		TrackBarContextButtonViewInfo TrackBarViewInfo { get { return ItemInfo as TrackBarContextButtonViewInfo; } }
		/// <summary>
		/// Provides access to the TrackBarContextButton to which the current TrackBarContextButtonPainter belongs.
		/// </summary>
		public TrackBarContextButton Button { get { return ItemInfo.Item as TrackBarContextButton; } }

		protected override void DrawItemCore(ContextItemCollectionInfoArgs info) {
			base.DrawItemCore(info);
			// The out animation returns early, so no part is drawn at both its laid-out and its
			// animated bounds in one pass.
			if(ItemInfo.GetAnimationType() == ContextAnimationType.OutAnimation) {
				DrawTrackBarOutAnimation(info);
				return;
			}
			DrawGlyphCore(info, TrackBarViewInfo.GetZoomInButtonImage(), TrackBarViewInfo.ZoomInButtonBounds);
			DrawGlyphCore(info, TrackBarViewInfo.GetZoomOutButtonImage(), TrackBarViewInfo.ZoomOutButtonBounds);
			DrawGlyphCore(info, TrackBarViewInfo.GetTrackInfo(), TrackBarViewInfo.TrackBounds);
			DrawGlyphCore(info, TrackBarViewInfo.GetMiddleLineInfo(), TrackBarViewInfo.MiddleLineBounds);
			DrawGlyphCore(info, TrackBarViewInfo.GetThumbInfo(), TrackBarViewInfo.ThumbBounds);
		}

		void DrawTrackBarOutAnimation(ContextItemCollectionInfoArgs info) {
			DrawGlyphCore(info, TrackBarViewInfo.GetZoomInButtonImage(), TrackBarViewInfo.GetAnimatedRect(TrackBarViewInfo.ZoomInButtonBounds));
			DrawGlyphCore(info, TrackBarViewInfo.GetZoomOutButtonImage(), TrackBarViewInfo.GetAnimatedRect(TrackBarViewInfo.ZoomOutButtonBounds));
			DrawGlyphCore(info, TrackBarViewInfo.GetTrackInfo(), TrackBarViewInfo.GetAnimatedRect(TrackBarViewInfo.TrackBounds));
			DrawGlyphCore(info, TrackBarViewInfo.GetMiddleLineInfo(), TrackBarViewInfo.GetAnimatedRect(TrackBarViewInfo.MiddleLineBounds));
			DrawGlyphCore(info, TrackBarViewInfo.GetThumbInfo(), TrackBarViewInfo.GetAnimatedRect(TrackBarViewInfo.ThumbBounds));
		}
	}

}
