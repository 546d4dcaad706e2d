/*
 * Maps a page-count element to the fixed NUMPAGES field code, set before the base class processes
 * the element.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Fields;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region FieldPagesCountDestination
	public class FieldPagesCountDestination : SimpleFieldDestination {
		public FieldPagesCountDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.Code = "NUMPAGES";
			base.ProcessElementOpen(reader);
		}
	}
	#endregion
}
