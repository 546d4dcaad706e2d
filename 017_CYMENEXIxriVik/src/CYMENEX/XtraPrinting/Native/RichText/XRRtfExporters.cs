/*
 * Three exporters share a map from numbering list to id in RtfExportHelper.ListCollectionIndex.
 * The numbering list exporter fills it as it writes each list override id. The style and paragraph
 * exporters read it when they refer to a list. A lookup only finds lists written earlier, so lists
 * must be exported before the styles and paragraphs that use them. On a miss the style exporter
 * falls back to the base id and the paragraph exporter to the list's own Id.
 */
using CYMENEX.XtraPrinting.Export.Rtf;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.XtraPrinting.Native.RichText {
    class XRRtfStyleExporter : RtfStyleExporter {
        public XRRtfStyleExporter(DocumentModel documentModel, RtfBuilder rtfBuilder, IRtfExportHelper rtfExportHelper, RtfDocumentExporterOptions options) :
            base(documentModel, rtfBuilder, rtfExportHelper, options) {
        }
        protected override int GetListId(NumberingListIndex index) {
            int result;
            // The cast needs the helper to be an RtfExportHelper, not just any IRtfExportHelper.
            if(!((RtfExportHelper)this.RtfExportHelper).ListCollectionIndex.TryGetValue(this.DocumentModel.NumberingLists[index], out result))
                result = base.GetListId(index);
            return result;
        }
    }
    class XRRtfParagraphPropertiesExporter : RtfParagraphPropertiesExporter {
        public XRRtfParagraphPropertiesExporter(DocumentModel documentModel, IRtfExportHelper rtfExportHelper, RtfBuilder rtfBuilder) : base(documentModel, rtfExportHelper, rtfBuilder) { }
        protected override void WriteParagraphListIndex(NumberingListIndex index) {
            int listIndex;
            if(!((RtfExportHelper)this.RtfExportHelper).ListCollectionIndex.TryGetValue(this.DocumentModel.NumberingLists[index], out listIndex))
                listIndex = this.DocumentModel.NumberingLists[index].Id;
            this.RtfBuilder.WriteCommand(RtfExportSR.ListIndex, listIndex);
        }
    }
    class XRRtfNumberingListExporter : RtfNumberingListExporter {
        public XRRtfNumberingListExporter(RtfContentExporter rtfExporter)
            : base(rtfExporter) {
        }
        protected internal override void WriteListOverrideId(NumberingList numberingList) {
            int count = this.RtfExporter.RtfExportHelper.ListOverrideCollection.Count;
            // With 2 entries already in ListOverrideCollection, the list is written with index 3
            // and recorded under 3, so later references resolve to the same number.
            this.RtfBuilder.WriteCommand(RtfExportSR.ListIndex, count + 1);
            ((RtfExportHelper)this.RtfExporter.RtfExportHelper).ListCollectionIndex.Add(numberingList, count + 1);
        }
    }
}
