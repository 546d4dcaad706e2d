/*
 * Holds an appointment's view info together with its layout info as one read-only pair, both set
 * once by the constructor.
 */
using CYMENEX.XtraScheduler.Drawing;
namespace CYMENEX.XtraScheduler.Internal
{
    class AppointmentViewInfoLayoutInfoPair {
        public AppointmentViewInfoLayoutInfoPair(AppointmentViewInfo viewInfo, AppointmentLayoutInfo layoutInfo) {
            ViewInfo = viewInfo;
            LayoutInfo = layoutInfo;
        }
        public AppointmentViewInfo ViewInfo { get; }
        public AppointmentLayoutInfo LayoutInfo { get; }
    }
}
