/*
 * A service customizes the SQL data source wizard, keyed by editor.
 */
using CYMENEX.DataAccess.UI.Wizard;
using CYMENEX.DataAccess.Wizard.Model;

namespace CYMENEX.DataAccess.UI.Sql {
	public enum SqlEditorId {
		/// <summary>
		/// Query gets the next value after Connection, which is 2.
		/// </summary>
		Connection = 1, Query
	}
	public interface ISqlEditorsCustomizationService {
		void CustomizeEditor(SqlEditorId editor, IWizardCustomization<SqlDataSourceModel> tool);
	}
}
