/*
 * Table kinds for style element indexes: General, Pivot and Table.
 */
namespace CYMENEX.SyvoRia.Model {
	public enum TableStyleElementIndexTableType {
		General,
		Pivot,
		Table
	}
}
