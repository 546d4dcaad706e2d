/*
 * Lists the target data source kinds by default value from Sql at 0 to Unknown at 6.
 */
namespace CYMENEX.DataAccess.Native {
	public enum TargetDataSourceType {
		Sql,
		Json,
		MongoDB,
		Extract,
		Olap,
		Excel,
		Unknown
	}
}
