/*
 * Marks the end of a comment interval and sends itself to the exporter's comment-end handler.
 */
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik.Layout {
	public class CommentEndBox : VisitableDocumentIntervalBox {
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportCommentEndBox(this);
		}
	}
}
