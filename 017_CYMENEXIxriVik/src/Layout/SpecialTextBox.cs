/*
 * A text box that is never merged with neighbours, counts as a bounding box, and exports through
 * the exporter's special-text method.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Layout.Export;

	public class SpecialTextBox : TextBox, IBoundingBox {
		public override bool CanBeMerged { get { return false; } }
		public override Box CreateBox() {
			return new SpecialTextBox();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportSpecialTextBox(this);
		}
	}
}
