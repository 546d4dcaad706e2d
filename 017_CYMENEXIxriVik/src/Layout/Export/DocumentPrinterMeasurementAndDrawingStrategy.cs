/*
 * Defers the box measurer setup: Initialize does nothing here, and the base setup runs when
 * PrepareBoxMeasurer is called.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout.Export {
	public abstract class DocumentPrinterMeasurementAndDrawingStrategy : MeasurementAndDrawingStrategy {
		protected DocumentPrinterMeasurementAndDrawingStrategy(DocumentModel documentModel)
			: base(documentModel) {
		}
		protected override void Initialize() {
		}
		public void PrepareBoxMeasurer() {
			base.Initialize();
		}
	}
}
