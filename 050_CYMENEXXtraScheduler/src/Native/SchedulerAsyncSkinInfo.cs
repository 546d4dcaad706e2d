/*
 * Scheduler wrapper over AsyncSkinInfo whose static helpers forward look-and-feel setup and
 * clearing for non-UI threads to the base type.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Animation;

namespace CYMENEX.XtraScheduler.Native {
    internal class SchedulerAsyncSkinInfo : AsyncSkinInfo {
        public SchedulerAsyncSkinInfo(UserLookAndFeel lookAndFeel) : base(lookAndFeel) { }

        internal static void InitLookAndFeelForNonUIThread(SchedulerAsyncSkinInfo asyncSkinInfo) {
            // A null argument skips base initialisation instead of passing null on.
            if(asyncSkinInfo == null) return;
            AsyncSkinInfo.InitLookAndFeelForNonUIThread(asyncSkinInfo);
        }

        internal static void ClearLookAndFeelForNonUIThread() {
            AsyncSkinInfo.ClearLookAndFeelForNonUIThread();
        }
    }
}
