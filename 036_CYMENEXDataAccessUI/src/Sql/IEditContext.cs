/*
 * A delegate that builds a query builder runner from a schema, connection and context, plus an
 * edit context that supplies the owner window and look-and-feel.
 */
using System.Windows.Forms;
using CYMENEX.DataAccess.Sql;
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.LookAndFeel;

namespace CYMENEX.DataAccess.UI.Sql {
	public delegate QueryBuilderRunnerBase QueryBuilderRunnerDelegate(DBSchema dbSchema, SqlDataConnection connection, QueryBuilderEditQueryContext context);
	public interface IEditContext {
		IWin32Window Owner { get; }
		UserLookAndFeel LookAndFeel { get; }
	}
}
