/*
 * An invisible box opening a content control. CreateBox returns a new instance without copying
 * ContentControl.
 */
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik.Layout {
	public class ContentControlStart : ContentControlLayoutItemBase {
		public override Box CreateBox() {
			return new ContentControlStart();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportContentControlStartBox(this);
		}
	}
}
