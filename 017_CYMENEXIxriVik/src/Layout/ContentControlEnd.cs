/*
 * An invisible box closing a content control. CreateBox returns a new instance without copying
 * ContentControl.
 */
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik.Layout {
	public class ContentControlEnd : ContentControlLayoutItemBase {
		public override Box CreateBox() {
			return new ContentControlEnd();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportContentControlEndBox(this);
		}
	}
}
