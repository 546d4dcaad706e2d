/*
 * Scheduler-level appearance that adds nothing to BaseViewAppearance.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraScheduler {
	public class SchedulerAppearance : BaseViewAppearance {
		public SchedulerAppearance() {
		}
	}
}
