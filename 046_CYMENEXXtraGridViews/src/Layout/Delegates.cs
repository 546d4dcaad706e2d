/*
 * Parameterless delegate for an operation that is run later.
 */
namespace CYMENEX.XtraGrid.Views.Layout {
	using System.Windows.Forms;

	public delegate void DelayedOperation();
}
