/*
 * Narrows the connection model to SQL by hiding DataConnection with a separate member typed as
 * SqlDataConnection.
 */
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface ISqlDataConnectionModel : IDataComponentModelWithConnection
    {
        new SqlDataConnection DataConnection { get; set; }
    }
}
