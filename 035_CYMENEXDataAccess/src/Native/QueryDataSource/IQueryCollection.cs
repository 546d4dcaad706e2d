/*
 * Internal list of queries that can also be looked up by name.
 */
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Native.QueryDataSource;

internal interface IQueryCollection<TQuery> : IList<TQuery> where TQuery : IQuery
{
    TQuery this[string name] { get; }
}
