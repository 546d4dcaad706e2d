/*
 * Bit flags for anchor edges; Columns is 0x01 plus 0x04, that is 0x05, and Rows is 0x02 plus 0x08,
 * that is 0x0A.
 */
using System;
namespace CYMENEX.SyvoRia.Model.History {
	[Flags]
	public enum AnchorInvalidateType {
		FromColumn = 0x01,
		FromRow = 0x02,
		ToColumn = 0x04,
		ToRow = 0x08,
		Columns = FromColumn | ToColumn,
		Rows = FromRow | ToRow,
	}
}
