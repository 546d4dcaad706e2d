using System;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms
    // for setting proper paste source for paste commands.
    // </summary>

    public static class PasteClipboardCommandHelper {
        static bool NativeBehaviour { get { return ClipboardSettings.Mode == ClipboardMode.Native; } }
        /// <summary>
        /// In Native mode the command keeps its own paste source. Only PasteSelectionCommand gets a
        /// source bound to the given buffer, so other commands pass through unchanged.
        /// </summary>
        public static void InjectPasteSourceIntoCommand(SpreadsheetCommand spreadsheetCommand, Guid bufferId) {
            if (NativeBehaviour)
                return;
            if(!(spreadsheetCommand is PasteSelectionCommand))
                return;
            WebSpreadsheetPasteSource pasteSource = new WebSpreadsheetPasteSource(bufferId);
            (spreadsheetCommand as PasteSelectionCommand).PasteSource = pasteSource;
        }
    }
}
