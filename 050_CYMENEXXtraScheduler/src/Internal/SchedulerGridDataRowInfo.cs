/*
 * A grid data row info that, after the base constructor runs, looks up the row object for its
 * handle in the view and keeps it as an AgendaAppointmentViewInfo, or null when the row is some
 * other type.
 */
#region Using Directives

using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.XtraScheduler;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
#endregion

namespace CYMENEX.XtraScheduler.Internal {
    public class SchedulerGridDataRowInfo : GridDataRowInfo {
        public SchedulerGridDataRowInfo(GridViewInfo viewInfo, int rowHandle, int level)
            : base(viewInfo, rowHandle, level) {
                AppointmentViewInfo = View.GetRow(rowHandle) as AgendaAppointmentViewInfo;
        }

        public AgendaAppointmentViewInfo AppointmentViewInfo { get; private set; }
    }
}
