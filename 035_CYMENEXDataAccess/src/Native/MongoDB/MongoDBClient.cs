/*
 * Declares internal abstractions over a MongoDB driver. A factory builds connection strings from
 * connection parameters and returns a client for a connection string. The client checks the
 * connection, lists database names either synchronously or asynchronously, and returns databases.
 * A database lists collection names, infers a schema node for a collection's elements, and returns
 * collections as IQueryable, optionally with a typed element and a criteria filter.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using CYMENEX.Data.Filtering;
using CYMENEX.DataAccess.MongoDB;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.Native.MongoDB {
    using DataAccessExceptions;
    using ConnectionParameters;
    interface IMongoDBClient {
        void CheckConnection(CancellationToken token);

        List<String> ListDatabaseNames(CancellationToken token);
        Task<List<String>> ListDatabaseNamesAsync(CancellationToken cancellationToken);
        IMongoDBDatabase GetDatabase(String databaseName);
    }

    interface IMongoDBClientFactory {
        IMongoDBClient GetClient(String connectionString);
        String GetConnectionString(MongoDBConnectionParametersBase parameters);
        string CreateConnectionStringWithBlackoutCredentials(MongoDBConnectionParametersBase parameters);
    }

    interface IMongoDBDatabase {
        List<string> ListCollectionNames();
        Task<List<string>> ListCollectionNamesAsync(CancellationToken cancellationToken);
        MongoDBSchemaNode GetCollectionElementType(String name, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the overload above, this one can return null, so callers must check the result
        /// before using it.
        /// </summary>
        MongoDBSchemaNode? GetCollectionElementType(String name, int schemaDiscoveryMaxItemCount, CancellationToken cancellationToken);
        IQueryable GetCollection(String name);
        IQueryable GetCollection(String name, Type elementType, CriteriaOperator? filter);
    }
}
