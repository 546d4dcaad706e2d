/*
 * Parameterless callback raised when the designer control is modified.
 */
namespace CYMENEX.XtraGrid.Views.Layout.Designer {
	public delegate void DesignerControlModifiedHandler();
}
