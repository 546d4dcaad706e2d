/*
 * Marks a variable-setter field hidden when its display attribute is "none" in any letter case,
 * then lets the base class process the element.
 */
using System;
using System.Globalization;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Fields;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region FieldVariableSetterDestination
	public class FieldVariableSetterDestination : SimpleFieldDestination {
		public FieldVariableSetterDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string display = ImportHelper.GetTextStringAttribute(reader, "display");
			// Any other value, such as "value", leaves Hidden false.
			this.Hidden = display.ToLower(CultureInfo.InvariantCulture) == "none";
			base.ProcessElementOpen(reader);
		}
	}
	#endregion
}
