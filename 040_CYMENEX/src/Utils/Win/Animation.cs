/*
 * Animates the showing and hiding of a popup tool window, either by fading its opacity or by
 * sliding it in from one side while clipping it with a window region. Each provider prepares the
 * window in OnShowToolWindowCore or OnHideToolWindowCore, setting its size, start position and
 * saved opacity, and then calls OnStartAnimation. CreateAnimationInfo builds the per-frame object,
 * which sets opacity, or location and region, for each frame. The saved opacity lives on the
 * window: the fade provider restores it when the animation ends, and a showing slide restores it
 * on its first frame.
 */
using System;
using CYMENEX.Utils.Drawing.Animation;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Win
{
	#region PopupToolWindowAnimationEventArgs
	/// <summary>
	/// Carries the direction of a popup animation: true while the window is being shown, false
	/// while it is being hidden.
	/// </summary>
	public class PopupToolWindowAnimationEventArgs : EventArgs {
		bool isShowing;
		public PopupToolWindowAnimationEventArgs(bool isShowing) { 
			this.isShowing = isShowing;
		}
		public bool IsShowing { get { return isShowing; } }
	}
	#endregion

	#region PopupToolWindowFadeAnimationProvider
	/// <summary>
	/// Fades the tool window between near-zero opacity and the opacity it had before showing.
	/// </summary>
	public class PopupToolWindowFadeAnimationProvider : PopupToolWindowAnimationProviderBase {
		public PopupToolWindowFadeAnimationProvider(IPopupToolWindowAnimationSupports info) : base(info) {
		}
		void ForceCreateHandle(Control c) { 
				
		}

		public override void OnShowToolWindowCore() {
			// Keeps the caller's opacity so it can be saved as the fade target after the window
			// has been shown.
			double preserveOpacity = ToolWindow.Opacity;
			// Makes the window nearly invisible before DoShow, so it does not appear at full
			// opacity before the first fade frame.
			ToolWindow.Opacity = 0.001; 
			ToolWindow.DoShow();
			// Shows the content and creates its handle if it has none yet, so it is ready before
			// sizing and fading.
			if(!ToolWindow.Content.IsHandleCreated) {
				ToolWindow.Content.Visible = true;
				ToolWindow.Content.CreateControl();
			}
			ToolWindow.Size = CalcTargetFormSize();
			ToolWindow.Left++;
			ToolWindow.Location = CalcTargetFormLocation();
			// Saves the original opacity on the window. DoSetFadeInOpacity scales it per frame and
			// does nothing while it is null.
			ToolWindow.PreserveOpacity(preserveOpacity);
			ToolWindow.Opacity = 0.01;
			OnStartAnimation(); 
		}
		
		public override void OnHideToolWindowCore() {
			OnStartAnimation();
		}

		protected override void OnEndAnimationCore(BaseAnimationInfo info) {
			// Puts back the saved opacity once the fade has finished, whichever direction it ran.
			ToolWindow.RestoreOpacity(); 
			base.OnEndAnimationCore(info);
		}

		protected override BaseAnimationInfo CreateAnimationInfo() {
			return new PopupToolWindowFormOpacityAnimationInfo(this, AnimationId, ToolWindow, Showing, AnimationLength);
		}

		protected internal override void OnImmediateHideToolWindow() {
		}

		protected internal override void OnImmediateShowToolWindow() {
		}
	}

	/// <summary>
	/// Applies per-frame opacity relative to the window's preserved opacity instead of a fixed 1.0.
	/// </summary>
	public class PopupToolWindowFormOpacityAnimationInfo : FormOpacityAnimationInfo {
		public PopupToolWindowFormOpacityAnimationInfo(ISupportXtraAnimation obj, object animationId, BasePopupToolWindow frm, bool fadeIn, int lengthMsec)
			: base(obj, animationId, frm, fadeIn, lengthMsec) {
		}
		public new BasePopupToolWindow Form { get { return base.Form as BasePopupToolWindow; } }
		protected override void DoSetFadeInOpacity() {
			// Skips the frame if no opacity was saved or if the window or its owner is already
			// disposed.
			if(Form.PreservedOpacity == null || Form.IsOwnerOrItselfDisposed) return;
			try {
				// Scales the saved opacity by progress. For example, a saved value of 0.8 at frame
				// 5 of 10 gives 0.4.
				Form.Opacity = Form.PreservedOpacity.Value * CurrentFrame / FrameCount;
			} catch(System.ComponentModel.Win32Exception) {
			}
		}
		protected override void DoSetFadeOutOpacity() {
			if(Form.PreservedOpacity == null || Form.IsOwnerOrItselfDisposed) return;
			try {
				// Subtracts progress from the saved opacity. For example, a saved value of 1.0 at
				// frame 3 of 10 gives 0.7.
				Form.Opacity = Form.PreservedOpacity.Value - ((float)CurrentFrame / (float)FrameCount);
			} catch(System.ComponentModel.Win32Exception) {
			}
		}
	}
	#endregion

	#region SlideAnimation
	#region PopupToolWindowSlideAnimationProviderBase
	/// <summary>
	/// Moves the window from StartPt to EndPt. Subclasses supply those points and the animation
	/// info that clips the window to its owner.
	/// </summary>
	public abstract class PopupToolWindowSlideAnimationProviderBase : PopupToolWindowAnimationProviderBase {
		Point startPt, endPt;
		public PopupToolWindowSlideAnimationProviderBase(IPopupToolWindowAnimationSupports info) : base(info) {
		}
		protected abstract Point CalcStartPoint();
		protected abstract Point CalcEndPoint();
		/// <summary>
		/// Pulls X back inside the working area of the screen containing pt. For example, with a
		/// right edge of 1920 and a width of 300, an X of 1800 becomes 1620. The left check runs
		/// last, so a window wider than the area is aligned to the left edge.
		/// </summary>
		protected int ConstrainXCoor(Point pt) { 
			Screen scr = Screen.FromPoint(pt);
			if(pt.X + ToolWindow.Width > scr.WorkingArea.Right) pt.X = scr.WorkingArea.Right - ToolWindow.Width;
			if(pt.X < scr.WorkingArea.Left) pt.X = scr.WorkingArea.Left;
			return pt.X;
		}
		/// <summary>
		/// Does the same for Y against the working area's bottom and top. The top edge wins when
		/// the window is taller than the area.
		/// </summary>
		protected int ConstrainYCoor(Point pt) {
			Screen scr = Screen.FromPoint(pt);
			if(pt.Y + ToolWindow.Height > scr.WorkingArea.Bottom) pt.Y = scr.WorkingArea.Bottom - ToolWindow.Height;
			if(pt.Y < scr.WorkingArea.Top) pt.Y = scr.WorkingArea.Top;
			return pt.Y;
		}

		public override void OnShowToolWindowCore() {
			OnStartSlideCore(true);
		}

		public override void OnHideToolWindowCore() {
			OnStartSlideCore(false);
		}

		protected internal override void OnImmediateHideToolWindow() {
			// Clips the window to an empty region so it shows nothing without being hidden.
			ToolWindow.SetZeroRegion();
		}

		protected internal override void OnImmediateShowToolWindow() {
			ToolWindow.ResetRegion();
		}

		/// <summary>
		/// The size is set first because the start and end points are derived from the window's
		/// width or height.
		/// </summary>
		protected virtual void OnStartSlideCore(bool down) {
			ToolWindow.Size = CalcTargetFormSize();
			CalcCheckPoints();
			ToolWindow.Location = startPt;
			OnStartAnimation();
			if(down) {
				// Saves the opacity only when the window is not already at the near-zero value, so
				// the hidden value is never stored as the one to restore.
				if(!PopupToolUtils.IsHiddenWithOpacity(ToolWindow)) {
					ToolWindow.PreserveOpacity();
				}
				// Keeps the window invisible until FrameStep sets its region and restores the
				// opacity.
				PopupToolUtils.HideWithOpacity(ToolWindow);
			}
			ToolWindow.DoShow();
		}
		protected void CalcCheckPoints() {
			Screen owner = Screen.FromRectangle(GetOwnerBounds());
			this.startPt = CalcStartPoint();
			// When hiding, the slide starts from wherever the window currently is rather than from
			// the computed start point.
			if(!Showing) this.startPt = ToolWindow.Location; 
			this.endPt = CalcEndPoint();
		}
		protected override void OnEndAnimationCore(BaseAnimationInfo info) {
			// A finished hide slide hides the window.
			if(!Showing) ToolWindow.Hide();
			base.OnEndAnimationCore(info);
		}
		public Point StartPt { get { return startPt; } }
		public Point EndPt { get { return endPt; } }
	}
	#endregion

	#region PopupToolWindowUpDownSlideAnimationProvider
	public class PopupToolWindowUpDownSlideAnimationProvider : PopupToolWindowSlideAnimationProviderBase {
		public PopupToolWindowUpDownSlideAnimationProvider(IPopupToolWindowAnimationSupports info) : base(info) {
		}
		protected override Point CalcStartPoint() {
			Point pt = CalcTargetFormLocation();
			// With a manual anchor, X is constrained to the screen so the slide stays horizontally
			// inside the working area.
			if(Info.AnchorType == PopupToolWindowAnchor.Manual) pt.X = ConstrainXCoor(pt);
			// Showing starts one window height above the target and slides down onto it.
			if(Showing) pt.Y -= ToolWindow.Height;
			return pt;
		}
		protected override Point CalcEndPoint() {
			Point pt = CalcTargetFormLocation();
			if(Info.AnchorType == PopupToolWindowAnchor.Manual) pt.X = ConstrainXCoor(pt);
			// Hiding ends one window height above the target. With a manual anchor, this end Y is
			// then pulled back onto the screen.
			if(!Showing) pt.Y -= ToolWindow.Height;
			if(Info.AnchorType == PopupToolWindowAnchor.Manual) pt.Y = ConstrainYCoor(pt);
			return pt;
		}
		protected override BaseAnimationInfo CreateAnimationInfo() {
			return new FormSlideUpDownAnimationInfo(this, AnimationId, ToolWindow, Showing, StartPt, EndPt, GetClipBounds(), AnimationLength);
		}
	}
	#endregion

	#region PopupToolWindowDownUpSlideAnimationProvider
	public class PopupToolWindowDownUpSlideAnimationProvider : PopupToolWindowSlideAnimationProviderBase {
		public PopupToolWindowDownUpSlideAnimationProvider(IPopupToolWindowAnimationSupports info) : base(info) {
		}
		protected override Point CalcStartPoint() {
			Point pt = CalcTargetFormLocation();
			// Showing starts one window height below the target and slides up onto it. Hiding ends
			// at that same offset.
			if(Showing) pt.Y += ToolWindow.Height;
			return pt;
		}
		protected override Point CalcEndPoint() {
			Point pt = CalcTargetFormLocation();
			if(!Showing) pt.Y += ToolWindow.Height;
			return pt;
		}
		protected override BaseAnimationInfo CreateAnimationInfo() {
			return new FormSlideDownUpAnimationInfo(this, AnimationId, ToolWindow, Showing, StartPt, EndPt, GetClipBounds(), AnimationLength);
		}
	}
	#endregion

	#region PopupToolWindowLeftRightSlideAnimationProvider
	public class PopupToolWindowLeftRightSlideAnimationProvider : PopupToolWindowSlideAnimationProviderBase {
		public PopupToolWindowLeftRightSlideAnimationProvider(IPopupToolWindowAnimationSupports info) : base(info) {
		}
		
		protected override Point CalcStartPoint() {
			Point pt = CalcTargetFormLocation();
			// Showing starts one window width to the left of the target. Hiding ends there.
			if(Showing) pt.X -= ToolWindow.Width;
			return pt;
		}
		protected override Point CalcEndPoint() {
			Point pt = CalcTargetFormLocation();
			if(!Showing) pt.X -= ToolWindow.Width;
			return pt;
		}
		protected override BaseAnimationInfo CreateAnimationInfo() {
			return new FormSlideLeftRightAnimationInfo(this, AnimationId, ToolWindow, Showing, StartPt, EndPt, GetClipBounds(), AnimationLength);
		}
	}
	#endregion

	#region PopupToolWindowRightLeftSlideAnimationProvider
	public class PopupToolWindowRightLeftSlideAnimationProvider : PopupToolWindowSlideAnimationProviderBase {
		public PopupToolWindowRightLeftSlideAnimationProvider(IPopupToolWindowAnimationSupports info) : base(info) {
		}
		protected override Point CalcStartPoint() {
			Point pt = CalcTargetFormLocation();
			// Showing starts one window width to the right of the target. Hiding ends there.
			if(Showing) pt.X += ToolWindow.Width;
			return pt;
		}
		protected override Point CalcEndPoint() {
			Point pt = CalcTargetFormLocation();
			if(!Showing) pt.X += ToolWindow.Width;
			return pt;
		}
		protected override BaseAnimationInfo CreateAnimationInfo() {
			return new FormSlideRightLeftAnimationInfo(this, AnimationId, ToolWindow, Showing, StartPt, EndPt, GetClipBounds(), AnimationLength);
		}
	}
	#endregion

	/// <summary>
	/// Drives a slide frame by frame. Each step computes progress from 0 to 1, moves the window and
	/// clips it with a region.
	/// </summary>
	public abstract class FormSlideAnimationInfoBase : BaseAnimationInfo {
		BasePopupToolWindow form;
		bool forward;
		Point startPt, endPt;
		Rectangle ownerBounds;
		/// <summary>
		/// The frame count is 50 per second of length. For example, 300 ms gives (int)(300 × 0.001
		/// × 50) = 15 frames.
		/// </summary>
		public FormSlideAnimationInfoBase(ISupportXtraAnimation obj, object animationId, BasePopupToolWindow form, bool forward, Point startPt, Point endPt, Rectangle ownerBounds, int lengthMsec) 
			: base(obj, animationId, 20000, (int)(lengthMsec * 0.001f * 50)) {
			this.form = form; this.forward = forward; this.startPt = startPt; this.endPt = endPt; this.ownerBounds = ownerBounds;
		}
		public BasePopupToolWindow Form { get { return form; } }
		public bool Forward { get { return forward; } }
		public bool Backward { get { return !forward; } }
		public Point StartPt { get { return startPt; } }
		public Point EndPt { get { return endPt; } }
		public Rectangle OwnerBounds { get { return ownerBounds; } }

		protected abstract Point CalcLocation(float current);
		protected abstract Rectangle CalcRegionRect(float current);
		public override void FrameStep() {
			float current = (float)CurrentFrame / (float)FrameCount;
			// Forces progress to exactly 1 on the last frame so the window lands on EndPt despite
			// rounding in the division.
			if(IsFinalFrame) current = 1f;
			// Showing moves the window before clipping it, and hiding clips before moving. Both
			// use the same progress value.
			if(Forward) {
				Form.Location = CalcLocation(current);
				SetRegion(Form, current);
			}
			else {
				SetRegion(Form, current);
				Form.Location = CalcLocation(current);
			}
			// On a showing slide, the opacity lowered in OnStartSlideCore is restored once the
			// first frame has positioned and clipped the window.
			if(Forward && Form.Opacity < 1) {
				Form.RestoreOpacity();
			}
			// At the end, a hidden window is left at near-zero opacity and the region is removed,
			// so the next show starts unclipped.
			if(IsFinalFrame) {
				if(Backward) {
					PopupToolUtils.HideWithOpacity(Form);
				}
				PopupToolUtils.ResetFormRegion(Form);
			}
		}
		protected void SetRegion(BasePopupToolWindow form, float current) {
			// The region can be applied only once the handle exists, because SetFormRegion uses
			// form.Handle.
			if(form.IsHandleCreated) {
				PopupToolUtils.SetFormRegion(form, CalcRegionRect(current));
			}
		}
	}
	public class FormSlideUpDownAnimationInfo : FormSlideAnimationInfoBase {
		public FormSlideUpDownAnimationInfo(ISupportXtraAnimation obj, object animationId, BasePopupToolWindow form, bool forward, Point startPt, Point endPt, Rectangle ownerBounds, int lengthMsec) :
			base(obj, animationId, form, forward, startPt, endPt, ownerBounds, lengthMsec) {
		}
		protected override Point CalcLocation(float current) {
			// Interpolates Y linearly with X fixed. For example, a start Y of 100, an end Y of 300
			// and progress 0.5 give 200.
			return new Point(StartPt.X, StartPt.Y + (int)((EndPt.Y - StartPt.Y) * current));
		}
		protected override Rectangle CalcRegionRect(float current) {
			Point p = CalcLocation(current);
			// The visible part is the overlap of the window rectangle with the owner bounds.
			// Rectangle.Intersect yields an empty rectangle when they do not overlap.
			Rectangle r = Rectangle.Intersect(OwnerBounds, new Rectangle(p, Form.Size));
			// Keeps the bottom slice of the window in client coordinates. For example, a height of
			// 200 with 80 visible gives the region (0, 120, width, 80).
			return new Rectangle(0, Form.Height - r.Height, r.Width, r.Height);
		}
	}
	#endregion
}
