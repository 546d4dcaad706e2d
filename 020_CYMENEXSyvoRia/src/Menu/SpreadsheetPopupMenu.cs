/*
 * Popup menu typed on spreadsheet command ids; both constructors set its own Id to None.
 */
using System;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils.Menu;

namespace CYMENEX.SyvoRia.Menu {
    public class SpreadsheetPopupMenu : CommandPopupMenu<SpreadsheetCommandId> {
        /// <summary>
        /// Hands the caller's handler to the base menu unchanged.
        /// </summary>
        public SpreadsheetPopupMenu(EventHandler beforePopup)
            : base(beforePopup) {
            Id = SpreadsheetCommandId.None;
        }
        public SpreadsheetPopupMenu()
            : base() {
            Id = SpreadsheetCommandId.None;
        }
    }
}
