/*
 * Accessibility objects for an appointment resources popup editor: each reports a fixed name, and
 * the popup object supplies the text-part object.
 */
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Accessibility;

namespace CYMENEX.XtraScheduler.UI.Accessibility {
	public class AppointmentResourcesEditAccessible : PopupEditAccessible {
		public AppointmentResourcesEditAccessible(RepositoryItem item) : base(item) {}
		protected override string GetName() {
			return "AppointmentResourcesEdit";
		}
		/// <summary>
		/// The text part is built from the same repository item as the popup, so both objects
		/// describe one editor.
		/// </summary>
		protected override TextAccessible CreateTextAccessible() {
			return new AppointmentResourcesEditTextAccessible(Item);
		}
	}
	public class AppointmentResourcesEditTextAccessible : TextAccessible {
		public AppointmentResourcesEditTextAccessible(RepositoryItemTextEdit item) : base(item) {}
		protected override string GetName() {
			return "AppointmentResourcesEditText";
		}
	}
}
