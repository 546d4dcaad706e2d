/*
 * Sets a custom in-place editor's number format index from one element's attributes as soon as the
 * element opens.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region  CustomInplaceEditorNumberFormatDestination
	public class CustomInplaceEditorNumberFormatDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly CustomCellInplaceEditorInfo editorInfo;
		public CustomInplaceEditorNumberFormatDestination(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo editorInfo)
			: base(importer) {
			this.editorInfo = editorInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// int.MinValue is the default for a missing index attribute, so an element with only a
			// code attribute takes the else branch.
			int numberFormatIndex = Importer.GetWpSTIntegerValue(reader, "index", int.MinValue);
			if (numberFormatIndex != int.MinValue)
				editorInfo.NumberFormatIndex = numberFormatIndex;
			else {
				// The code is only read when no index is given.
				string code = Importer.GetWpSTXString(reader, "code");
				editorInfo.NumberFormatIndex = Importer.DocumentModel.DataContext.GetNumberFormatIndexSafe(code);
			}
		}
	}
	#endregion  CustomInplaceEditorNumberFormatDestination
}
