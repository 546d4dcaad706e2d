/*
 * Declares an in-place cell editor that takes all its behaviour from
 * WinFormsCustomCellInplaceEditorBase, passing the control and repository item straight to it.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.SyvoRia.Internal {
	public class WinFormsCheckEditEditor : WinFormsCustomCellInplaceEditorBase {
		public WinFormsCheckEditEditor(SpreadsheetControl control, RepositoryItem repository) : base(control, repository) { }
	}
}
