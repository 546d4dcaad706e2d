/*
 * Two builders that add nothing of their own: each passes the spreadsheet control and UI factory
 * straight to its base, one deriving from the content menu builder, the other from the pivot table
 * menu builder.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Drawing;

namespace CYMENEX.SyvoRia.Menu {
    #region WinFormsSpreadsheetContentMenuBuilder
    public class WinFormsSpreadsheetContentMenuBuilder : SpreadsheetContentMenuBuilder {
        /// <summary>
        /// Arguments are not checked here and reach the base constructor as given.
        /// </summary>
        public WinFormsSpreadsheetContentMenuBuilder(ISpreadsheetControl control, Utils.Menu.IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
            : base(control, uiFactory) {
        }
    }
    #endregion

    #region WinFormsSpreadsheetPivotTableMenuBuilder
    public class WinFormsSpreadsheetPivotTableMenuBuilder : SpreadsheetPivotTableMenuBuilder {
        /// <summary>
        /// Takes the same factory type as the content builder.
        /// </summary>
        public WinFormsSpreadsheetPivotTableMenuBuilder(ISpreadsheetControl control, Utils.Menu.IMenuBuilderUIFactory<SpreadsheetCommand, SpreadsheetCommandId> uiFactory)
            : base(control, uiFactory) {
        }
    }
    #endregion
}
