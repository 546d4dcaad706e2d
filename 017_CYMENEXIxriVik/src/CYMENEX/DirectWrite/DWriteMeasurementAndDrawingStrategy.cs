/*
 * Measurement and drawing strategy that switches font handling to DirectWrite. It creates a
 * DWriteFontCacheManager from the document model's layout unit converter, CJK correction and
 * system font quality settings, and the cache type in its dependencies.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.DirectWrite
{
    public class DWriteMeasurementAndDrawingStrategy : WindowsPlatformMeasurementAndDrawingStrategy
    {
        public DWriteMeasurementAndDrawingStrategy(DocumentModel documentModel, WindowsPlatformMeasurementAndDrawingDependencies dependencies)
            : base(documentModel, dependencies)
        {
        }

        public override FontCacheManager CreateFontCacheManager()
        {
            return new DWriteFontCacheManager(DocumentModel.LayoutUnitConverter, DocumentModel.AllowCjkCorrection, DocumentModel.UseSystemFontQuality, Dependencies.CacheType);
        }
    }
}
