/*
 * Try-pattern lookup that maps a table id to a new id and returns a bool for success.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ICopiedTableIdProvider {
		bool TryGetNewTableId(int tableId, out int newTableId);
	}
}
