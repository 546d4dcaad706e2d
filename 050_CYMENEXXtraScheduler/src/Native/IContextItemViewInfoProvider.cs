/*
 * Exposes a read-only scheduler context item view info to callers.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
#endregion
namespace CYMENEX.XtraScheduler.Native {
	public interface IContextItemViewInfoProvider {
		SchedulerContextItemViewInfo SchedulerContextItemViewInfo { get; }
	}
} 
