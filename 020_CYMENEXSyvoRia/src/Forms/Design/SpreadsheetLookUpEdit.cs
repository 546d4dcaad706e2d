/*
 * Lookup editor that overrides CreatePopupForm to use a SpreadsheetPopupLookUpEditForm, with this
 * editor as its owner.
 */
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Popup;

namespace CYMENEX.SyvoRia.Forms.Design {
	[System.ComponentModel.DXToolboxItem(false)]
	public class SpreadsheetLookUpEdit : LookUpEdit {
		protected override PopupBaseForm CreatePopupForm() {
			return new SpreadsheetPopupLookUpEditForm(this);
		}
		public SpreadsheetLookUpEdit() {
		}
	}
}
