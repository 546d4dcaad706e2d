/*
 * Abstract component base, hidden from the toolbox, whose static constructor registers the process
 * start confirmation service.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors.UI;

namespace CYMENEX.XtraEditors {
	[ToolboxItem(false)]
	public abstract class ComponentBase : Component {
		static ComponentBase() {
			ProcessStartConfirmationService.Register();
		}
		protected ComponentBase() { }
	}
}
