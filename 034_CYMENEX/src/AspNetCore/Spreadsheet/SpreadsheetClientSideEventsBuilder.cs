using CYMENEX.AspNetCore.Office;
using CYMENEX.Web.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.AspNetCore.Spreadsheet {
    /// <summary>
    /// A fluent builder for client event handlers. It writes into a dictionary owned by the caller.
    /// </summary>
    public class SpreadsheetClientSideEventsBuilder {
        protected Dictionary<string, JSONScriptValue> Settings { get; }

        /// <summary>
        /// The dictionary is stored by reference, so each setting lands directly in the caller's
        /// settings.
        /// </summary>
        public SpreadsheetClientSideEventsBuilder(Dictionary<string, JSONScriptValue> settings) {
            Settings = settings;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.Init">Init</see> event
        /// that occurs after the client object model has been initialized.
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnInit(string callback) {
            addSetting("Init", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.CellBeginEdit">CellBeginEdit</see> event
        /// that occurs when cell editing is started.
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnCellBeginEdit(string callback) {
            addSetting("CellBeginEdit", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.CellEndEdit">CellEndEdit</see> event
        /// that occurs when cell editing is ended.
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnCellEndEdit(string callback) {
            addSetting("CellEndEdit", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.CellCancelEdit">CellCancelEdit</see> event,
        /// that occurs when cell editing is cancelled.
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnCellCancelEdit(string callback) {
            addSetting("CellCancelEdit", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.DocumentChanged">DocumentChanged</see> event,
        /// that occurs when a cell's value is changed on client side.
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnDocumentChanged(string callback) {
            addSetting("DocumentChanged", callback);
            return this;
        }


        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.BeginSynchronization">BeginSynchronization</see> event,
        /// that occurs before posting data to server
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnBeginSynchronization(string callback) {
            addSetting("BeginSynchronization", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.EndSynchronization">EndSynchronization</see> event,
        /// that occurs when the posted data is processed on server and the client side is finished updating its state
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnEndSynchronization(string callback) {
            addSetting("EndSynchronization", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.HyperlinkClick">HyperlinkClick</see> event,
        /// that occurs when a user clicks a hyperlink or presses Enter while a hyperlink is selected
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnHyperlinkClick(string callback) {
            addSetting("HyperlinkClick", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.SelectionChanged">SelectionChanged</see> event,
        /// that occurs when the cell selection range or the active cell is changed
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnSelectionChanged(string callback) {
            addSetting("SelectionChanged", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.ProtectionWarning">ProtectionWarning</see> event,
        /// that occurs when a user attempts to modify the content of a locked cell, or modify the content of a protected cell range with a wrong password
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnProtectionWarning(string callback) {
            addSetting("ProtectionWarning", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.PopupMenuShowing">PopupMenuShowing</see> event,
        /// that occurs when the popup menu is about to appear
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnPopupMenuShowing(string callback) {
            addSetting("PopupMenuShowing", callback);
            return this;
        }

        /// <summary>
        /// Specifies a client function to handle the <see cref="ASPxClientSpreadsheet.CustomCommandExecuted">CustomCommandExecuted</see> event,
        /// that occurs when a custom command received from server has been already executed
        /// </summary>
        /// <param name="callback">A <see cref="String"/>, specifying the name of the handler function or the function body
        ///  (starting with the '<c>function</c>' keyword and depicting the parameter list).
        /// </param>
        public SpreadsheetClientSideEventsBuilder OnCustomCommandExecuted(string callback) {
            addSetting("CustomCommandExecuted", callback);
            return this;
        }

        /// <summary>
        /// A null or empty callback is ignored and leaves any earlier handler in place. A repeated
        /// event name overwrites the earlier handler.
        /// </summary>
        protected void addSetting(string settgingName, string callback) {
            if(!string.IsNullOrEmpty(callback))
                Settings[settgingName] = new JSONScriptValue(callback);
        }

    }
}
