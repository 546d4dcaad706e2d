/*
 * A contract that combines master and detail columnar data using a JoinType and a CriteriaOperator
 * condition, and that accepts a CancellationToken.
 */
using CYMENEX.DataAccess.DataFederation;
using CYMENEX.Data.Filtering;
using System.Threading;
namespace CYMENEX.DataAccess.Native.DataFederation.Joiners {
	public interface IJoiner {
		ITypedColumnarData Join(ITypedColumnarData master, ITypedColumnarData detail, JoinType joinType, CriteriaOperator condition, CancellationToken token);
	}
}
