/*
 * Carries the active sheet's grid-line and header visibility through a hashtable using string
 * keys, which are written only when a setting is hidden.
 */
using System.Collections;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class ResponseJSONViewOptionsHelper {
        public static bool GetViewGridLines(Hashtable json) {
            object value = json["gridLinesHidden"];
            // A missing key means shown: no gridLinesHidden entry gives true, and a stored true
            // gives false.
            return !(value != null ? (bool)value : false);
        }
        public static bool GetViewHeadings(Hashtable json) {
            object value = json["hideHeaders"];
            return !(value != null ? (int)value == 1 : false);
        }
        public static void SerializeViewOptions(Hashtable json, DocumentModel model) {
            if (!model.ActiveSheet.ActiveView.ShowGridlines) {
                json["gridLinesHidden"] = true;
            }
            if (!model.ActiveSheet.ActiveView.ShowRowColumnHeaders) {
                json["hideHeaders"] = 1;
            }
        }
    }
}
