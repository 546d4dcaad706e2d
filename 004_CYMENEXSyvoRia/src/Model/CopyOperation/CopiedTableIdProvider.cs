/*
 * Records pairs of source and target table ids during a copy, and answers lookups for formulas
 * that point to copied tables.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region CopiedTableIdProvider
	public class CopiedTableIdProvider : ICopiedTableIdProvider, IRegisterNewTable {
		readonly Dictionary<int, int> tableIdTranslation = new Dictionary<int, int>();
		#region ICopiedTableIdProvider Members
		public bool TryGetNewTableId(int tableId, out int newTableId) {
			return tableIdTranslation.TryGetValue(tableId, out newTableId);
		}
		#endregion
		#region IRegisterNewTable Members
		public void Register(int sourceint, int targetint) {
			// Dictionary.Add throws on a duplicate key, so each source id can be registered only
			// once.
			tableIdTranslation.Add(sourceint, targetint);
		}
		#endregion
	}
	#endregion
}
