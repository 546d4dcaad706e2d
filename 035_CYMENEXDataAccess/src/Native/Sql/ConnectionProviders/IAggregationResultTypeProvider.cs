/*
 * Maps an aggregation type and a database column type to the .NET type of the aggregate's result.
 */
using System;
using CYMENEX.DataAccess.Sql;
using CYMENEX.Xpo.DB;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders;

public interface IAggregationResultTypeProvider {
    Type GetAggregateFunctionResultType(AggregationType aggregationType, DBColumnType columnType);
}
