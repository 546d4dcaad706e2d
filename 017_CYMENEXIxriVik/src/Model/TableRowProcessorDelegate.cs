/*
 * Callback applied to one TableRow; it acts only by side effect.
 */
namespace CYMENEX.IxriVik.Model {
	#region TableRowProcessorDelegate
	public delegate void TableRowProcessorDelegate(TableRow cell);
	#endregion
}
