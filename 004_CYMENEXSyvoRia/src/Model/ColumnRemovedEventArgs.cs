/*
 * Reports a removed column by its worksheet and non-negative index, both checked by the base.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Office;

	public class ColumnRemovedEventArgs : WorksheetsObjectChangedEventArgs {
		public ColumnRemovedEventArgs(Worksheet worksheet, int index) : base(worksheet, index) {
		}
	}
}
