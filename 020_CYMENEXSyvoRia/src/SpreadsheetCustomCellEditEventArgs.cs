/*
 * Declares the sender-and-args handler delegate for custom cell-edit events.
 */
namespace CYMENEX.SyvoRia {
    public delegate void SpreadsheetCustomCellEditEventHandler(object sender, SpreadsheetCustomCellEditEventArgs e);
}
