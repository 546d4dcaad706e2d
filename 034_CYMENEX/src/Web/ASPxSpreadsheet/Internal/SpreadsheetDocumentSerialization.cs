/*
 * Routes workbook export and import between two paths: the component's own save and load, or
 * model-level export and import through ModelExporter and ModelImporter. The static
 * SerializationMode, shared by every caller in the process, and the remote state storage setting
 * decide the path on each call. Changing the mode therefore redirects all later calls.
 */
using System.IO;
using CYMENEX.Spreadsheet;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class SpreadsheetDocumentSerialization {
        public static SpreadsheetDocumentSerializationMode SerializationMode { get; set; } = SpreadsheetDocumentSerializationMode.Auto;

        static bool RemoteStateStorageModeOn => ServiceManager.RemoteStateStorageModeOn;

        /// <summary>
        /// The mode with value 0 decides by remote state storage: legacy when storage is off,
        /// model-based when it is on. Any other mode uses legacy only for SaveLoad, so every other
        /// nonzero value selects the model path.
        /// </summary>
        static bool UseLegacySaveAndLoad =>
            SerializationMode == 0
                ? !RemoteStateStorageModeOn
                : SerializationMode == SpreadsheetDocumentSerializationMode.SaveLoad;

        /// <summary>
        /// Export and import read the same flag, so bytes exported one way are read back the same
        /// way as long as the mode and storage setting stay unchanged between calls.
        /// </summary>
        public static byte[] ExportToByteArray(IWorkbook document, DocumentFormat documentFormat) 
            => UseLegacySaveAndLoad
                ? ExportImport_Legacy_viaSaveAndLoad.ExportToByteArray(document, documentFormat)
                : ExportImport_New_viaModelExportImport.ExportToByteArray(document, documentFormat);

        internal static bool ImportFromByteArray(WebSpreadsheetControl webSpreadsheetControl, byte[] documentData, DocumentFormat documentFormat) 
            => UseLegacySaveAndLoad
                ? ExportImport_Legacy_viaSaveAndLoad.ImportFromByteArray(webSpreadsheetControl, documentData, documentFormat)
                : ExportImport_New_viaModelExportImport.ImportFromByteArray(webSpreadsheetControl, documentData, documentFormat);
    }

    static class ExportImport_Legacy_viaSaveAndLoad {
        public static byte[] ExportToByteArray(IWorkbook document, DocumentFormat documentFormat)
            => ((ISpreadsheetComponent)document).SaveDocument(documentFormat);

        internal static bool ImportFromByteArray(WebSpreadsheetControl webSpreadsheetControl, byte[] documentData, DocumentFormat documentFormat)
            => webSpreadsheetControl.LoadDocument(documentData, documentFormat);
    }

    static class ExportImport_New_viaModelExportImport {
        /// <summary>
        /// documentFormat is not used here; the bytes are whatever ModelExporter writes for the
        /// model.
        /// </summary>
        public static byte[] ExportToByteArray(IWorkbook document, DocumentFormat documentFormat) {
            using var stream = new MemoryStream();
            new ModelExporter((DocumentModel)document.Model).Export(stream);
            // ToArray copies the buffer before the using declaration disposes the stream at method
            // exit.
            return stream.ToArray();
        }

        internal static bool ImportFromByteArray(WebSpreadsheetControl webSpreadsheetControl, byte[] documentData, DocumentFormat documentFormat) {
            using var stream = new MemoryStream(documentData);
            // Imports into the control's existing DocumentModel; the result is true whenever
            // Import returns without throwing, whereas the legacy path passes on LoadDocument's
            // result.
            new ModelImporter(webSpreadsheetControl.DocumentModel).Import(stream);
            return true;
        }
    }
}
