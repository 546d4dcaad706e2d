/*
 * Pairs a displayed object type name with a COM ProgID for an insert-object list. The item keeps
 * only the name, which ToString returns unchanged. ProgId looks that name up in a shared static
 * table each time it is read. Several names map to the same ProgID, so a ProgID does not identify
 * a single name.
 */
namespace CYMENEX.IxriVik.Forms {
    using System.Collections.Generic;
	#region OleObjectTypeListBoxItem
	public class OleObjectTypeListBoxItem {
		readonly string objectType;
		public OleObjectTypeListBoxItem(string objectType) {
			this.objectType = objectType;
		}
		public string ObjectType { get { return objectType; } }
		/// <summary>
		/// The lookup uses the default string comparer, so it is case-sensitive. A name not in the
		/// table, or one spelled differently, throws KeyNotFoundException, and a null name throws
		/// ArgumentNullException.
		/// </summary>
		public string ProgId { get { return stringIdTable[ObjectType]; } }
		#region Static Members
		/// <summary>
		/// Public and keyed by display name, so code outside the class can read its keys and values
		/// directly. Entries are added once during type initialization, and a duplicate key would
		/// make Add throw there.
		/// </summary>
		public static readonly Dictionary<string, string> stringIdTable = CreateTable();
		#endregion
		static Dictionary<string, string> CreateTable() {
			Dictionary<string, string> table = new Dictionary<string, string>();
			table.Add("Adobe Acrobat Document", "AcroExch.Document.DC");
			table.Add("Adobe Acrobat PDFXML Document", "AcroExch.Document.DC");
			table.Add("Adobe Acrobat Security Settings Document", "AcroExch.Document.DC");
			table.Add("Bitmap Image", "PBrush");
			table.Add("Microsoft Excel 97-2003 Worksheet", "Excel.Sheet.8");
			table.Add("Microsoft Excel Binary Worksheet", "Excel.SheetBinaryMacroEnabled.12");
			table.Add("Microsoft Excel Chart", "Excel.Chart.8");
			table.Add("Microsoft Excel Macro-Enabled Worksheet", "Excel.SheetMacroEnabled.12");
			table.Add("Microsoft Excel Worksheet", "Excel.Sheet.12");
			table.Add("Microsoft Graph Chart", "MSGraph.Chart.8");
			table.Add("Microsoft PowerPoint 97-2003 Presentation", "PowerPoint.Show.8");
			table.Add("Microsoft PowerPoint 97-2003 Slide", "PowerPoint.Slide.8");
			table.Add("Microsoft PowerPoint Macro-Enabled Presentation", "PowerPoint.ShowMacroEnabled.12");
			table.Add("Microsoft PowerPoint Macro-Enabled Slide", "PowerPoint.SlideMacroEnabled.12");
			table.Add("Microsoft PowerPoint Presentation", "PowerPoint.Show.12");
			table.Add("Microsoft PowerPoint Slide", "PowerPoint.Slide.12");
			table.Add("Microsoft Word 97-2003 Document", "Word.Document.8");
			table.Add("Microsoft Word Document", "Word.Document.12");
			table.Add("Microsoft Word Macro-Enabled Document", "Word.DocumentMacroEnabled.12");
			table.Add("OpenDocument Presentation", "PowerPoint.OpenDocumentPresentation.12");
			table.Add("OpenDocument Spreadsheet", "Excel.OpenDocumentSpreadsheet.12");
			table.Add("OpenDocument Text", "Word.OpenDocumentText.12");
			table.Add("Organization Chart Add-in for Microsoft Office programs", "OrgPlusWOPX.4");
			table.Add("Package", "Package");
			table.Add("WordPad Document", "WordPad.Document.1");
			return table;
		}
		public override string ToString() {
			return ObjectType;
		}
	}
	#endregion
}
