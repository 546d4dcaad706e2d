/*
 * Marks the scheduler as having a modal form open for as long as this object lives: the
 * constructor sets IsModalFormOpened on the scheduler's state service and Dispose clears it.
 * ShowForm copies look-and-feel and right-to-left settings from the control onto the form and
 * shows it modally. It can also record the edited object in the control's OpenedForms map, which
 * lets TryActivateForm bring an existing editor to the front. Dispose removes only the entries
 * this instance added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Services.Internal;

namespace CYMENEX.XtraScheduler.Native {
	public class ModalFormShowingRegistrator : IDisposable {
		readonly SchedulerControl control;
		/// <summary>
		/// Edited objects that this instance itself put into OpenedForms; Dispose removes exactly
		/// these and no others.
		/// </summary>
		readonly List<object> editedFormObjects;

		public ModalFormShowingRegistrator(SchedulerControl control) {
			if (control == null)
				Exceptions.ThrowArgumentNullException("control");
			this.control = control;
			this.editedFormObjects = new List<object>();
			ISetSchedulerStateService service = (ISetSchedulerStateService)control.GetService(typeof(ISetSchedulerStateService));
			if (service != null)
				service.IsModalFormOpened = true;
		}
		public SchedulerControl Control { get { return control; } }
		public DialogResult ShowForm(XtraForm form, IWin32Window parent, object editedObject = null) {
			// The control's cursor is restored in the finally block, so an exception from the form
			// setup or from ShowDialog still leaves the original cursor in place.
			Cursor oldCursor = control.Cursor;
			try {
				if (editedObject != null)
					RegisterEditedObject(editedObject, form);
				control.Cursor = Cursors.WaitCursor;
				form.LookAndFeel.ParentLookAndFeel = Control.LookAndFeel;
				form.RightToLeftLayout = Control.IsRightToLeft;
				form.RightToLeft = WindowsFormsSettings.GetRightToLeft(Control);
				DialogResult dialogResult = form.ShowDialog(parent);

				return dialogResult;
			}
			finally {
				control.Cursor = oldCursor;
			}
		}
		public bool TryActivateForm(object editedObject) {
			Form form = this.Control.OpenedForms.Get(editedObject);
			if (form == null)
				return false;
			form.Activate();
			return true;
		}
		public void Dispose() {
			Dispose(true);
		}
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				ISetSchedulerStateService service = (ISetSchedulerStateService)control.GetService(typeof(ISetSchedulerStateService));
				if (service != null)
					service.IsModalFormOpened = false;
				foreach (object editedObject in editedFormObjects)
					this.Control.OpenedForms.Remove(editedObject);
			}
		}
		void RegisterEditedObject(object editedObject, Form form) {
			// If another form already holds this object, it is not recorded here, so this
			// instance's Dispose will not remove the other form's entry.
			if (Control.OpenedForms.ContainsKey(editedObject))
				return;
			this.editedFormObjects.Add(editedObject);
			Control.OpenedForms.Add(editedObject, form);
		}
	}
}
