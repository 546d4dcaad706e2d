/*
 * Opens the document named in the spreadsheet settings, if there is one, and reports whether it
 * did. Open tries the sources in a fixed order: a file path first, then a document id with a
 * byte-array accessor, then a document id with a stream accessor. Each opener passes
 * DocumentFormat when it has a value, and otherwise calls the overload without a format. A false
 * result tells the caller to create a new document instead.
 */
using CYMENEX.Compatibility;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Layout.Engine.Native;
using CYMENEX.Spreadsheet.Native;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Rendering;
using CYMENEX.Web.ASPxSpreadsheet.Utils.Serialization;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraPrinting.Native.Implementation;
using CYMENEX.SyvoRia.Commands.Implementation;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Web.Office.Internal;
using CYMENEX.AspNetCore.Common;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static class DocumentOpeningHelper {
        public static bool Open(ASPxSpreadsheet spreadsheet, SpreadsheetSettings settings) {
            // A path wins even when a document id is also set.
            if (!string.IsNullOrEmpty(settings.DocumentPathToOpen))
                return OpenFromFile(spreadsheet, settings);
            if (!string.IsNullOrEmpty(settings.DocumentIdToOpen)) {
                // When both accessors are set, the byte accessor is used and the stream accessor
                // is ignored.
                if (settings.DocumentContentAccessorByBytesToOpen != null)
                    return OpenFromArray(spreadsheet, settings);
                else if (settings.DocumentContentAccessorByStreamToOpen != null)
                    return OpenFromStream(spreadsheet, settings);
            }
            // Reached when nothing is set, or when an id has no accessor; for example,
            // DocumentIdToOpen "doc1" with both accessors null returns false here.
            return false;
        }
        static bool OpenFromFile(ASPxSpreadsheet spreadsheet, SpreadsheetSettings settings) {
            if (settings.DocumentFormat.HasValue)
                spreadsheet.Open(settings.DocumentPathToOpen, settings.DocumentFormat.Value);
            else 
                spreadsheet.Open(settings.DocumentPathToOpen);
            // Returns true whenever Open returns, so the openers never produce false.
            return true;
        }
        static bool OpenFromArray(ASPxSpreadsheet spreadsheet, SpreadsheetSettings settings) {
            if (settings.DocumentFormat.HasValue)
                spreadsheet.Open(settings.DocumentIdToOpen, settings.DocumentFormat.Value, settings.DocumentContentAccessorByBytesToOpen);
            else
                spreadsheet.Open(settings.DocumentIdToOpen, settings.DocumentContentAccessorByBytesToOpen);
            return true;
        }
        static bool OpenFromStream(ASPxSpreadsheet spreadsheet, SpreadsheetSettings settings) {
            if (settings.DocumentFormat.HasValue)
                spreadsheet.Open(settings.DocumentIdToOpen, settings.DocumentFormat.Value, settings.DocumentContentAccessorByStreamToOpen);
            else
                spreadsheet.Open(settings.DocumentIdToOpen, settings.DocumentContentAccessorByStreamToOpen);
            return true;
        }
    }
}
