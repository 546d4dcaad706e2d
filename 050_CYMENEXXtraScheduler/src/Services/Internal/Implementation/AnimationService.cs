/*
 * Gates animations with one flag: CanRun is false after Lock until Unlock, and calls do not nest
 * or count.
 */
namespace CYMENEX.XtraScheduler.Services.Internal.Implementation {
	public class AnimationService : IAnimationService {
		bool isLocked;
		public AnimationService(SchedulerControl scheduler) { }
		public bool CanRun() {
			return !isLocked;
		}
		public void Lock() {
			isLocked = true;
		}
		public void Unlock() {
			isLocked = false;
		}
	}
}
