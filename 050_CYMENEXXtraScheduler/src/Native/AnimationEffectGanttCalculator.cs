/*
 * Handles animation for transitions between two Gantt-view snapshots only, reusing the timeline
 * calculator but supplying no effect when the visible resource index changes.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
namespace CYMENEX.XtraScheduler.Native {
	public class AnimationEffectGanttCalculator : AnimationEffectTimelineCalculator {
		public override bool CanCalculate(SchedulerAnimationInfo prevAnimationInfo, SchedulerAnimationInfo currentAnimationInfo) {
			// A change of view type is not handled by this calculator.
			if (prevAnimationInfo.ViewType != currentAnimationInfo.ViewType)
				return false;
			return currentAnimationInfo.ViewType == SchedulerViewType.Gantt;
		}
		protected override AnimationEffect CalculateVisibleResourceIndexChangeAnimationEffect(SchedulerControl control, TimelineViewAnimationInfo previousInfo, TimelineViewAnimationInfo currentInfo, int direction) {
			return null;
		}
	}
}
