/*
 * Presents a date editor as a combo box whose value is a long date string, plus a text-part object
 * that reports the same value. The Value getter takes the first source available: the attached
 * calendar, an open touch popup, the editor's own text, then the base value. Setting Value parses
 * the text and writes the date both to the editor and to its calendar.
 */
namespace CYMENEX.Accessibility {
	using System;
	using System.Windows.Forms;
	using CYMENEX.Utils;
	using CYMENEX.UIAutomation;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors.Calendar;

	public class DateEditAccessible : PopupEditAccessible {
		public DateEditAccessible(RepositoryItemDateEdit dateEdit)
			: base(dateEdit) {
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.ComboBox;
		}
		public DateEdit DateEdit { get { return Edit as DateEdit; } }
		public override string Value {
			get {
				// An attached calendar takes priority, even when the editor text differs.
				if(DateEdit?.Calendar != null)
					return DateEdit.Calendar.DateTime.ToLongDateString();
				// The touch popup is used only while it is open.
				if(DateEdit != null && DateEdit.IsPopupOpen && DateEdit.PopupForm is TouchPopupDateEditForm popup) {
					return popup.TouchCalendar?.GetDateTimeFromContainer().ToLongDateString();
				}
				if(!string.IsNullOrEmpty(DateEdit?.Text)) {
					IChildAccessibleInfoProvider parentAcc = DateEdit.Parent as IChildAccessibleInfoProvider;
					string value = string.Empty;
					// IsDateOnly chooses which accessor reads the date before formatting.
					if(DateEdit.Properties.IsDateOnly)
						value = DateEdit.GetDateOnly().ToLongDateString();
					else
						value = DateEdit.GetDateTime().ToLongDateString();
					// A parent that implements the provider interface gets the final say on the
					// reported value.
					if(parentAcc != null)
						return parentAcc.GetAccessibleValue(DateEdit, value);
					return value;
				}
				return base.Value;
			}
			// Text that does not parse is ignored. Otherwise the editor is set first, and the
			// calendar is then set too so that both show the same date.
			set {
				if(DateEdit == null) return;
				DateTime dateTime; 
				if (DateTime.TryParse(value, out dateTime)) {
					DateEdit.DateTime = dateTime;

						if (DateEdit.Calendar != null) {
							DateEdit.Calendar.DateTime = dateTime;
						}
					
				}
			}
		}
		protected override TextAccessible CreateTextAccessible() {
			return new DateEditTextAccessible(this, Item);
		}
	}
	public class DateEditTextAccessible : TextAccessible {
		DateEditAccessible dateEdit;
		public DateEditTextAccessible(DateEditAccessible dateEdit, RepositoryItemTextEdit textEdit) : base(textEdit) { 
			this.dateEdit = dateEdit;
		}
		public DateEdit DateEdit { get { return Edit as DateEdit; } }
		public DateEditAccessible AccessibleDateEdit { get { return dateEdit; } }
		/// <summary>
		/// Delegates to the owning editor's accessible object, so both report the same string.
		/// </summary>
		public override string Value => AccessibleDateEdit?.Value;
		protected override AccessibleStates GetState() {
			if(dateEdit == null)
				return AccessibleStates.Unavailable;
			AccessibleStates states = AccessibleStates.Focusable;
			// Focused only while the inner mask box holds focus.
			if(DateEdit != null && DateEdit.MaskBoxInternal != null && DateEdit.MaskBoxInternal.Focused)
				states |= AccessibleStates.Focused;
			return states;
		}
	}
}
