/*
 * Maps a page-number element to the fixed PAGE field code, set before the base class processes the
 * element.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Fields;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region FieldPageNumberDestination
	public class FieldPageNumberDestination : SimpleFieldDestination {
		public FieldPageNumberDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.Code = "PAGE";
			base.ProcessElementOpen(reader);
		}
	}
	#endregion
}
