/*
 * Converts a rectangle given in document model units, relative to a page, into screen coordinates
 * for accessibility bounds, using the control's zoom and unit converter.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.Office.Internal.Geometry;
using CYMENEX.Office;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Utils;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.RichEdit.Core.Accessibility {
    public static class RichAccessibilityUtils {
        /// <summary>
        /// Scales each coordinate by the view's zoom factor and converts it from model units to
        /// pixels. It then shifts the result by the page's origin and maps it through the caller's
        /// RectangleToScreen. It returns Rectangle.Empty when there is no active view.
        /// </summary>
        public static Rectangle RecalcBoundsPageRelative(InnerRichEditControl rich, Rectangle rect, Rectangle pageBounds, Func<Rectangle, Rectangle> RectangleToScreen) {
            if(rich.ActiveView == null) return Rectangle.Empty;
            float scale = rich.ActiveView.ZoomFactor;

            DocumentModelUnitConverter unitConverter = rich.DocumentModel.UnitConverter;
            // The int cast truncates after scaling and before pixel conversion. For example, X = 3
            // at zoom 1.5 gives 4.5, which becomes 4 model units before conversion.
            Rectangle r = new Rectangle(unitConverter.ModelUnitsToPixels((int)(rect.X * scale)), unitConverter.ModelUnitsToPixels((int)(rect.Y * scale)), unitConverter.ModelUnitsToPixels((int)(rect.Width * scale)), unitConverter.ModelUnitsToPixels((int)(rect.Height * scale)));
            r.Offset(pageBounds.X, pageBounds.Y);

            return RectangleToScreen(r);
        }
    }
}
