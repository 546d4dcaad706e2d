/*
 * Animates a scrollbar between inactive (0) and active (1) as a float that the owner reads through
 * GetValue. Setting IsActive registers a ScrollActivationAnimationInfo with XtraAnimator, keyed by
 * this instance and AnimationId, and each frame invalidates the owner so it repaints. When the
 * owner does not use the Windows 11 paint style, GetValue always returns 1 and no animation runs.
 * When AnimationMode is DisableAll, the state switches at once and only a repaint is requested.
 */
using System;
using CYMENEX.Utils.Drawing.Animation;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
	public class ScrollBarActivationAnimator : ISupportXtraAnimation {
		private static readonly object AnimationId = new object();
		private static readonly int AnimationLength = 200;

		private bool isActive;

		public ScrollBarActivationAnimator(ScrollBarBase owner) {
			Owner = owner;
		}

		public ScrollBarBase Owner { get; }

		public float GetValue() {
			if(!Owner.GetUseWindows11PaintStyle()) {
				return 1.0f;
			}

			// With no running animation, the value is simply the end state; during one it is
			// interpolated, so halfway from 0 to 1 it gives 0.5.
			var anim = XtraAnimator.Current.Get(this, AnimationId) as ScrollActivationAnimationInfo;

			if(anim == null) {
				return IsActive ? 1.0f : 0.0f;
			} else {
				return anim.GetValue();
			}
		}

		public bool IsActive {
			get {
				return isActive;
			}
			set {
				if(isActive == value) { return; }
				SetActivateState(value);
			}
		}

		private void SetActivateState(bool isActive) {
			// The field is stored before the style checks, so IsActive stays correct even when no
			// animation is started.
			this.isActive = isActive;

			if(!Owner.GetUseWindows11PaintStyle()) {
				return;
			}

			if(WindowsFormsSettings.AnimationMode == AnimationMode.DisableAll) {
				Owner.Invalidate();
				return;
			}

			var anim = XtraAnimator.Current.Get(this, AnimationId) as ScrollActivationAnimationInfo;
			float toValue = isActive ? 1.0f : 0.0f;

			if(anim == null) {
				// A fresh animation always starts from the opposite end state.
				float startValue = !isActive ? 1.0f : 0.0f;
				anim = new ScrollActivationAnimationInfo(this, AnimationId, AnimationLength, startValue, toValue);
				XtraAnimator.Current.AddAnimation(anim);
			} else {
				// An animation already heading to the requested state is left running.
				if(anim.EndValue == toValue) {
					return;
				}

				// The replacement starts from the current interpolated value, so reversing mid-way
				// has no jump: at 0.3 heading to 1, deactivating animates 0.3 to 0.
				var newAnim = new ScrollActivationAnimationInfo(this, AnimationId, AnimationLength, anim.GetValue(), toValue);
				XtraAnimator.Current.Animations.Remove(anim);
				XtraAnimator.Current.AddAnimation(newAnim);
			}
		}

		Control ISupportXtraAnimation.OwnerControl { get { return null; } }
		bool ISupportXtraAnimation.CanAnimate { get { return true; } }
	}

	class ScrollActivationAnimationInfo : SmoothAnimationInfo {
		private ScrollBarActivationAnimator animator;

		public ScrollActivationAnimationInfo(ScrollBarActivationAnimator animator, object animationId, int ms, float start, float end) : base(animator, animationId, ms) {
			this.animator = animator;
			this.StartValue = start;
			this.EndValue = end;
		}

		public float StartValue { get; set; }
		public float EndValue { get; set; }

		/// <summary>
		/// Each frame repaints the owner, which reads the new value through GetValue.
		/// </summary>
		protected override void FrameStepCore(float k) {
			base.FrameStepCore(k);
			animator.Owner.Invalidate();
		}

		public float GetValue() {
			float progress = GetProgress();
			return StartValue + (EndValue - StartValue) * progress;
		}

		public float GetProgress() {
			float progress = this.ActualElapsedMs * 10_000f;
			// Progress is capped at 1, so GetValue stays at EndValue once the elapsed time passes
			// AnimationLength.
			return Math.Min(1, progress / this.AnimationLength);
		}
	}
}
