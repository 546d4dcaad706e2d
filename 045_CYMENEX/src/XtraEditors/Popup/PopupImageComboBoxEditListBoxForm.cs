/*
 * List-box popup form for an image combo box; it differs from its base only by creating a
 * PopupImageComboBoxEditListBox in CreateListBox.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Data.Filtering;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Popup {
	public class PopupImageComboBoxEditListBoxForm : PopupListBoxForm {
		public PopupImageComboBoxEditListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit) { }
		protected override PopupListBox CreateListBox() {
			return new PopupImageComboBoxEditListBox(this);
		}
	}
}
