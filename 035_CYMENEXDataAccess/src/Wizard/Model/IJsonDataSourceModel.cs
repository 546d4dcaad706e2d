/*
 * JSON model with a schema node, a source, a root element and an int SchemaDiscoveryMaxItemCount;
 * its DataConnection hides the base one with a separate member typed as JsonDataConnection.
 */
using CYMENEX.DataAccess.Json;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IJsonDataSourceModel : IDataComponentModelWithConnection
    {
        new JsonDataConnection DataConnection { get; set; }
        JsonSchemaNode JsonSchema { get; set; }
        JsonSourceBase JsonSource { get; set; }
        string RootElement { get; set; }
        int SchemaDiscoveryMaxItemCount { get; set; }
    }
}
