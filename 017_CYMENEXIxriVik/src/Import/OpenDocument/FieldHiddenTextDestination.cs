using System;
using System.Globalization;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Fields;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region FieldHiddenTextDestination
	public class FieldHiddenTextDestination : SimpleFieldDestination {
		public FieldHiddenTextDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Hidden becomes true only when is-hidden reads "true" in any letter case; any other
			// value sets it false.
			this.Hidden = ImportHelper.GetTextStringAttribute(reader, "is-hidden").ToLower(CultureInfo.InvariantCulture) == "true";
			base.ProcessElementOpen(reader);
		}
	}
	#endregion
}
