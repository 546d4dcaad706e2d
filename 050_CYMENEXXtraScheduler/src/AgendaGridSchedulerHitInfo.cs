/*
 * Turns a hit on the agenda grid into a scheduler hit. The constructor gives the base a wrapper
 * around the grid hit, then looks for the scheduler view info behind the row that was hit. A cell
 * in a group row gives that row's header. A cell, indicator, footer or body of a data row gives
 * the row's appointment view info. Only when a view info is found does SetProperties apply that
 * view info's own hit-test type; otherwise ViewInfo stays null.
 */
#region Using Directives
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.UtilsUI;
using CYMENEX.XtraScheduler.Internal;
#endregion
namespace CYMENEX.XtraScheduler {
	#region AgendaGridSchedulerHitInfo
	public class AgendaGridSchedulerHitInfo : SchedulerHitInfo {
		GridHitInfo gridHitInfo;
		public AgendaGridSchedulerHitInfo(GridHitInfo gridHitInfo)
			: base(new GridSelectableIntervalViewInfo(gridHitInfo), SchedulerHitTest.AgendaView) {
			this.gridHitInfo = gridHitInfo;
			this.ViewInfo = ObtainViewInfo(gridHitInfo);
			if (ViewInfo != null)
				SetProperties(ViewInfo, ViewInfo.HitTestType, None);
		}
		public GridHitInfo GridHitInfo { get { return gridHitInfo; } }
		SelectableIntervalViewInfo ObtainViewInfo(GridHitInfo gridHitInfo) {
			// The group-row test must come first because RowCell also satisfies the next test.
			// Without it, a group-row cell would be cast to the data-row type, the cast would
			// fail, and the method would return null.
			if (gridHitInfo.HitTest == CYMENEX.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell && gridHitInfo.InGroupRow) {
				SchedulerGridGroupRowInfo rowInfo = gridHitInfo.RowInfo as SchedulerGridGroupRowInfo;
				// A row info of any other type has no scheduler view info behind it, so the hit
				// resolves to nothing.
				if (rowInfo == null) {
					return null;
				}
				return rowInfo.Header;
			}
			if(gridHitInfo.HitTest ==CYMENEX.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell 
				|| gridHitInfo.HitTest == CYMENEX.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator
				|| gridHitInfo.HitTest == GridHitTest.RowFooter
				|| gridHitInfo.HitTest == GridHitTest.Row) {
				SchedulerGridDataRowInfo rowInfo = gridHitInfo.RowInfo as SchedulerGridDataRowInfo;
				if (rowInfo == null) {
					return null;
				}
				return rowInfo.AppointmentViewInfo;
			}
			return null;
		}
	}
	#endregion
}
