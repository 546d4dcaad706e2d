/*
 * Reads and writes the undo/redo availability block of a response hashtable. The block is stored
 * under the history key as two byte-keyed integer flags. SerializeHistory builds the block, and
 * the getters turn it back into booleans.
 */
using CYMENEX.Spreadsheet;
using System.Collections;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class ResponseJSONHistoryHelper {
        public static bool GetCanRedo(Hashtable json) { return GetParam(json, (byte)ResponseStringHistoryKeys.CanRedoKey); }
        public static bool GetCanUndo(Hashtable json) { return GetParam(json, (byte)ResponseStringHistoryKeys.CanUndoKey); }
        public static bool HasHistoryData(Hashtable json) { return GetHistoryHashTable(json) != null; }
        static Hashtable GetHistoryHashTable(Hashtable json) { return (Hashtable)json[(byte)ResponseJSONKeys.HistoryDataKey]; }
        /// <summary>
        /// Casts straight to int, so a missing history block or key throws; HasHistoryData is the
        /// guard to call first.
        /// </summary>
        static bool GetParam(Hashtable json, byte key) { return SpreadsheetCommandHelper.IntToBool((int)GetHistoryHashTable(json)[key]); }
        public static Hashtable SerializeHistory(CYMENEX.SyvoRia.Model.DocumentModel model) {
            return new Hashtable(){
            { (byte)ResponseStringHistoryKeys.CanUndoKey, SpreadsheetCommandHelper.BoolToInt(model.History.CanUndo) },
            { (byte)ResponseStringHistoryKeys.CanRedoKey, SpreadsheetCommandHelper.BoolToInt(model.History.CanRedo) }
        };
        }
    }
}
