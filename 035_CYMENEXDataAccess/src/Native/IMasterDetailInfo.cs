/*
 * Describes a named link between a master query name and a detail query name. It carries its key
 * columns and a HasCustomName flag.
 */
using System.Collections.Generic;
namespace CYMENEX.DataAccess.Native {
	public interface IMasterDetailInfo {
		string MasterQueryName { get; set; }
		string DetailQueryName { get; set; }
		IEnumerable<CYMENEX.DataAccess.RelationColumnInfoBase> KeyColumns { get; }
		string Name { get; set; }
		bool HasCustomName { get; }
	}
}
