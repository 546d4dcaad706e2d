/*
 * Internal contract for a query that has a name which can be read and set.
 */
namespace CYMENEX.DataAccess.Native.QueryDataSource;

internal interface IQuery
{
    string Name { get; set; }
}
