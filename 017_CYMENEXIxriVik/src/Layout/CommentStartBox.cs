/*
 * Marks the start of a comment interval and sends itself to the exporter's comment-start handler.
 */
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.IxriVik.Layout {
	public class CommentStartBox : VisitableDocumentIntervalBox {
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportCommentStartBox(this);
		}
	}
}
