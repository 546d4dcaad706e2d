/*
 * Scales a rectangle by a zoom factor, rounding each edge rather than the size. A scale of exactly
 * 1 returns the input unchanged.
 */
using System;
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Drawing {
    internal static class SpreadsheetScaleHelper {
        static public Rectangle GetScaledBounds(Rectangle bounds, float scale) {
            if (scale == 1f)
                return bounds;
            // Math.Round rounds halves to even, e.g. Left 1 and Right 3 at scale 1.5 give 2 and 4,
            // a width of 2 rather than 3.
            int left = (int)System.Math.Round(bounds.Left * scale);
            int right = (int)System.Math.Round(bounds.Right * scale);
            int top = (int)System.Math.Round(bounds.Top * scale);
            int bottom = (int)System.Math.Round(bounds.Bottom * scale);
            return Rectangle.FromLTRB(left, top, right, bottom);
        }
    }
}
