/*
 * Clipboard paste source that is also typed as a spreadsheet paste source, with no members of its
 * own.
 */
using CYMENEX.Office.Commands.Internal;

namespace CYMENEX.SyvoRia.Forms {
    public class SpreadsheetClipboardPasteSource : ClipboardPasteSource, ISpreadsheetPasteSource {
        public SpreadsheetClipboardPasteSource() {
        }
    }
}
