/*
 * Prints a document model through the base DocumentPrinter, changing two settings: hidden
 * intervals are always included, and formatting uses a print-layout-view controller. The optional
 * cancellation provider is passed straight to the base, so a null value leaves cancellation
 * handling to it.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Layout.Export {
	#region BrickDocumentPrinter
	public class BrickDocumentPrinter : DocumentPrinter {
		public BrickDocumentPrinter(DocumentModel documentModel, IMeasurementAndDrawingStrategyProvider measurementAndDrawingStrategyProvider, CancellationProvider cancellationProvider = null)
			: base(documentModel, measurementAndDrawingStrategyProvider, cancellationProvider) {
		}
		/// <summary>
		/// Hidden intervals stay in the printed layout instead of being dropped.
		/// </summary>
		protected override bool IncludeHiddenIntervals { get { return true; } }
		protected internal override DocumentFormattingController CreateDocumentFormattingController(IDocumentFormattingContext context) {
			return new PrintLayoutViewDocumentFormattingController(context);
		}
	}
	#endregion
}
