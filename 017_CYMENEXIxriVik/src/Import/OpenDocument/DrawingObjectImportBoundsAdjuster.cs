/*
 * Two adjusters that subclass DrawingObjectBoundsAdjusterBase, one for import and one for export.
 * Each passes its constructor arguments unchanged to the base. They differ only in the sign of the
 * Multiplier they report.
 */
#region Using Directives

using System.Drawing;

#endregion

namespace CYMENEX.IxriVik.Import.OpenDocument {
    #region DrawingObjectImportBoundsAdjuster
    public class DrawingObjectImportBoundsAdjuster : DrawingObjectBoundsAdjusterBase {
        public DrawingObjectImportBoundsAdjuster(Size sourceSize, PointF sourcePoint, Color outlineColor, int outlineWidth, bool isTextBox)
            : base(sourceSize, sourcePoint, outlineColor, outlineWidth, isTextBox) {
        }

        /// <summary>
        /// Import uses a positive multiplier of 1.
        /// </summary>
        protected override int Multiplier { get { return 1; } }
    }
    #endregion

    #region DrawingObjectExportBoundsAdjuster
    public class DrawingObjectExportBoundsAdjuster : DrawingObjectBoundsAdjusterBase {
        public DrawingObjectExportBoundsAdjuster(Size sourceSize, PointF sourcePoint, Color outlineColor, int outlineWidth, bool isTextBox)
            : base(sourceSize, sourcePoint, outlineColor, outlineWidth, isTextBox) {
        }

        /// <summary>
        /// Export uses -1, which flips the sign relative to the import adjuster.
        /// </summary>
        protected override int Multiplier { get { return -1; } }
    }
    #endregion
}
