/*
 * Adds filter-column preparation hooks returning a bool to the base storage contract, along with a
 * ForceFetch switch and a call that clears cached occurrences.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.XtraEditors.Filtering;
#endregion
namespace CYMENEX.XtraScheduler.Internal {
	public interface IInternalSchedulerStorage : IInternalSchedulerStorageBase {
		bool RaisePrepareAppointmentFilterColumn(FilterColumn filterColumn);
		bool RaisePrepareResourceFilterColumn(FilterColumn filterColumn);
		bool ForceFetch { get; set; }
		void ClearOccurrenceCache();
	}
} 
