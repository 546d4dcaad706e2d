/*
 * A layout-dependent text box for footnote references that copies to its own type and passes
 * itself to the exporter's footnote-specific method.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Export;
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.IxriVik.Layout.Export;

	public class FootnoteReferenceBox : LayoutDependentTextBox, IBoundingBox {
		public override Box CreateBox() {
			return new FootnoteReferenceBox();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportFootnoteReferenceBox(this);
		}
	}
}
