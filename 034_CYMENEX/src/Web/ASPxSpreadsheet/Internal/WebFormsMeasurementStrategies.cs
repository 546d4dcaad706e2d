/*
 * Three measurement-and-drawing strategies for the web control, built on GDI+, GDI and a
 * cross-platform base. Each keeps its base measurement behaviour but returns an EmptyPainter
 * whenever a document painter is requested. The cross-platform variant also supplies its own font
 * cache manager.
 */
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Portable.DrawingUtils;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Services;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class GdiPlusMeasurementAndDrawingStrategy : GdiPlusMeasurementAndDrawingStrategyBase {
        public GdiPlusMeasurementAndDrawingStrategy(DocumentModel documentModel) : base(documentModel) { }
        public override Painter CreateDocumentPainter(IDrawingSurface surface) {
            return new EmptyPainter();
        }
    }
    public class GdiMeasurementAndDrawingStrategy : GdiMeasurementAndDrawingStrategyBase {
        public GdiMeasurementAndDrawingStrategy(DocumentModel documentModel) : base(documentModel) { }
        public override Painter CreateDocumentPainter(IDrawingSurface surface) {
            return new EmptyPainter();
        }
    }
    public class ServerCrossPlatformMeasurementAndDrawingStrategy : MeasurementAndDrawingStrategy {
        public ServerCrossPlatformMeasurementAndDrawingStrategy(DocumentModel documentModel) : base(documentModel) { }
        public override Painter CreateDocumentPainter(IDrawingSurface surface) {
            return new EmptyPainter();
        }
        public override FontCacheManager CreateFontCacheManager() {
            // The font cache uses the document model's layout unit converter together with its CJK
            // correction and system font quality settings.
            return new CrossPlatformFontCacheManager(DocumentModel.LayoutUnitConverter, DocumentModel.AllowCjkCorrection, DocumentModel.UseSystemFontQuality);
        }
    }
}
