/*
 * An in-place cell editor with no behaviour of its own beyond WinFormsCustomCellInplaceEditorBase.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.SyvoRia.Internal {
	public class WinFormsLookUpEditor : WinFormsCustomCellInplaceEditorBase {
		public WinFormsLookUpEditor(SpreadsheetControl control, RepositoryItem repository) : base(control, repository) { }
	}
}
