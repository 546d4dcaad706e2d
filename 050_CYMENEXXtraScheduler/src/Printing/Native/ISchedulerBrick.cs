/*
 * Lets a printing brick expose the appointment view info it carries.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.Utils.Drawing;
#endregion
namespace CYMENEX.XtraScheduler.Printing.Native {
	public interface ISchedulerBrick {
		AppointmentViewInfo ViewInfo { get; }
	}
} 
