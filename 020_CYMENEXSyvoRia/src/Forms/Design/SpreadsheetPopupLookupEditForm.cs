/*
 * Lookup popup whose minimum width equals the owner editor's width and whose minimum height comes
 * from PopupFormMinSize.
 */
using System.Windows.Forms;
using System.Drawing;

using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.SyvoRia.Forms.Design {
	public class SpreadsheetPopupLookUpEditForm : PopupLookUpEditForm {
		public SpreadsheetPopupLookUpEditForm(LookUpEdit ownerEdit) : base(ownerEdit) {
		}
		protected override Size MinFormSize { get { return new Size(OwnerEdit.Width, PopupFormMinSize.Height); } }
	}
}
