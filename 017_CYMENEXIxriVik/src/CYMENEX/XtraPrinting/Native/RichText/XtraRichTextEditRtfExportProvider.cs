/*
 * Turns a document model into RTF in two passes. An RtfContentExporter first writes the body into
 * its builder, wrapping content in a group and leaving out associated fonts. A provider built on
 * the same export helper then commits to the stream, and its WriteContent writes the captured body
 * text as one line. The string overload runs this into a memory stream and reads it back.
 */
using System.IO;

using CYMENEX.Utils;
using CYMENEX.XtraPrinting.Export.Rtf;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.XtraPrinting.Native.RichText {
    public class XtraRichTextEditRtfExportProvider : RtfExportProviderBase {
        readonly string rtfContent;
        public static string CreateRtf(DocumentModel documentModel) {
            using(var memoryStream = new MemoryStream()) {
                CreateRtf(memoryStream, documentModel);
                // Rewinds to the start so the reader returns everything just written.
                memoryStream.Position = 0;
                StreamReader streamReader = new StreamReader(memoryStream, EmptyEncoding.Instance);
                return streamReader.ReadToEnd();
            }
        }
        public static void CreateRtf(Stream stream, DocumentModel documentModel) {
            var exportHelper = new RtfExportHelper();
            var options = new RtfDocumentExporterOptions {
                WrapContentInGroup = true,
                WriteAssociatedFonts = false,
            };
            var rtfContentExporter = new RtfContentExporter(documentModel, options, exportHelper);
            rtfContentExporter.Export();
            // The helper filled during Export is passed on together with the captured text, so the
            // provider works from the same export state.
            var rtfExportProvider = new XtraRichTextEditRtfExportProvider(stream, exportHelper, rtfContentExporter.RtfBuilder.RtfContent.ToString());
            rtfExportProvider.Commit();
        }
        public XtraRichTextEditRtfExportProvider(Stream stream, RtfExportHelper rtfExportHelper, string rtfContent)
            : base(stream, rtfExportHelper) {
            this.rtfContent = rtfContent;
        }
        protected override void WriteContent() {
            this.writer.WriteLine(this.rtfContent);
        }
    }
}
