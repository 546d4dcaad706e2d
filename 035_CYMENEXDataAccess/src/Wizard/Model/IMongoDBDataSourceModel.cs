/*
 * MongoDB source model that adds a settable query list, an int item count for schema discovery and
 * a ResultCollection sequence as its result schema.
 */
using CYMENEX.DataAccess.MongoDB;
using CYMENEX.DataAccess.Native.MongoDB;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Model
{
    public interface IMongoDBDataSourceModel : IMongoDBDataConnectionModel
    {
        /// <summary>
        /// Hides the parent's DataConnection of the same type again, which makes a third distinct
        /// member that implementers must also provide.
        /// </summary>
        new MongoDBDataConnection DataConnection { get; set; }
        List<MongoDBQuery> Queries { get; set; }
        int SchemaDiscoveryMaxItemCount { get; set; }
        IEnumerable<ResultCollection> ResultSchema { get; set; }
    }
}
