/*
 * Accessibility base that keeps a scheduler control and reaches its range control client and that
 * client's controller through it. Both lookups yield null when either link is null.
 */
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Components.RangeControl {
    public class ScaleBasedRangeControlAccessibleBase : BaseAccessible {
        protected SchedulerControl Client { get; private set; }
        protected ScaleBasedRangeControlClient RangeControlAccessibleClient { get { return Client?.RangeControlSupport; } }
        protected ScaleBasedRangeControlController Controller { get { return RangeControlAccessibleClient?.Controller; } }
        public ScaleBasedRangeControlAccessibleBase(SchedulerControl schedulerControl) {
            Client = schedulerControl;
        }
        public override void Dispose() {
            // Once the reference is cleared, Client, RangeControlAccessibleClient and Controller
            // all return null.
            Client = null;
            base.Dispose();
        }
    }
}
