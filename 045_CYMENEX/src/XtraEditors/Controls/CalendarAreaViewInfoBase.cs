/*
 * Holds the layout and button behaviour shared by one area of a calendar view. CalcBestSize stores
 * a preferred Size, then CalcViewInfo records Bounds and derives ContentBounds, and subclasses
 * override the Core and Calc hooks. Hover and press changes flow from CheckButtonState into
 * OnButtonStateChanged. That method either repaints the button at once or hands XtraAnimator two
 * rendered frames, one before the change and one after. CalendarAnimationFramePainter draws each
 * frame with the calendar background under the button.
 */
using System.Drawing;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.DirectXPaint;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Repository;
using System;
using CYMENEX.Utils.Options;
using CYMENEX.LookAndFeel.Design;

namespace CYMENEX.XtraEditors.Controls {
	public class CalendarAreaViewInfoBase {
		public CalendarAreaViewInfoBase(CalendarViewInfoBase viewInfo)
			: base() {
			this.ViewInfo = viewInfo;
		}
		protected internal virtual void ResetAnimation() {
		}
		protected internal virtual void UpdateContentAnimationParams() {
		}
		protected internal virtual void UpdateVisualInfo() { }
		protected internal virtual void Clear() {
		}
		public CalendarControlBase Calendar {
			get { return ViewInfo.Calendar; }
		}
		/// <summary>
		/// Copies the paint style's appearance for the button's current state (hovered, pressed or
		/// normal) into the matching appearance slot, then lets the button refresh from it. The
		/// other slots are left as they were.
		/// </summary>
		protected internal void UpdateButtonAppearance(EditorButtonObjectInfoArgs button) {
			if(button.State == ObjectState.Hot) button.Button.AppearanceHovered.Assign(ViewInfo.PaintStyle.HighlightButtonAppearance);
			else if(button.State == ObjectState.Pressed) button.Button.AppearancePressed.Assign(ViewInfo.PaintStyle.PressedButtonAppearance);
			else button.Button.Appearance.Assign(ViewInfo.PaintStyle.ButtonAppearance);
			button.UpdateButtonAppearance();
		}
		/// <summary>
		/// Recomputes the state from the hit test and refreshes the appearance on every call, even
		/// when the state is unchanged, so the appearance is current before any animation frames
		/// are rendered. The change handler runs only when the state actually differs.
		/// </summary>
		protected virtual void CheckButtonState(CalendarHitInfoType calendarHitTest, EditorButtonObjectInfoArgs button) {
			ObjectState prevState = button.State;
			button.State = ViewInfo.CalcObjectState(calendarHitTest, button);
			UpdateButtonAppearance(button);
			if(prevState != button.State) OnButtonStateChanged(button, prevState, button.State);
		}
		/// <summary>
		/// Navigation-button counterpart: it updates no appearance and only compares the states and
		/// fires the change handler.
		/// </summary>
		protected virtual void CheckButtonState(CalendarHitInfoType calendarHitTest, CalendarNavigationButtonViewInfo button) {
			ObjectState prevState = button.State;
			button.State = ViewInfo.CalcObjectState(calendarHitTest, button);
			if(prevState != button.State) OnButtonStateChanged(button, prevState, button.State);
		}
		/// <summary>
		/// On entry button.State already holds newState, set by CheckButtonState. It is flipped
		/// back to prevState only to render the first frame, and the method always leaves it at
		/// newState.
		/// </summary>
		protected virtual void OnButtonStateChanged(CalendarNavigationButtonViewInfo button, ObjectState prevState, ObjectState newState) {
			// Without animation the new state is painted at once: Invalidate marks the button area
			// and Update forces the repaint now instead of on a later paint message.
			if(!ViewInfo.AllowAnimation) {
				button.State = newState;
				Calendar.Invalidate(button.Bounds);
				Calendar.Update();
				return;
			}
			// One set of calendar info args serves both frames; only the per-frame button args
			// differ.
			var painter = new CalendarAnimationFramePainter(
					new CalendarControlInfoArgs(ViewInfo, ViewInfo.GInfo.Cache, button.Bounds),
					ViewInfo.PaintStyle.NavigationButtonPainter,
					new CalendarNavigationButtonInfoArgs(ViewInfo.GInfo.Cache, button)) {
						AllowDrawBackground = true
					};
			// Any animation still running for this button is dropped first, so quick hover changes
			// replace it instead of stacking two animations on the same key.
			if(XtraAnimator.Current.Get(Calendar, button) != null)
				XtraAnimator.Current.Animations.Remove(Calendar, button);
			// The DPI scale comes from the graphics cache and is null when there is no cache.
			ScaleHelper sdpi = ViewInfo.GInfo.Cache?.ScaleDPI;
			if(Calendar.UseDirectXPaintCore) {
				// Frame order matters: the first bitmap is rendered in the previous state and the
				// second in the new state. The state is set to newState last, so ordinary painting
				// after the animation shows the final look.
				button.State = prevState;
				RenderBitmap bmp1 = XtraAnimator.Current.CreateRenderBitmap(Calendar, painter,
					new CalendarNavigationButtonInfoArgs(ViewInfo.GInfo.Cache, button), button.Bounds, true, sdpi);
				button.State = newState;
				RenderBitmap bmp2 = XtraAnimator.Current.CreateRenderBitmap(Calendar, painter,
					new CalendarNavigationButtonInfoArgs(ViewInfo.GInfo.Cache, button), button.Bounds, true, sdpi);
				// In this DirectX branch RunThread is true; in the GDI branch below the same
				// expression is false.
				XtraAnimator.Current.AddAnimation(new RenderBitmapAnimationInfo(
					ViewInfo.Calendar, button, bmp1, bmp2, button.Bounds, CalendarViewInfoBase.StateChangeAnimationLength) {
						RunThread = ViewInfo.Calendar.UseDirectXPaintCore
					}
				);
				return;
			}
			else {
				button.State = prevState;
				Bitmap bmp1 = XtraAnimator.Current.CreateBitmap(painter,
					new CalendarNavigationButtonInfoArgs(ViewInfo.GInfo.Cache, button), button.Bounds, true, sdpi);
				button.State = newState;
				Bitmap bmp2 = XtraAnimator.Current.CreateBitmap(painter,
					new CalendarNavigationButtonInfoArgs(ViewInfo.GInfo.Cache, button), button.Bounds, true, sdpi);
				XtraAnimator.Current.AddAnimation(new BitmapAnimationInfo(
					ViewInfo.Calendar, button, bmp1, bmp2, button.Bounds, CalendarViewInfoBase.StateChangeAnimationLength) {
						RunThread = ViewInfo.Calendar.UseDirectXPaintCore
					}
				);
			}
		}
		/// <summary>
		/// Mirrors the navigation-button overload, but here the button itself is the ObjectInfoArgs
		/// given to the painter and to each frame, so changing button.State changes what each frame
		/// draws.
		/// </summary>
		protected virtual void OnButtonStateChanged(EditorButtonObjectInfoArgs button, ObjectState prevState, ObjectState newState) {
			if(!ViewInfo.AllowAnimation) {
				button.State = newState;
				Calendar.Invalidate(button.Bounds);
				Calendar.Update();
				return;
			}
			var painter = new CalendarAnimationFramePainter(
					new CalendarControlInfoArgs(ViewInfo, ViewInfo.GInfo.Cache, button.Bounds),
					ViewInfo.PaintStyle.ButtonPainter,
					button)	{AllowDrawBackground = true};
			if(XtraAnimator.Current.Get(Calendar, button) != null)
				XtraAnimator.Current.Animations.Remove(Calendar, button);
			ScaleHelper sdpi = ViewInfo.GInfo.Cache?.ScaleDPI;
			if(Calendar.UseDirectXPaintCore) {
				button.State = prevState;
				RenderBitmap bmp1 = XtraAnimator.Current.CreateRenderBitmap(Calendar, painter,
					button, button.Bounds, true, sdpi);
				button.State = newState;
				RenderBitmap bmp2 = XtraAnimator.Current.CreateRenderBitmap(Calendar, painter,
					button, button.Bounds, true, sdpi);
				XtraAnimator.Current.AddAnimation(new RenderBitmapAnimationInfo(
					ViewInfo.Calendar, button, bmp1, bmp2, button.Bounds, CalendarViewInfoBase.StateChangeAnimationLength) {
						RunThread = ViewInfo.Calendar.UseDirectXPaintCore
					}
				);
				return;
			}
			else {
				button.State = prevState;
				Bitmap bmp1 = XtraAnimator.Current.CreateBitmap(painter,
					button, button.Bounds, true, sdpi);
				button.State = newState;
				Bitmap bmp2 = XtraAnimator.Current.CreateBitmap(painter,
					button, button.Bounds, true, sdpi);
				XtraAnimator.Current.AddAnimation(new BitmapAnimationInfo(
					ViewInfo.Calendar, button, bmp1, bmp2, button.Bounds, CalendarViewInfoBase.StateChangeAnimationLength) {
						RunThread = ViewInfo.Calendar.UseDirectXPaintCore
					}
				);
			}
		}
		public CalendarViewInfoBase ViewInfo { get; private set; }
		protected internal virtual bool UpdateVisualInfo(CalendarHitInfo info) { return false; }
		/// <summary>
		/// Stores the result in Size before returning it. Subclasses read Size during CalcViewInfo
		/// (see CalcContentBounds in the object header), so this must run first.
		/// </summary>
		public Size CalcBestSize() {
			Size = CalcBestSizeCore();
			return Size;
		}
		protected virtual Size CalcBestSizeCore() {
			return Size.Empty;
		}
		/// <summary>
		/// Bounds is set before CalcContentBounds runs, so overrides can read either the argument
		/// or Bounds.
		/// </summary>
		public virtual void CalcViewInfo(Rectangle bounds) {
			Bounds = bounds;
			ContentBounds = CalcContentBounds(Bounds);
		}
		protected virtual Rectangle CalcContentBounds(Rectangle bounds) {
			return bounds;
		}
		protected virtual Size CalcSizeFromContentSize(Size contentSize) {
			return contentSize;
		}
		public Size Size { get; protected set; }
		public Rectangle Bounds { get; private set; }
		public Rectangle ContentBounds { get; private set; }
		public virtual void UpdateContent() { }
		/// <summary>
		/// Removes only the first '&amp;' in the text. Example: "&amp;Today" gives "Today";
		/// "A&amp;&amp;B" gives "A&amp;B" (index 1, keep "A", append "&amp;B"); a trailing
		/// "Ok&amp;" gives "Ok". A null string throws on Contains.
		/// </summary>
		protected internal virtual string FormatString(string str) {
			if(!str.Contains("&")) return str;
			int index = str.IndexOf('&');
			string resultStr = str.Substring(0, index);
			if(index != str.Length - 1) resultStr += str.Substring(index + 1);
			return resultStr;
		}
		/// <summary>
		/// False when no calendar is attached, not only when the calendar is read-only.
		/// </summary>
		protected bool ReadOnly { get { return Calendar != null && Calendar.ReadOnly; } }
		public virtual void CalcHitInfo(CalendarHitInfo hitInfo) {
		}
	}
	/// <summary>
	/// Draws one animation frame. It is handed to the animator as the painter, and each DrawObject
	/// call paints the calendar background and then the wrapped object with the wrapped painter.
	/// </summary>
	public class CalendarAnimationFramePainter : ObjectPainter {
		public CalendarAnimationFramePainter(CalendarControlInfoArgs info, ObjectPainter objectPainter, ObjectInfoArgs objectInfoArgs) {
			this.CalendarInfo = info;
			this.ObjectPainter = objectPainter;
			this.ObjectInfoArgs = objectInfoArgs;
		}
		public override void DrawObject(ObjectInfoArgs e) {
			// The animator passes its own cache for the frame, so both the calendar args and the
			// object args are pointed at that cache before anything is drawn.
			CalendarInfo.Cache = e.Cache;
			// The background is skipped when direct composition is enabled or when
			// AllowDrawBackground is off; both callers in this file turn it on.
			if(!CalendarInfo.ViewInfo.Calendar.DirectCompositionEnabled && AllowDrawBackground)
				CalendarInfo.ViewInfo.PaintStyle.CalendarPainter.DrawBackground(CalendarInfo, ObjectInfoArgs.Bounds);
			ObjectInfoArgs.Cache = e.Cache;
			ObjectPainter.DrawObject(ObjectInfoArgs);
		}
		public CalendarControlInfoArgs CalendarInfo {
			get;
			private set;
		}
		public ObjectPainter ObjectPainter {
			get;
			private set;
		}
		public ObjectInfoArgs ObjectInfoArgs {
			get;
			private set;
		}
		public bool AllowDrawBackground {
			get;
			set;
		}
	}
}
