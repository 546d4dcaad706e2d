/*
 * Passes the element's text content to the editor info as a temporary formula, resolved against
 * the importer's document model.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region CustomInplaceEditorFormulaValueDestination
	public class CustomInplaceEditorFormulaValueDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly CustomCellInplaceEditorInfo editorInfo;
		public CustomInplaceEditorFormulaValueDestination(SpreadsheetMLBaseImporter importer, CustomCellInplaceEditorInfo editorInfo) : base(importer) {
			this.editorInfo = editorInfo;
		}
		public override bool ProcessText(XmlReader reader) {
			// The raw reader text is passed as-is, and true is returned after every call.
			editorInfo.SetFormulaTemporarily(reader.Value, Importer.DocumentModel);
			return true;
		}
	}
	#endregion CustomInplaceEditorFormulaValueDestination
}
