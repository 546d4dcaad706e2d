/*
 * Picks the box measurer for the measurement strategy in effect. The GdiPlus strategy gets a GDI
 * measurer with a newly created Graphics, and the other named strategy gets the cross-platform
 * measurer.
 */
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.Office;
using CYMENEX.Common;
using CYMENEX.Utils;


namespace CYMENEX.IxriVik.Internal {
    #region BoxMeasurerFactory
    public static class BoxMeasurerFactory {
        public static BoxMeasurer CreateBoxMeasurer(DocumentModel documentModel) {
            switch (MeasurementAndDrawingStrategyTypeHelper.CalculateType()) {
                case MeasurementAndDrawingStrategyType.GdiPlus:
                    return new GdiBoxMeasurer(documentModel, GraphicsHelper.CreateGraphicsWithoutAspCheck(), true);
                case MeasurementAndDrawingStrategyType.NorviViasGraphics:
                    return new CrossPlatformBoxMeasurer(documentModel);
            }
            // Any strategy value not matched above falls back to the GDI measurer.
            return new GdiBoxMeasurer(documentModel, GraphicsHelper.CreateGraphicsWithoutAspCheck(), true);
        }
    }
    #endregion
}
