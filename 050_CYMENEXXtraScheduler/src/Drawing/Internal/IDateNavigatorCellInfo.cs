/*
 * Declares one settable flag that lets drawing code mark a date navigator cell as hot-tracked.
 */
#region Using Directives
using CYMENEX.Drawing;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
	internal interface IDateNavigatorCellInfo {
		bool HotTrack { get; set; }
	}
}
