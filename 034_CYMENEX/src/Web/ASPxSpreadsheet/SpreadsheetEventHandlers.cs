/*
 * Handler delegates for document initialization and view mode changes, plus the two view modes:
 * Editing is 0 and Reading is 1.
 */
namespace CYMENEX.Web.ASPxSpreadsheet {
    public delegate void InitializeDocumentEventHandler(object sender, SpreadsheetInitializeDocumentEventArgs e);

    public enum SpreadsheetViewMode {
        Editing = 0,
        Reading = 1,
    }

    public delegate void ViewModeChangingEventHandler(object sender, ViewModeChangingEventArgs e);
}
