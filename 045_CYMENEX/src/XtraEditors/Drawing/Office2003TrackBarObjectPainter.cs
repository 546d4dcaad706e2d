/*
 * Draws track-bar thumbs in an Office 2003 look. The thumb painter picks the fill brush and border
 * colour from the Hot and Pressed bits of the state. The object painter asks a freshly created
 * thumb painter for these on each call, fills thumb polygons with the brush and builds the point
 * tables for arrow and rectangular thumbs. It then hands those tables to the base DrawThumb.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Drawing
{
    public class Office2003TrackBarThumbPainter : Office2003ButtonObjectPainter
    {
        private bool IsHot(TrackBarObjectInfoArgs e)
        {
            return (e.State & ObjectState.Hot) != 0;
        }

        private bool IsPressed(TrackBarObjectInfoArgs e)
        {
            return (e.State & ObjectState.Pressed) != 0;
        }

        /// <summary>
        /// Pressed only changes the result when Hot is also set; a pressed but not hot thumb gets
        /// the normal brush.
        /// </summary>
        public Brush GetThumbFillBrush(TrackBarObjectInfoArgs e)
        {
            if (!IsHot(e))
                return GetNormalBackBrush(e);
            return GetHotBackBrush(e, IsPressed(e));
        }

        public Color GetThumbBorderColor(TrackBarObjectInfoArgs e)
        {
            if (!IsHot(e))
                return GetBorderColor(e);
            return GetHotBorderColor(e, IsPressed(e));
        }
    }

    public class Office2003TrackBarObjectPainter : TrackBarObjectPainter
    {
        protected Brush GetFillBrush(TrackBarObjectInfoArgs e)
        {
            return new Office2003TrackBarThumbPainter().GetThumbFillBrush(e);
        }

        public override void FillThumb(TrackBarObjectInfoArgs e, bool bMirror, Point[] polygon, bool hot)
        {
            e.Graphics.FillPolygon(GetFillBrush(e), polygon);
        }

        protected virtual Color GetForeColor(TrackBarObjectInfoArgs e)
        {
            return new Office2003TrackBarThumbPainter().GetThumbBorderColor(e);
        }

        public override void DrawArrowThumb(TrackBarObjectInfoArgs e, bool bMirror)
        {
            // Half the best width, so points are offsets around the thumb centre. E.g. width 11
            // gives ±5, with the body from -9 to 6 and the arrow tip at (0,11).
            int Width = GetThumbBestWidth(e.ViewInfo) / 2;
            int[,] defaultPoints = new int[,] {{0, 11}, {-Width, 6}, {-Width, -9}, {Width, -9}, {Width, 6}};
            // Border runs from the left side around to the tip, with one colour per segment, all
            // equal.
            int[,] defaultBorderLines = new int[,] {{-Width, 6}, {-Width, -9}, {Width, -9}, {Width, 6}, {0, 11}};
            Color col = GetForeColor(e);
            System.Drawing.Color[] colors = new System.Drawing.Color[] {col, col, col, col, col};

            DrawThumb(e, bMirror, defaultPoints, defaultBorderLines, colors, 5);
        }

        public override void DrawRectThumb(TrackBarObjectInfoArgs e)
        {
            int Width = GetThumbBestWidth(e.ViewInfo) / 2;
            // Rectangle 2*Width wide, spanning -11 to 11 along the other axis.
            int[,] defaultPoints = new int[,]
            {
                {-Width, 11}, {-Width, -11}, {Width, -11}, {Width, 11}
            };
            int[,] defaultBorderLines = new int[,] {{-Width, -11}, {Width, -11}, {Width, 11}, {-Width, 11}};
            Color col = GetForeColor(e);
            System.Drawing.Color[] colors = new System.Drawing.Color[] {col, col, col, col};
            DrawThumb(e, false, defaultPoints, defaultBorderLines, colors, 4);
        }
    }
}
