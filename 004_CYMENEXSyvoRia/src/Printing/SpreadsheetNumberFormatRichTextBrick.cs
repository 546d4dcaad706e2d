/*
 * A rich text brick that differs from its base only in its brick type string and the exporter
 * named by its attribute. Content, serialization and drawing are inherited.
 */
using CYMENEX.Office.Layout;
using CYMENEX.XtraPrinting.BrickExporters;

namespace CYMENEX.SyvoRia.Printing {
	#region SpreadsheetNumberFormatRichTextBrick
	[BrickExporter(typeof(SpreadsheetNumberFormatRichTextBrickExporter))]
	public class SpreadsheetNumberFormatRichTextBrick : SpreadsheetRichTextBrick {
		public SpreadsheetNumberFormatRichTextBrick(DocumentLayoutUnitConverter layoutUnitConverter) : base(layoutUnitConverter) {
		}
		public override string BrickType { get { return "SpreadsheetNumberFormatText"; } }
	}
	#endregion
}
