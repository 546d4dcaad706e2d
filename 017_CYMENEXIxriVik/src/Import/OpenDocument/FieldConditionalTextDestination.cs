/*
 * Builds an IF field code from a conditional-text element's condition and its two result strings,
 * then hands the element to the base class.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Fields;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region FieldConditionalTextDestination
	public class FieldConditionalTextDestination : SimpleFieldDestination {
		public FieldConditionalTextDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string condition = this.GetCondition(reader);
			string valueIfTrue = ImportHelper.GetTextStringAttribute(reader, "string-value-if-true");
			string valueIfFalse = ImportHelper.GetTextStringAttribute(reader, "string-value-if-false");
			// Condition "ns:a>1" with "yes" and "no" gives IF "a>1" "yes" "no".
			this.Code = String.Format("IF \"{0}\" \"{1}\" \"{2}\"", condition, valueIfTrue, valueIfFalse);
			base.ProcessElementOpen(reader);
		}
		internal string GetCondition(XmlReader reader) {
			string result = ImportHelper.GetTextStringAttribute(reader, "condition");
			// With no colon, IndexOf returns -1, so the whole value is kept.
			int colonIndex = result.IndexOf(':');
			return result.Substring(colonIndex + 1);
		}
	}
	#endregion
}
