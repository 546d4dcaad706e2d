/*
 * Carries a category id and resource from the tab commands' static Execute to their ForceExecute;
 * SwitchActiveTabCommandUIState adds nothing to it.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public class TabCommandUIState : ICommandUIState {
		#region Properties
		public object ResourceCategoryId { get; set; }
		public Resource Resource { get; set; }
		bool ICommandUIState.Enabled { get; set; }
		bool ICommandUIState.Visible { get; set; }
		bool ICommandUIState.Checked { get; set; }
		object ICommandUIState.EditValue { get; set; }
		#endregion
	}

	public class SwitchActiveTabCommandUIState :TabCommandUIState {

	}
}
