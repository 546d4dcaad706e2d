/*
 * In-place cell editor that skips the base key handling while its popup editor is open.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.SyvoRia.Internal {
	public class WinFormsCustomEditor : WinFormsCustomCellInplaceEditorBase {
		public WinFormsCustomEditor(SpreadsheetControl control, RepositoryItem repository) : base(control, repository) { }
		protected override void OnKeyDown(object sender, KeyEventArgs e) {
			PopupBaseEdit edit = Edit as PopupBaseEdit;
			// Editors that are not a PopupBaseEdit make the cast give null, so they always fall
			// through to the base handler.
			if(edit != null && edit.IsPopupOpen)
				return;
			base.OnKeyDown(sender, e);
		}
	}
}
