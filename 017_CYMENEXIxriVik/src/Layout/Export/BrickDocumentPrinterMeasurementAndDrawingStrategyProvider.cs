/*
 * Creates brick-printer measurement and drawing strategies, passing each one the GDI+ choice fixed
 * at construction together with the given model and graphics.
 */
using System.Drawing;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Export {
	public class BrickDocumentPrinterMeasurementAndDrawingStrategyProvider : DocumentPrinterMeasurementAndDrawingStrategyProvider {
		public BrickDocumentPrinterMeasurementAndDrawingStrategyProvider(bool useGdiPlus) {
			this.UseGdiPlus = useGdiPlus;
		}
		/// <summary>
		/// Set only in the constructor, so every strategy from one provider uses the same setting.
		/// </summary>
		public bool UseGdiPlus { get; private set; }
		protected override MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategyCore(DocumentModel documentModel, Graphics gr) {
			return new BrickDocumentPrinterMeasurementAndDrawingStrategy(documentModel, gr, UseGdiPlus);
		}
	}
}
