/*
 * Preview rich edit control with a settable table-style controller and read-only current table
 * borders.
 */
namespace CYMENEX.IxriVik {
	#region IPreviewRichEditControl
	public interface IPreviewRichEditControl : IRichEditControl {
		CYMENEX.IxriVik.Forms.TableStyleFormControllerBase Controller { get; set; }
		CYMENEX.IxriVik.Model.ITableBorders CurrentBorders { get; }
	}
	#endregion
}
