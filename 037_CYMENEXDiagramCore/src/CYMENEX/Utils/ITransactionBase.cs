/*
 * Commits a Transaction, optionally allowing a merge, and reports the result as a bool.
 */
namespace CYMENEX.Utils {
	public interface ITransactionBase {
		bool Commit(Transaction transaction, bool allowMerge = true);
	}
}
