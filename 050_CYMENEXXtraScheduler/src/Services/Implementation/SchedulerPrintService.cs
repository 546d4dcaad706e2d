/*
 * Forwards page setup, print and print preview requests to the scheduler control given at
 * construction, which does all the work; this class keeps no other state.
 */
using System.Drawing.Printing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Services.Implementation {
	public class SchedulerPrintService : ISchedulerPrintService {
		SchedulerControl scheduler;
		public SchedulerPrintService(SchedulerControl scheduler) {
			this.scheduler = scheduler;
		}
		public void PageSetup() {
			scheduler.ShowPrintOptionsForm();
		}
		public void Print() {
			scheduler.Print();
		}
		public void PrintPreview() {
			scheduler.ShowPrintPreview();
		}
	}
}
