/*
 * A table collection that holds nothing: lookups return null or false, and Add returns -1 without
 * storing the table.
 */
namespace CYMENEX.SyvoRia.Model.External {

	public class ExternalTablesCollection : ITableCollection {
		public Table this[string name] { get { return null; } }
		#region ITableCollection Members
		public int Add(Table table) {
			return -1;
		}
		public bool TryGetById(int id, out Table table) {
			table = null;
			return false;
		}
		#endregion
	}
}
