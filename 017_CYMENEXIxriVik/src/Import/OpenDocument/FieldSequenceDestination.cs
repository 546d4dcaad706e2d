/*
 * Reads a sequence element's formula attribute and keeps the part after the first colon as the
 * field code before the base class processes the element.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Fields;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region FieldSequenceDestination
	public class FieldSequenceDestination : SimpleFieldDestination {
		public FieldSequenceDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string code = this.GetCode(reader);
			this.Code = code;
			base.ProcessElementOpen(reader);
		}
		protected internal virtual string GetCode(XmlReader reader) {
			string result = ImportHelper.GetTextStringAttribute(reader, "formula");
			// No colon gives -1, so the whole formula is kept.
			int colonIndex = result.IndexOf(':');
			return result.Substring(colonIndex + 1);
		}
	}
	#endregion
}
