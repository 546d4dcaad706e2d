/*
 * Provides measurement and drawing strategies for document printing. The GDI+ provider builds a
 * strategy whose box measurer measures with the given Graphics. The cross-platform provider
 * ignores the Graphics and builds its strategy from the document model alone.
 */
using System.Drawing;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.XtraPrinting.Native.RichText {
	#region GraphicsDocumentPrinterMeasurementAndDrawingStrategyProvider
	public class GraphicsDocumentPrinterMeasurementAndDrawingStrategyProvider : DocumentPrinterMeasurementAndDrawingStrategyProvider {
		protected override MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategyCore(DocumentModel documentModel, Graphics gr) {
			return new GraphicsDocumentPrinterMeasurementAndDrawingStrategy(documentModel, gr);
		}
	}
	#endregion
	#region CrossPlatformDocumentPrinterMeasurementAndDrawingStrategyProvider
	public class CrossPlatformDocumentPrinterMeasurementAndDrawingStrategyProvider : IMeasurementAndDrawingStrategyProvider {
		/// <summary>
		/// The gr argument is not used by this method.
		/// </summary>
		public MeasurementAndDrawingStrategy CreateMeasurementAndDrawingStrategy(DocumentModel documentModel, Graphics gr) {
			return new CrossPlatformMeasurementAndDrawingStrategy(documentModel);
		}
	}
	#endregion
	#region GraphicsDocumentPrinterMeasurementAndDrawingStrategy
	public class GraphicsDocumentPrinterMeasurementAndDrawingStrategy : DocumentPrinterMeasurementAndDrawingStrategy {
		readonly Graphics gr;
		public GraphicsDocumentPrinterMeasurementAndDrawingStrategy(DocumentModel documentModel, Graphics gr)
			: base(documentModel) {
			this.gr = gr;
		}
		/// <summary>
		/// A new GdiPlusBoxMeasurer is created on each call, sharing the Graphics captured at
		/// construction.
		/// </summary>
		public override BoxMeasurer CreateBoxMeasurer() {
			return new GdiPlusBoxMeasurer(DocumentModel, gr);
		}
	}
	#endregion
}
