/*
 * Hook that receives a newly created database command together with the name of its query.
 */
using System.Data;
namespace CYMENEX.DataAccess.Sql {
	public interface IDBCommandInterceptor {
		void CommandCreated(string queryName, IDbCommand command);
	}
}
