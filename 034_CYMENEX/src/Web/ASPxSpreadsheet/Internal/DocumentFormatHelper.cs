/*
 * Turns a format name into a DocumentFormat and picks a file extension for a format; names are
 * read only as integer codes.
 */
using CYMENEX.Spreadsheet;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class DocumentFormatHelper {
        const string DefaulFileExtension = ".xlsx";

        public static DocumentFormat ParseDocumentFormatName(string formatName) {
            // A numeric name such as "3" becomes new DocumentFormat(3); anything else, null
            // included, yields Undefined.
            if (int.TryParse(formatName, out int foramtNumericValue))
                return new DocumentFormat(foramtNumericValue);

            return DocumentFormat.Undefined;
        }

        public static string GetFileExtensionByFormat(DocumentFormat format) {
            // Every format, Undefined included, maps to the same extension.
            return DefaulFileExtension;
        }
    }
}
