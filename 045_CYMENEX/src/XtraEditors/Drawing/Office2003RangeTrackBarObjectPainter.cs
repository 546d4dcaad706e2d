/*
 * Draws range track bar thumbs in the Office 2003 look, taking the fill brush and border color
 * from Office2003TrackBarThumbPainter. Each thumb method first scales an outline through the track
 * calculator, using the thumb offset and the critical height. It then splits the scaled vertices
 * into two row-aligned arrays with one-pixel nudges. Finally it passes those arrays, the thumb
 * position and four copies of the border color to the inherited DrawThumb.
 */
using System.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraEditors.Drawing
{
    public class Office2003RangeTrackBarObjectPainter : RangeTrackBarObjectPainter
    {
        /// <summary>
        /// Creates a new Office2003TrackBarThumbPainter on each call to get the brush.
        /// </summary>
        protected Brush GetFillBrush(TrackBarObjectInfoArgs e) => new Office2003TrackBarThumbPainter().GetThumbFillBrush(e);
        /// <summary>
        /// Ignores bMirror and hot, so the polygon gets the same brush in every state.
        /// </summary>
        public override void FillThumb(TrackBarObjectInfoArgs e, bool bMirror, Point[] polygon, bool hot) => e.Graphics.FillPolygon(GetFillBrush(e), polygon);
        protected virtual Color GetForeColor(TrackBarObjectInfoArgs e) => new Office2003TrackBarThumbPainter().GetThumbBorderColor(e);
        /// <summary>
        /// Requires e.ViewInfo to be a RangeTrackBarViewInfo; otherwise the as cast yields null and
        /// the next member access throws. ScalePoints must return at least five rows, because row 4
        /// is read.
        /// </summary>
        public override void DrawMinArrowThumb(TrackBarObjectInfoArgs e, bool bMirror)
        {
            RangeTrackBarViewInfo viewInfo = e.ViewInfo as RangeTrackBarViewInfo;
            int[,] points = ((TrackBarViewInfo)viewInfo).TrackCalculator.ScalePoints(viewInfo.MinArrowThumbOffset, viewInfo.ThumbCriticalHeight);
            // Row i of points1 comes from scaled row i, and row i of points2 from row i+1, which
            // pairs consecutive vertices. The third start point moves one pixel up and left, so
            // (10,20) becomes (9,19).
            int[,] points1 = new int[,] { { points[0, 0], points[0, 1] }, { points[1, 0], points[1, 1] }, { points[2, 0] - 1, points[2, 1] - 1 }, { points[3, 0], points[3, 1] } };
            int[,] points2 = new int[,] { { points[1, 0], points[1, 1] }, { points[2, 0], points[2, 1] }, { points[3, 0], points[3, 1] }, { points[4, 0], points[4, 1] } };
            var foreColor = GetForeColor(e);
            var colors = new Color[] { foreColor, foreColor, foreColor, foreColor };
            DrawThumb(e, bMirror, points1, points2, viewInfo.MinThumbPos, colors, 4);
        }

        public override void DrawMaxArrowThumb(TrackBarObjectInfoArgs e, bool bMirror)
        {
            RangeTrackBarViewInfo viewInfo = e.ViewInfo as RangeTrackBarViewInfo;
            int[,] points = ((TrackBarViewInfo)viewInfo).TrackCalculator.ScalePoints(viewInfo.MaxArrowThumbOffset, viewInfo.ThumbCriticalHeight);
            // Works like the min thumb, but drops that nudge, lifts the fourth start point by one
            // pixel and adds a fifth pair. That pair starts one pixel right of vertex 3 and ends
            // one pixel right of and below vertex 4, so (10,20) gives (11,21).
            int[,] points1 = new int[,] { { points[0, 0], points[0, 1] }, { points[1, 0], points[1, 1] }, { points[2, 0], points[2, 1] }, { points[3, 0], points[3, 1] - 1 }, { points[3, 0] + 1, points[3, 1] - 1 } };
            int[,] points2 = new int[,] { { points[1, 0], points[1, 1] }, { points[2, 0], points[2, 1] }, { points[3, 0], points[3, 1] }, { points[4, 0], points[4, 1] }, { points[4, 0] + 1, points[4, 1] + 1 } };
            var foreColor = GetForeColor(e);
            var colors = new Color[] { foreColor, foreColor, foreColor, foreColor };
            DrawThumb(e, bMirror, points1, points2, viewInfo.MaxThumbPos, colors, 4);
        }
        /// <summary>
        /// Draws at the caller's pt rather than a stored thumb position. Its six vertex pairs
        /// combine the one-pixel adjustments used by both arrow thumbs.
        /// </summary>
        public override void DrawRectThumb(TrackBarObjectInfoArgs e, bool bMirror, object offset, Point pt)
        {
            RangeTrackBarViewInfo viewInfo = e.ViewInfo as RangeTrackBarViewInfo;
            int[,] points = ((TrackBarViewInfo)viewInfo).TrackCalculator.ScalePoints(offset, viewInfo.ThumbCriticalHeight);
            int[,] points1 = new int[,] { { points[0, 0], points[0, 1] }, { points[1, 0], points[1, 1] }, { points[2, 0], points[2, 1] }, { points[3, 0], points[3, 1] - 1 }, { points[2, 0] - 1, points[2, 1] - 1 }, { points[3, 0] + 1, points[3, 1] } };
            int[,] points2 = new int[,] { { points[1, 0], points[1, 1] }, { points[2, 0], points[2, 1] }, { points[3, 0], points[3, 1] }, { points[4, 0], points[4, 1] }, { points[3, 0] + 1, points[3, 1] }, { points[4, 0] + 1, points[4, 1] + 1 } };
            var foreColor = GetForeColor(e);
            var colors = new Color[] { foreColor, foreColor, foreColor, foreColor };
            DrawThumb(e, bMirror, points1, points2, pt, colors, 4);
        }
    }
}
