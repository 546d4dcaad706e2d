/*
 * Makes a color pick edit's dialog match its editor form's TopMost setting and raises the item's
 * dialog-showing event before the dialog opens.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Popup {
    public abstract class XtraColorPickDialogStrategyBase<TDialog> : XtraColorDialogStrategyBase<TDialog, RepositoryItemColorPickEdit> where TDialog : XtraForm {
        public XtraColorPickDialogStrategyBase(RepositoryItemColorPickEdit item, TDialog dialog, System.Drawing.Color color) : base(item, dialog, color) {}
		protected internal override void Initialize(System.Drawing.Color color) {
			base.Initialize(color);
			// IsTopMost dereferences OwnerEdit, so it runs only when an owner editor exists.
			if(Item.OwnerEdit != null)
				Dialog.TopMost = this.IsTopMost();
		}
		protected internal override DialogResult ShowDialogCore(IWin32Window owner) {
			// Raised before the base show so that handlers can adjust the dialog first.
			Item.RaiseColorPickDialogShowing(new ColorPickDialogShowingEventArgs(Dialog));
			return base.ShowDialogCore(owner);
		}
        private bool IsTopMost() {
            Form parentForm = Item.OwnerEdit.FindForm();
            // An editor that is not placed on any form yields false.
            return parentForm != null && parentForm.TopMost ? true : false;
	    }
    }
}
