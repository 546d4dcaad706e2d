/*
 * Calendar used inside a date editor's popup. It reports itself as a popup calendar and keeps its
 * own OK and Cancel button settings, calling OnPropertiesChanged only when a value actually
 * changes. Its time editor suppresses form deactivation. When multiselect is on, each selection
 * change is pushed to a parent PopupDateEditForm.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Popup {
    [ToolboxItem(false)]
	public class PopupCalendarControl : CalendarControl {
       DefaultBoolean showOkButton = DefaultBoolean.Default;
	    DefaultBoolean showCancelButton = DefaultBoolean.Default;
	    public PopupCalendarControl()  {
			SetStyle(ControlStyles.UserMouse, false);
		}
		protected internal override bool IsPopupCalendar { get { return true; } }
        [DefaultValue(DefaultBoolean.Default)]
		public override DefaultBoolean ShowOkButton {
			get { return showOkButton; }
			set {
				// Comparing through the getter returns early on an unchanged value, so no
				// property-change notification is raised for it.
				if(ShowOkButton == value) return;
				showOkButton = value;
				OnPropertiesChanged();
			}
		}
        [DefaultValue(DefaultBoolean.Default)]
		public override DefaultBoolean ShowCancelButton {
			get { return showCancelButton; }
			set {
				if(ShowCancelButton == value) return;
				showCancelButton = value;
				OnPropertiesChanged();
			}
		}
		protected override TimeEdit CreateTimeEditor() {
			TimeEdit res = base.CreateTimeEditor();
			res.SuppressFormDeactivation();
			return res;
		}
		protected internal override void OnSelectionChanged() {
			base.OnSelectionChanged();
			if(IsMultiselectEnabled()) {
        // The sync only happens when the parent is a PopupDateEditForm; any other parent leaves
        // the owner's ranges untouched.
        PopupDateEditForm form = Parent as PopupDateEditForm;
				if(form != null) form.SyncSelectionWithCalendar();
			}
		}
	}
}
