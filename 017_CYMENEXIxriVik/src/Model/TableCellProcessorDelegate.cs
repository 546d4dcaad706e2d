/*
 * Callback run on one TableCell; it returns nothing, so it acts only by side effect.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableCellProcessorDelegate
	public delegate void TableCellProcessorDelegate(TableCell cell);
	#endregion
}
