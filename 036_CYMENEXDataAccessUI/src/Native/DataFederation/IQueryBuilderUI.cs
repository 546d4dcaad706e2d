/*
 * Services the federated query builder UI depends on: a display-name provider, a style controller,
 * table and column display-name lookups, expression editing, yes/no questions answered as bool,
 * and error display.
 */
using CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder;
using CYMENEX.Data;
using CYMENEX.XtraEditors;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native.DataFederation {
    public interface IQueryBuilderUI {
        IDisplayNameProvider DisplayNameProvider { get; }
        IStyleController StyleController { get; }
        string GetTableDisplayName(string tableName);
        string GetColumnDisplayName(string tableName, string columnName);
        void EditExpression(ExpressionEditorEventArgs args);
        bool Ask(string question, string caption, MessageBoxIcon icon);
        void ShowError(string message);
    }
}
