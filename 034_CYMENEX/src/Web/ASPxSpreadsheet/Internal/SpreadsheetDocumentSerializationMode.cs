/*
 * Document serialization modes: Auto is 0, SaveLoad is 1 and ExportImport is 2.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public enum SpreadsheetDocumentSerializationMode {
        Auto = 0,
        SaveLoad = 1,
        ExportImport = 2,
    }
}
