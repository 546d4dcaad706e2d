/*
 * Owns a vertical and a horizontal scroll bar for a StepProgressBar and works only with the one
 * that matches the owner's orientation. Scrolling does not move controls. The bar's value is
 * copied into ScrollOffset, and painting calls ApplyScrollOffset to translate the graphics by that
 * offset, signed by GetScrollDirection. Update recomputes visibility, bounds and range from the
 * owner's view info, in that order. Wheel input runs through AnimatedScrollHelper, which calls
 * OnScroll back to move Value step by step. After Dispose, the notification and layout methods
 * return early.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.Helpers {
	using StepProgressBarScrollMode = CYMENEX.XtraEditors.Controls.StepProgressBar.ScrollMode;

	public class StepProgressBarScroll : IDisposable, ISupportAnimatedScroll {
		/// <summary>
		/// Used as the arrow step in pixels and as the threshold for animation speed.
		/// </summary>
		const int ScrollStep = 20;

		StepProgressBar owner;
		InvertibleVScrollBar vScrollBar;
		InvertibleHScrollBar hScrollBar;
		AnimatedScrollHelper scrollAnimator;
		/// <summary>
		/// Target value of the running animation, kept between wheel events so that rapid ticks can
		/// accumulate.
		/// </summary>
		int toValue = Int32.MaxValue;

		public StepProgressBarScroll(StepProgressBar owner) {
			this.owner = owner;
			vScrollBar = new InvertibleVScrollBar();
			hScrollBar = new InvertibleHScrollBar();
			vScrollBar.SmallChange = ScrollStep;
			hScrollBar.SmallChange = ScrollStep;
			vScrollBar.Visible = false;
			hScrollBar.Visible = false;
			vScrollBar.ValueChanged += OnScrollBarValueChanged;
			hScrollBar.ValueChanged += OnScrollBarValueChanged;
			scrollAnimator = CreateScrollAnimator();
		}
		#region Dispose
		public void Dispose() {
			if(IsDisposing) return;
			IsDisposing = true;
			vScrollBar.ValueChanged -= OnScrollBarValueChanged;
			hScrollBar.ValueChanged -= OnScrollBarValueChanged;
			vScrollBar.Parent = null;
			hScrollBar.Parent = null;
			vScrollBar.Dispose();
			hScrollBar.Dispose();
			scrollAnimator = null;
            owner = null;
		}
		#endregion
		protected virtual AnimatedScrollHelper CreateScrollAnimator() {
			return new AnimatedScrollHelper(this);
		}
		protected int ScrollOffset { get; set; }
		protected AnimatedScrollHelper ScrollAnimator { get { return scrollAnimator; } }
		/// <summary>
		/// Every property below reads or writes only this orientation-selected instance.
		/// </summary>
		protected internal ScrollTouchBase ScrollBar { get { return Orientation == Orientation.Vertical ? (ScrollTouchBase)vScrollBar : (ScrollTouchBase)hScrollBar; } }
		public bool IsDisposing { get; private set; }
		public StepProgressBarScrollMode Mode { get { return owner.ViewInfo.GetActualScrollMode(); } }
		public Orientation Orientation { get { return owner.Orientation; } }
		/// <summary>
		/// Writes are clamped by CheckScrollValue.
		/// </summary>
		public int Value { get { return ScrollBar.Value; } set { ScrollBar.Value = CheckScrollValue(value); } }
		public int Maximum { get { return ScrollBar.Maximum; } set { ScrollBar.Maximum = value; } }
		public bool Enabled { get { return ScrollBar.Enabled; } set { ScrollBar.Enabled = value; } }
		public int LargeChange { get { return ScrollBar.LargeChange; } set { ScrollBar.LargeChange = value; } }
		public bool Visible {
			get { return ScrollBar.ActualVisible; }
			set {
				// The bar is re-parented to the owner on every set, even when visibility is
				// unchanged; the UI mode is applied before showing or hiding.
				ScrollBar.Parent = owner;
				if(ScrollBar.ActualVisible == value) return;
				ApplyScrollUIMode();
				ScrollBar.SetVisibility(value);
			}
		}
		public bool IsInvertedLayout { get { return owner.InversedProgressDirection; } }
		
		public bool IsRightToLeft { get { return owner.ViewInfo.RightToLeft; } }
		public Rectangle ClientRectangle { get { return owner.ViewInfo.ClientRect; } }
		public int DisplayLength { get { return owner.ViewInfo.ContentAreaLength; } }
		public int ContentLength { get { return owner.ViewInfo.ItemsLength; } }
		
		public void Update() {
			UpdateVisibility();
			UpdateBounds();
			UpdateValues();
		}
		void UpdateVisibility() {
			// Hidden never shows the bar, Auto shows it only when content is longer than the
			// display, and any other mode always shows it.
			Visible = Mode != StepProgressBarScrollMode.Hidden && (
				Mode != StepProgressBarScrollMode.Auto || Mode == StepProgressBarScrollMode.Auto && DisplayLength < ContentLength);
		}
		void UpdateBounds() {
			// Позиционирования скроллов. Сама прокрутка реализуется посредством scrollOffset. 
			if(Orientation == Orientation.Vertical) {
				int scrollWidth = ScrollBar.GetDefaultVerticalScrollBarWidth();
				// A vertical bar sits on the right edge, or on the left in right-to-left layout,
				// and spans the full client height.
				int left = !IsRightToLeft ? ClientRectangle.Right - scrollWidth : ClientRectangle.X;
				ScrollBar.Bounds = new Rectangle(new Point(left, ClientRectangle.Top), new Size(scrollWidth, ClientRectangle.Height));
			}
			else {
				int scrollHeight = ScrollBar.GetDefaultHorizontalScrollBarHeight();
				// A horizontal bar always sits at the bottom, whatever the right-to-left setting.
				int top = ClientRectangle.Bottom - scrollHeight;
				ScrollBar.Bounds = new Rectangle(new Point(ClientRectangle.X, top), new Size(ClientRectangle.Width, scrollHeight));
			}
		}
		void UpdateValues() {
			(ScrollBar as IInvertibleScrollBar).Inverted = IsInvertedLayout;
			// When the bar is hidden or the content fits, the range collapses to zero and Value
			// resets to 0. Otherwise Value is reassigned so it is clamped again against the new
			// lengths.
			Enabled = Visible && ContentLength > DisplayLength;
			Maximum = Enabled ? ContentLength : 0;
			LargeChange = Enabled ? DisplayLength : 0;
			Value = Enabled ? Value : 0;
		}
		public void OnLayoutChanging() {
			if(IsDisposing) return;
			// Visibility comes back only through UpdateVisibility in Update.
			Visible = false; // Исчезают, чтобы они не отображались неорганизованно.
		}
		public void OnLayoutChanged() {
			if(IsDisposing) return;
			Value = 0;
		}
		void OnScrollBarValueChanged(object sender, EventArgs e) {
			if(IsDisposing) return;
			// Repaint happens only when the view info is ready, so value changes during layout do
			// not paint.
			ScrollOffset = Value;
			if(owner.ViewInfo.IsReady)
				RepaintControl();
		}
		public void OnScrollModeChanged() {
			if(IsDisposing) return;
			ApplyScrollUIMode();
		}
		void ApplyScrollUIMode() {
			switch(GetScrollUIMode()) {
				case ScrollUIMode.Office2016: ScrollBarBase.ApplyUIMode(this.ScrollBar, ScrollUIMode.Office2016); break;
				case ScrollUIMode.Fluent: ScrollBarBase.ApplyUIMode(this.ScrollBar, ScrollUIMode.Fluent); break;
				default: ScrollBarBase.ApplyUIMode(ScrollBar); break;
			}
		}
		ScrollUIMode GetScrollUIMode() {
			if(owner.IsDesignMode || Mode == StepProgressBarScrollMode.Hidden)
				return ScrollUIMode.Regular;
			// Both the default enum value and Fluent map to Fluent. Only after that do the global
			// setting and the touch look and feel take effect.
			if(Mode == default(StepProgressBarScrollMode) || Mode == StepProgressBarScrollMode.Fluent)
				return ScrollUIMode.Fluent;
			if(Mode == StepProgressBarScrollMode.Touch)
				return ScrollUIMode.Office2016;
			if(WindowsFormsSettings.ScrollUIMode != ScrollUIMode.Auto)
				return WindowsFormsSettings.ScrollUIMode;
			if(owner.LookAndFeel.ActiveLookAndFeel.GetTouchUI())
				return ScrollUIMode.Office2016;
			return ScrollUIMode.Regular;
		}
		int CheckScrollValue(int value) {
			// Keeps Value in 0..ContentLength-DisplayLength: content 500 and display 200 turn 350
			// into 300 and -10 into 0; if content fits, the result is always 0.
			return Math.Max(0, Math.Min(value, Math.Max(0, ContentLength - DisplayLength)));
		}
		public void OnMouseWheel(int delta) {
			if(!Enabled || IsDisposing) return;
			int direction = GetScrollDirection();
			// A positive delta in normal layout gives a negative distance, so Value decreases.
			AnimateScroll(delta * direction);
		}
		void AnimateScroll(int distance) {
			int curValue = Value;
			// With no animation running, the target is current value plus distance. A tick in the
			// same direction as the pending target extends it, and an opposite tick restarts from
			// the current value. For example, value 100 and target 220: +120 makes 340, while -120
			// makes -20, which the Value setter later clamps to 0.
			if(!ScrollAnimator.Animating)
				toValue = curValue + distance;
			else {
				if(Math.Sign(distance) == Math.Sign(toValue - curValue))
					toValue += distance;
				else
					toValue = curValue + distance;
			}
			// Distances under 30 (1.5 steps) animate at 0.15, larger ones at 0.25.
			float speed = Math.Abs(distance) < StepProgressBarScroll.ScrollStep * 1.5f ? 0.15f : 0.25f;
			ScrollAnimator.Scroll(curValue, toValue, speed, true);
		}
		public void NotifyScrollBar(ScrollNotifyAction action) {
			if(IsDisposing) return;
			if(action == ScrollNotifyAction.EndScroll) {
				// Only EndScroll runs with touch scroll rendering locked; the finally block
				// unlocks it even if OnAction throws.
				ScrollBar.LockTouchScrollRender();
				try {
					ScrollBar.OnAction(action);
				}
				finally {
					ScrollBar.UnlockTouchScrollRender();
				}
			}
			else
				ScrollBar.OnAction(action);
		}
		// Применяется при выставлении контента, оставляя место для скролла
		public void ApplyScrollPadding(ref Rectangle contentRect) {
			if(IsDisposing) return;
			// Space is reserved whenever the mode is not Hidden, even if Auto later keeps the bar
			// hidden.
			if(Mode == StepProgressBarScrollMode.Hidden) return;
			if(Orientation == Orientation.Horizontal) 
				contentRect.Height -= ScrollBar.GetDefaultHorizontalScrollBarHeight(); // Высота скролла
			else 
				contentRect.Width -= ScrollBar.GetDefaultVerticalScrollBarWidth(); 
		}
		public Size GetSizeWithScroll(Size size) {
			if(IsDisposing) return size;
			if(Mode == StepProgressBarScrollMode.Hidden) return size;
			if(Orientation == Orientation.Horizontal) 
				size.Height += ScrollBar.GetDefaultHorizontalScrollBarHeight();
			else 
				size.Width += ScrollBar.GetDefaultVerticalScrollBarWidth();
			return size;
		}
		public void ApplyScrollOffset(GraphicsCache cache) {
			if(IsDisposing) return;
			if(Mode == StepProgressBarScrollMode.Hidden) return;
			if(Orientation == Orientation.Horizontal) 
				cache.TranslateTransform(GetScrollOffset(), 0f, MatrixOrder.Prepend);
			else
				cache.TranslateTransform(0f, GetScrollOffset(), MatrixOrder.Prepend);
		}
		int GetScrollDirection() {
			// Returns -1 in normal layout and 1 when inverted. Horizontally, right-to-left flips
			// it again, so inverted plus right-to-left gives -1. With -1, offset 50 translates
			// content by -50.
			return Orientation == Orientation.Horizontal ?
				IsInvertedLayout ^ owner.ViewInfo.RightToLeft ? 1 : -1 :
					IsInvertedLayout ? 1 : -1;
		}
		internal void ToItem(Rectangle itemBounds) {
			if(this.Orientation == Orientation.Horizontal)
				Value = (IsInvertedLayout ^ owner.ViewInfo.RightToLeft) ?
					owner.ViewInfo.Bounds.Width - itemBounds.Right : itemBounds.X;
			else {
				Value = IsInvertedLayout ?
					owner.ViewInfo.Bounds.Height - itemBounds.Bottom : itemBounds.Y;
			}
		}
		internal int GetScrollOffset() {
			return ScrollOffset * GetScrollDirection();
		}
		void RepaintControl() {
			owner.Invalidate();
			owner.Update();
		}
		#region ISupportAnimatedScroll Members
		void ISupportAnimatedScroll.OnScroll(double currentScrollValue) {
			// The animator reports fractional positions, which are rounded to whole pixels.
			Value = (int)Math.Round(currentScrollValue);
		}
		void ISupportAnimatedScroll.OnScrollFinish() {}
		void ISupportAnimatedScroll.OnScrollStart() {}
		#endregion
		class InvertibleVScrollBar : VScrollBar, IInvertibleScrollBar {
			bool inverted;
			protected override ScrollBarViewInfo CreateScrollBarViewInfo() { return new InvertibleScrollBarViewInfo(this); }
			public bool Inverted {
				get { return inverted; }
				set {
					if(inverted == value) return;
					inverted = value;
					// Recomputes the bar layout so the new direction is drawn.
					base.LayoutChanged();
				}
			}
		}
		class InvertibleHScrollBar : HScrollBar, IInvertibleScrollBar {
			bool inverted;
			protected override ScrollBarViewInfo CreateScrollBarViewInfo() { return new InvertibleScrollBarViewInfo(this); }
			public bool Inverted {
				get { return inverted; }
				set {
					if(inverted == value) return;
					inverted = value;
					base.LayoutChanged();
				}
			}
		}
		class InvertibleScrollBarViewInfo : ScrollBarViewInfo {
			public InvertibleScrollBarViewInfo(IScrollBar scrollBar) : base(scrollBar) { }
			/// <summary>
			/// For non-Engine bars, the control's right-to-left setting is XORed with Inverted;
			/// Engine bars use Inverted alone.
			/// </summary>
			public override bool IsRightToLeft { get { return ScrollBarType != ScrollBarType.Engine ? WindowsFormsSettings.GetIsRightToLeft(ScrollBar.RightToLeft) ^ (ScrollBar as IInvertibleScrollBar).Inverted : (ScrollBar as IInvertibleScrollBar).Inverted; } }
			public override ScrollBarHitTest GetHitTest(Point pt) {
				if(IsRightToLeft && ScrollBarType == ScrollBarType.Engine) {
					ScrollBarHitTest hitTest = base.GetHitTest(pt);
					// For reversed Engine bars, thumb and bar hit results are swapped, as are the
					// increment and decrement buttons below.
					if(hitTest == ScrollBarHitTest.ThumbScroll) hitTest = ScrollBarHitTest.Bar;
					else if(hitTest == ScrollBarHitTest.Bar) hitTest = ScrollBarHitTest.ThumbScroll;
					return hitTest;
				}
				return base.GetHitTest(pt);
			}
			protected override ScrollButton GetIncScrollButton() {
				return IsRightToLeft && this.ScrollBarType == ScrollBarType.Engine ? ScrollButton.Up : base.GetIncScrollButton();
			}
			protected override ScrollButton GetDecScrollButton() {
				return IsRightToLeft && this.ScrollBarType == ScrollBarType.Engine ? ScrollButton.Down : base.GetDecScrollButton();
			}
		}
		interface IInvertibleScrollBar {
			bool Inverted { get; set; }
		}
	}
}
