/*
 * MongoDB query editor initialized with a connection, a query list and a server schema that maps
 * string keys to string arrays; Queries reads back and QueriesUpdated signals changes.
 */
using CYMENEX.DataAccess.MongoDB;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
	public interface IConfigureMongoDBQueriesPageView
	{
		IEnumerable<MongoDBQuery> Queries { get; }
		event EventHandler QueriesUpdated;
		void Initialize(MongoDBDataConnection connection, IList<MongoDBQuery> queries, Dictionary<string, string[]> serverSchema);
	}
}
