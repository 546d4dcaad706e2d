/*
 * Disables every command it is asked about: whatever the command or its prior state, the state's
 * Enabled flag is set to false.
 */
using System.ComponentModel.Design;
using CYMENEX.Services.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.UI;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.Services;

namespace CYMENEX.XtraScheduler.Native {
	public class CreateAppointmentDependencyOperationCommandUIStateManagerService : ICommandUIStateManagerService {
		public void UpdateCommandUIState(Command command, ICommandUIState state) {
			state.Enabled = false;
		}
	}
}
