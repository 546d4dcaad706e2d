/*
 * Error categories for data loading: connection, custom and query, plus two preview kinds.
 */
namespace CYMENEX.DataAccess.Native {
	public enum DataLoaderErrorType {
		Connection,
		Custom,
		Query,
		PreviewCustom,
		PreviewQuery
	}
}
