/*
 * Prints a document as one unbroken flow rather than as fixed-size pages. It swaps in the
 * breaks-free formatting controller, reports its height as the sum of all laid-out page heights,
 * and exports every page in order to the given exporter.
 */
using CYMENEX.XtraPrinting.Native.RichText;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.XtraPrinting.Native {
	#region BreaksFreeDocumentPrinter
	public class BreaksFreeDocumentPrinter : GraphicsDocumentPrinter {
		public BreaksFreeDocumentPrinter(DocumentModel documentModel, IMeasurementAndDrawingStrategyProvider measurementAndDrawingStrategyProvider)
			: base(documentModel, measurementAndDrawingStrategyProvider) {
		}
		/// <summary>
		/// For example, two pages 300 and 120 high give an effective height of 420.
		/// </summary>
		protected override int CalculateEffectiveHeight() {
			int result = 0;
			foreach (Page page in Pages)
				result += page.Bounds.Height;
			return result;
		}
		protected internal override DocumentPrinterFormattingController CreateDocumentPrinterFormattingController(IDocumentFormattingContext context) {
			return new BreaksFreeDocumentPrinterFormattingController(context);
		}
		protected override void Export(IDocumentLayoutExporter exporter) {
			Pages.ExportTo(exporter);
		}
	}
	#endregion
}
