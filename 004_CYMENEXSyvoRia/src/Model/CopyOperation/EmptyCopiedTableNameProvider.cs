/*
 * Provider that never maps any table id and ignores every registration, for copies that create no
 * tables.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region EmptyCopiedTableNameProvider
	public class EmptyCopiedTableNameProvider : ICopiedTableIdProvider, IRegisterNewTable {
		public bool TryGetNewTableId(int tableId, out int newTableId) {
			newTableId = -1;
			return false;
		}
		public void Register(int sourceTableId, int targetTableId) {}
	}
	#endregion
}
