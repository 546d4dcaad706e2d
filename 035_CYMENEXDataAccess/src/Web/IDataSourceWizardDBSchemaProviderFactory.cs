/*
 * Factory contract whose Create returns an IDBSchemaProvider instance.
 */
using CYMENEX.DataAccess.Sql;
using System.ComponentModel;

namespace CYMENEX.DataAccess.Web {
	/// <summary>
	/// EditorBrowsable Never hides this interface from editors.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
	public interface IDataSourceWizardDBSchemaProviderFactory {
		IDBSchemaProvider Create();
	}
}
