/*
 * Receives two notifications around a switch of calendar view type, one before and one after, each
 * carrying both the previous and the new view type.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
	internal interface IDateNavigatorViewInfo {
		void OnStateChanging(DateEditCalendarViewType prevView, DateEditCalendarViewType currView);
		void OnStateChanged(DateEditCalendarViewType prevView, DateEditCalendarViewType currView);
	}
}
