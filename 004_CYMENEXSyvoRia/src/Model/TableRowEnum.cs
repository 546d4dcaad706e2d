/*
 * Table row parts as bits; All is 0x07, so ThisRow 0x08 falls outside it.
 */
namespace CYMENEX.SyvoRia.Model {
	#region TableRowEnum
	public enum TableRowEnum {
		NotDefined = 0x00,
		Headers = 0x01,
		Totals = 0x02,
		Data = 0x04,
		All = Headers | Totals | Data,
		ThisRow = 0x08,
	}
	#endregion
}
