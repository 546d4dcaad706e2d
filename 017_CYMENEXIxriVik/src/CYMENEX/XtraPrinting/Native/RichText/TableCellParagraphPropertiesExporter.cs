/*
 * Paragraph properties exporter that writes the RtfTags.SuggestToTable command ahead of each
 * paragraph's regular properties; TableCellRtfExporter creates it.
 */
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

using CYMENEX.XtraPrinting.Export.Rtf;

namespace CYMENEX.XtraPrinting.Native.RichText {
    public class TableCellParagraphPropertiesExporter : RtfParagraphPropertiesExporter {
        public TableCellParagraphPropertiesExporter(DocumentModel documentModel, IRtfExportHelper rtfExportHelper, RtfBuilder rtfBuilder)
            : base(documentModel, rtfExportHelper, rtfBuilder) {
        }
        public override void ExportParagraphProperties(Paragraph paragraph, int tableNestingLevel) {
            // Written before the base call so the command comes before everything the base
            // exporter emits for the paragraph.
            this.RtfBuilder.WriteCommand(RtfTags.SuggestToTable);
            base.ExportParagraphProperties(paragraph, tableNestingLevel);
        }
    }
}
