/*
 * Lists the repeated area kinds: none, columns, rows, or both columns and rows; None comes first
 * and is the default value.
 */
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public enum RepeatedAreaType {
		None,
		Column,
		Row,
		ColumnAndRow
	}
}
