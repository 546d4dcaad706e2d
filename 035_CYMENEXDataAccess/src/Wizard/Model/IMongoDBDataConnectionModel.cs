/*
 * Narrows the connection model for MongoDB by hiding DataConnection with a separate member typed
 * as MongoDBDataConnection.
 */
using CYMENEX.DataAccess.MongoDB;


namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IMongoDBDataConnectionModel : IDataComponentModelWithConnection
    {
        new MongoDBDataConnection DataConnection { get; set; }
    }
}
