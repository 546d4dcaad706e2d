/*
 * Round-trips the active sheet's grid-line and heading print settings through a response
 * hashtable. SerializePrintOptions stores them as 0/1 integers in a nested table under the
 * print-options key. The getters read them back as booleans.
 */
using System.Collections;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class ResponseJSONPrintOptionsHelper {
        /// <summary>
        /// These byte values are the nested table's keys, so serialization and the getters both
        /// depend on them staying unchanged.
        /// </summary>
        internal enum ResponseStringPrintOptionsKeys : byte {
            PrintGridLinesKey = 0, PrintHeadingsKey = 1
        }
        public static bool GetPrintGridLines(Hashtable json) { return GetParam(json, (byte)ResponseStringPrintOptionsKeys.PrintGridLinesKey); }
        public static bool GetPrintHeadings(Hashtable json) { return GetParam(json, (byte)ResponseStringPrintOptionsKeys.PrintHeadingsKey); }
        public static bool HasData(Hashtable json) { return GetHashTable(json) != null; }
        static Hashtable GetHashTable(Hashtable json) { return (Hashtable)json[(byte)ResponseJSONKeys.PrintOptionsKey]; }
        /// <summary>
        /// A missing block or key throws on the cast, so HasData should be checked before the
        /// getters.
        /// </summary>
        static bool GetParam(Hashtable json, byte key) { return SpreadsheetCommandHelper.IntToBool((int)GetHashTable(json)[key]); }
        public static void SerializePrintOptions(Hashtable json, DocumentModel model) {
            json[(byte)ResponseJSONKeys.PrintOptionsKey] = SerializePrintOptions(model);
        }
        /// <summary>
        /// Reads the active sheet at call time, so the result reflects whichever sheet is active
        /// when serialization runs.
        /// </summary>
        static Hashtable SerializePrintOptions(DocumentModel model) {
            return new Hashtable(){
            { (byte)ResponseStringPrintOptionsKeys.PrintGridLinesKey, SpreadsheetCommandHelper.BoolToInt(model.ActiveSheet.PrintSetup.PrintGridLines) },
            { (byte)ResponseStringPrintOptionsKeys.PrintHeadingsKey, SpreadsheetCommandHelper.BoolToInt(model.ActiveSheet.PrintSetup.PrintHeadings) },
        };
        }
    }
}
