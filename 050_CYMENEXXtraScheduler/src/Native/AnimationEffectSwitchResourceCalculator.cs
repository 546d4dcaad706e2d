/*
 * Chooses the simple fade effect whenever resource grouping differs between the two snapshots,
 * except when both snapshots show the Agenda view.
 */
namespace CYMENEX.XtraScheduler.Native {
	public class AnimationEffectSwitchResourceCalculator : AnimationEffectSimpleFadeEffectCalculatorBase {
		public override bool CanCalculate(SchedulerAnimationInfo prevAnimationInfo, SchedulerAnimationInfo currentAnimationInfo) {
			if (currentAnimationInfo.ViewType == prevAnimationInfo.ViewType && prevAnimationInfo.ViewType == SchedulerViewType.Agenda)
				return false;
			return prevAnimationInfo.GroupType != currentAnimationInfo.GroupType;
		}
	}
}
