/*
 * Emits the script that creates the client spreadsheet object. The collected properties become a
 * JSON literal passed to the client constructor, and the result is assigned to a window property
 * named after settings.Name.
 */
using System.Collections;
using System.Collections.Generic;
using CYMENEX.AspNetCore.Spreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public static class SpreadsheetScriptRenderer {

        public static string Render(SpreadsheetSettings settings, IDictionary clientObjectProperties) {
            string jsObject = CreateJsObject(settings, clientObjectProperties);
            return "<script type=\"text/javascript\">" + jsObject + "</script>";

        }

        private static string CreateJsObject(SpreadsheetSettings settings, IDictionary clientObjectProperties)
        {
            string javaScriptProperties = GetClientSpreasheetProperties(settings, clientObjectProperties);
            // For example, Name "sheet1" gives window.sheet1 = new
            // CYMENEX.AspNetCore.Spreadsheet.Spreadsheet({...});, so the name must be a valid
            // JavaScript identifier.
            return $"window.{settings.Name} = new CYMENEX.AspNetCore.Spreadsheet.Spreadsheet({javaScriptProperties});";
        }

        private static string GetClientSpreasheetProperties(SpreadsheetSettings settings, IDictionary clientObjectProperties)
        {
            return HtmlConvertor.ToJSON(clientObjectProperties, true, true, true);
        }
    }
}
