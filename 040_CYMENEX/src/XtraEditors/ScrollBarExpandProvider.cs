/*
 * Animates the thickness of a floating scrollbar between its collapsed and expanded sizes as the
 * mouse enters, leaves, presses and releases. The mouse handlers update Pressed and ContainsMouse,
 * which restart the owner's auto-hide timer, and call StartAnimation, which registers a
 * DoubleSplineAnimationInfo. Each frame step interpolates CurrentValue and calls Invalidate.
 * Invalidate resizes the bars with their far edge fixed, applying the bounds to both the floating
 * scrollbar and the owner. CheckBounds applies the same sizing to bounds coming from elsewhere,
 * except while Invalidate itself is setting them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils.Drawing.Animation;

namespace CYMENEX.XtraEditors {
	class ScrollBarExpandProvider : ISupportXtraAnimationEx, IDisposable {
		public ScrollBarExpandProvider(IScrollBarExpandProviderListener owner) {
			this.owner = owner;
			this.CurrentFrame = 0.0f;
			// A CurrentValue of -1 means no size has been animated yet; CheckBounds and
			// UseCollapsedSkinElement treat it as collapsed.
			this.CurrentValue = -1;
		}
		readonly object AnimationId = new object();
		IScrollBarExpandProviderListener owner;
		bool isInAnimation;
		const int ExpandAnimationTime = 80;
		const int ExpandAnimationDelay = 0;
		const int CollapseAnimationDelay = 800;
		const int CollapseAnimationTime = 880;
		public bool IsInAnimation { get { return isInAnimation; } }
		public IScrollBarExpandProviderListener Owner { get { return owner; } }
		public int CurrentValue { get; set; }
		float CurrentFrame { get; set; }
		bool IsExpandAnimation { get; set; }
		int StartValue { get; set; }
		int EndValue { get; set; }
		public void StopAnimation() {
			this.isInAnimation = false;
			var info = XtraAnimator.Current.Get(this, AnimationId) as DoubleSplineAnimationInfo;
			if(info != null) {
				XtraAnimator.Current.Animations.Remove(info);
			}
		}
		internal bool UseCollapsedSkinElement { get { return CurrentValue == -1 || CurrentValue == Owner.GetCollapedWidth(); } }
		void StartAnimation(int startValue, int endValue) {
			// Restarting mid-animation continues from the current size, so leaving right after
			// entering collapses from the partial width without a jump.
			if(IsInAnimation) {
				StopAnimation();
				startValue = CurrentValue;
			}
			this.CurrentFrame = 0;
			this.CurrentValue = startValue;
			this.StartValue = startValue;
			this.EndValue = endValue;
			this.IsExpandAnimation = endValue >= startValue;
			int time = IsExpandAnimation ? ExpandAnimationTime : CollapseAnimationDelay;
			this.isInAnimation = true;
			XtraAnimator.Current.AddAnimation(new DoubleSplineAnimationInfo(this, AnimationId, 0, 1, time));
		}
		void RestartAutoHideTimer() {
			if(Owner.FloatingScrollbar != null) 
				Owner.FloatingScrollbar.RestartAutoHideTimer();
		}
		protected void Invalidate() {
			// Does nothing until there is a floating scrollbar and a parent with a window handle,
			// because PointToScreen needs that handle.
			if(Owner == null || Owner.FloatingScrollbar == null || Owner.Parent == null || !Owner.Parent.IsHandleCreated) return;
			Rectangle clientBounds;
			if(Owner.ScrollBarType == ScrollBarType.Vertical) {
				int scrollbarWidth = CurrentValue;
				int x = Owner.Bounds.Left;
				// In left-to-right layout the right edge stays fixed: Left 100, Width 4 and
				// CurrentValue 12 give delta 8 and x 92, spanning 92 to 104. In right-to-left
				// layout the left edge stays.
				if(!Owner.IsRightToLeft) {
					int delta = scrollbarWidth - Owner.Bounds.Width;
					x -= delta;
				}
				clientBounds = new Rectangle(x, Owner.Bounds.Top, scrollbarWidth, Owner.Bounds.Height);
			} else {
				int scrollbarHeight = CurrentValue;
				int deltaH = scrollbarHeight - Owner.Bounds.Height;
				// Horizontal bars keep their bottom edge fixed and grow upward.
				int y = Owner.Bounds.Top - deltaH;
				clientBounds = new Rectangle(Owner.Bounds.Left, y, Owner.Bounds.Width, scrollbarHeight);
			}
			// While set, any CheckBounds call returns bounds unchanged, so the bounds applied here
			// are not resized a second time.
			this.IsInUpdateBounds = true;
			try {
				Rectangle screenBounds = new Rectangle(Owner.Parent.PointToScreen(clientBounds.Location), clientBounds.Size);
				Owner.FloatingScrollbar.SetBoundsInternal(screenBounds);
				Owner.SetBoundsInternal(clientBounds);
				Owner.FloatingScrollbar.Draw(screenBounds);
			}
			finally {
				this.IsInUpdateBounds = false;
			}
		}
		void ISupportXtraAnimationEx.OnEndAnimation(BaseAnimationInfo info) {
			isInAnimation = false;
			Invalidate();
		}
		void ISupportXtraAnimationEx.OnFrameStep(BaseAnimationInfo info) {
			// Frames before the delay fraction are skipped. A collapse has delay 800/880, about
			// 0.909, so at 0.95 CurrentFrame is about 0.45. An expand has delay 0 and moves at
			// once.
			var time = 1f * info.CurrentFrame / info.FrameCount;
			var animationDelay = AnimationDelay;
			if(time <= animationDelay) return;
			CurrentFrame = (time - animationDelay) / (1.0f - animationDelay);
			// For example, start 4, end 12 and frame 0.5 give 8.
			CurrentValue = (int)(StartValue + (EndValue - StartValue) * CurrentFrame);
			Invalidate();
		}
		float AnimationDelay { get { return IsExpandAnimation ? ExpandAnimationDelay : CollapseAnimationDelay / (float)CollapseAnimationTime; } }
		bool pressed;
		bool containsMouse;
		bool Pressed {
			get { return pressed; }
			set {
				if(Pressed == value) return;
				pressed = value;
				CheckAutoHideTimer();
			}
		}
		bool ContainsMouse {
			get { return containsMouse; }
			set {
				if(ContainsMouse == value) return;
				containsMouse = value;
				CheckAutoHideTimer();
			}
		}
		void CheckAutoHideTimer() {
			// AllowAutoHide is true only when the bar is neither pressed nor under the mouse, so
			// the timer restarts only then.
			if(!AllowAutoHide || Owner == null || !Owner.AllowExpandAnimation) return;
			RestartAutoHideTimer();
		}
		public void ProcessMouseDown() {
			Pressed = true;
		}
		public void ProcessMouseUp() {
			Pressed = false;
			// Releasing with the pointer still over the bar keeps it expanded.
			if(!ContainsMouse) StartCollapseAnimation();
		}
		public void ProcessMouseEnter() {
			ContainsMouse = true;
			// While pressed, entering and leaving change no size; the collapse waits for mouse up.
			if(Pressed) return;
			StartExpandAnimation();
		}
		public void ProcessMouseLeave() {
			ContainsMouse = false;
			if(Pressed) return;
			StartCollapseAnimation();
		}
		internal bool AllowAutoHide { get { return !this.containsMouse && !this.pressed; } }
		void StartCollapseAnimation() {
			if(Owner == null || !Owner.AllowExpandAnimation) return;
			StartAnimation(Owner.GetExpandedWidth(), Owner.GetCollapedWidth());
		}
		void StartExpandAnimation() {
			if(Owner == null || !Owner.AllowExpandAnimation) return;
			StartAnimation(Owner.GetCollapedWidth(), Owner.GetExpandedWidth());
		}
		bool IsInUpdateBounds { get; set; }
		protected internal Rectangle CheckBounds(Rectangle bounds) {
			if(IsInUpdateBounds) return bounds;
			// With no animated size yet, the collapsed width is used.
			int scrollBarWidth = CurrentValue == -1 ? Owner.GetCollapedWidth() : CurrentValue;
			if(Owner.ScrollBarType == ScrollBarType.Vertical) {
				if(Owner.IsRightToLeft) {
					bounds.Width = scrollBarWidth;
				} else {
					int deltaWidth = scrollBarWidth;
					// The far edge is kept, as in Invalidate: X 100, Width 12 and size 4 give X
					// 108, Width 4.
					bounds.X += bounds.Width - deltaWidth;
					bounds.Width = deltaWidth;
				}
			} else {
				bounds.Y += bounds.Height - scrollBarWidth;
				bounds.Height = scrollBarWidth;
			}
			return bounds;
		}
		#region ISupportXtraAnimation Members
		bool ISupportXtraAnimation.CanAnimate { get { return true; } }
		Control ISupportXtraAnimation.OwnerControl { get { return null; } }
		#endregion
		public void Dispose() {
			// With the owner cleared, Invalidate returns early on any later frame or end callback.
			this.owner = null;
			StopAnimation();
		}
	}
}
