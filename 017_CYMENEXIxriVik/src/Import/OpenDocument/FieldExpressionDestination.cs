/*
 * Holds two field destinations, each setting Code before calling the base handler. One turns a
 * column-name attribute into a MERGEFIELD code; the other uses the formula attribute, after its
 * first colon, as the field code.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Fields;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	public class FieldDatabaseDisplayDestination : SimpleFieldDestination {
		public FieldDatabaseDisplayDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string columnName = ImportHelper.GetTextStringAttribute(reader, "column-name");
			// Column "Name" yields MERGEFIELD Name.
			this.Code = String.Format("MERGEFIELD {0}", columnName);
			base.ProcessElementOpen(reader);
		}
	}
	#region FieldExpressionDestination
	public class FieldExpressionDestination : SimpleFieldDestination {
		public FieldExpressionDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string code = this.GetCode(reader);
			this.Code = code;
			base.ProcessElementOpen(reader);
		}
		protected internal virtual string GetCode(XmlReader reader) {
			string result = ImportHelper.GetTextStringAttribute(reader, "formula");
			// Formula "ns:SUM" gives SUM; with no colon, IndexOf returns -1 and the whole formula
			// is kept.
			int colonIndex = result.IndexOf(':');
			return result.Substring(colonIndex + 1);
		}
	}
	#endregion
}
