/*
 * RTF content exporter that changes only the paragraph properties exporter it creates, a
 * TableCellParagraphPropertiesExporter built from this exporter's model, helper and builder, so
 * every exported paragraph gets the SuggestToTable command.
 */
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

using CYMENEX.XtraPrinting.Export.Rtf;

namespace CYMENEX.XtraPrinting.Native.RichText {
    public class TableCellRtfExporter : RtfContentExporter {
        public TableCellRtfExporter(DocumentModel documentModel, RtfDocumentExporterOptions options, RtfExportHelper rtfExportHelper)
            : base(documentModel, options, rtfExportHelper)
        {
        }
        protected override RtfParagraphPropertiesExporter CreateParagraphPropertiesExporter() {
            return new TableCellParagraphPropertiesExporter(DocumentModel, RtfExportHelper, RtfBuilder);
        }
    }
}
