/*
 * Throttles scrollbar value-change notifications. The first change starts a stopwatch and a timer
 * animation lasting Owner.GetDelay() milliseconds, and changes inside that delay are dropped. Once
 * the delay has passed, either a later change or the timer firing calls OnDelayedValueChanged.
 * That method stops the stopwatch, removes the timer and calls Owner.OnValueChangedCore once.
 */
using System;
using System.Diagnostics;
using CYMENEX.Utils.Drawing.Animation;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
	internal class ScrollBarDelayedActionHelper : ISupportXtraAnimation {
		Stopwatch stopWatch;
		static readonly object TimerAnimationId = new object();
		public ScrollBarDelayedActionHelper(ScrollBarBase owner) {
			Owner = owner;
		}
		ScrollBarBase Owner { get; set; }
		public void ProcessValueChanged() {
			// A change before the delay elapses does nothing; the pending timer will report it.
			if(StopWatch.IsRunning) {
				if(StopWatch.ElapsedMilliseconds >= Owner.GetDelay()) {
					OnDelayedValueChanged();
					return;
				}
			} else {
				StopWatch.Restart();
				StartDelayAnimation();
			}
		}
		public void RemoveAnimations() {
			XtraAnimator.Current.Animations.Remove(this);
		}
		Stopwatch StopWatch {
			get {
				if(stopWatch == null)
					stopWatch = new Stopwatch();
				return stopWatch;
			}
		}
		void OnDelayedValueChanged() {
			StopWatch.Stop();
			BaseAnimationInfo info = XtraAnimator.Current.Get(this, TimerAnimationId);
			if(info != null) XtraAnimator.Current.Animations.Remove(info);
			Owner.OnValueChangedCore(EventArgs.Empty);
		}
		protected void StartDelayAnimation() {
			// Prevents stacking a second timer for the same delay.
			if(IsInDelayAnimation) return;
			TimerAnimationInfo info = new TimerAnimationInfo(this, TimerAnimationId, Owner.GetDelay(), new CustomAnimationInvoker(OnTimerAnimation));
			XtraAnimator.Current.AddAnimation(info);
		}
		protected bool IsInDelayAnimation { get { return XtraAnimator.Current.Get(this, TimerAnimationId) != null; } }
		#region ISupportXtraAnimation Members
		protected void OnTimerAnimation(BaseAnimationInfo animationInfo) {
			// The timer is removed before notifying, so it fires only once.
			XtraAnimator.Current.Animations.Remove(animationInfo);
			OnDelayedValueChanged();
		}
		Control ISupportXtraAnimation.OwnerControl { get { return null; } }
		bool ISupportXtraAnimation.CanAnimate {
			get { return true; }
		}
		#endregion
	}
}
