/*
 * Chooses the box measurer used when printing a document onto a Graphics surface. The choice
 * depends on the measurement strategy type and on the useGdiPlus flag.
 */
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.IxriVik.Layout.Engine;
namespace CYMENEX.IxriVik.Layout.Export
{
    public class BrickDocumentPrinterMeasurementAndDrawingStrategy : DocumentPrinterMeasurementAndDrawingStrategy
    {
        readonly Graphics gr;
        readonly bool useGdiPlus;
        public BrickDocumentPrinterMeasurementAndDrawingStrategy(CYMENEX.IxriVik.Model.DocumentModel documentModel, Graphics gr, bool useGdiPlus) : base(documentModel)
        {
            this.gr = gr;
            this.useGdiPlus = useGdiPlus;
        }
        public override BoxMeasurer CreateBoxMeasurer()
        {
            // The Auto and GdiPlus strategy types both give the cross-platform measurer and ignore
            // useGdiPlus. Any other type uses useGdiPlus to pick either a GDI+ measurer or the GDI
            // one.
            MeasurementAndDrawingStrategyType type = MeasurementAndDrawingStrategyTypeHelper.CalculateType();
            switch (type)
            {
                case MeasurementAndDrawingStrategyType.Auto:
                case MeasurementAndDrawingStrategyType.GdiPlus:
                    return new CYMENEX.IxriVik.Drawing.CrossPlatformBoxMeasurer(DocumentModel);
                default:
                    return useGdiPlus ? new GdiPlusBoxMeasurer(DocumentModel, gr) : CreateGdiBoxMeasurer(gr);
            }
        }
        /// <summary>
        /// Subclasses can override this to supply a different GDI measurer. It is reached only when
        /// useGdiPlus is false and the type is neither Auto nor GdiPlus.
        /// </summary>
        protected virtual BoxMeasurer CreateGdiBoxMeasurer(Graphics gr)
        {
            return new GdiBoxMeasurerGraphicsOwner(DocumentModel, gr);
        }
    }
}
