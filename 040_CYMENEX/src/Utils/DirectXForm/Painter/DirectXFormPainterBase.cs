/*
 * Draws and hit-tests the frame of a DirectX-backed form in one of two ways: through the inherited
 * skin painter, or through an HTML template when the form supplies one that contains elements with
 * the ids "frame" and "content". The template is parsed on demand into RootHtmlElement and checked
 * in ValidateHtmlTemplate. CalcHtmlTemplate lays it out, and the resulting frame, content and
 * button rectangles are cached in HtmlBoundsProvider. Margins, border drawing, caption bounds and
 * WM_NCHITTEST handling all read those cached rectangles. Two flags decide when layout reruns:
 * UpdateHtmlTemplate clears IsHtmlTemplateReady and sets isDirtyHtml, and the next Draw or
 * CheckHtml recalculates. While the template is in use, mouse and keyboard input is forwarded to
 * the HTML context, and the painter also resolves child controls, values and images for the
 * template through the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Skins.XtraForm;
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.DirectXForm.Html;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.DirectXForm.Painter {
	/// <summary>
	/// Acts as the HTML client that supplies the root element and field data, as the host that
	/// resolves form controls by name, and as the graphics-info owner that supplies DPI scaling and
	/// the DirectX client.
	/// </summary>
	public class DirectXFormPainterBase : FormPainter, IDxHtmlClient, IDxHtmlControlHost, IGraphicsInfoOwner {
		/// <summary>
		/// Created on first access through HtmlBoundsProvider; holds the rectangles measured from
		/// the last HTML layout.
		/// </summary>
		FormHtmlElementBoundsProvider htmlBoundsProvider;
		/// <summary>
		/// Set by CheckEmptyArea and consumed by DrawFrameNC. The companion flag below is never
		/// cleared here, so the forced rebuild it triggers runs at most once per painter.
		/// </summary>
		bool queryTransparentFormHtmlTemplateUpdate;
		bool transparentFormHtmlTemplateUpdated;
		DirectXFormHtmlContext htmlContext;
		protected internal DxHtmlRootElement RootHtmlElement { get; set; }
		List<DxHtmlControlWrapper> htmlControls;
		/// <summary>
		/// Starts true so the first DrawHtml performs a layout before drawing.
		/// </summary>
		bool isDirtyHtml = true;
		CssParser customParser = new CssParser();
		/// <summary>
		/// Ids disabled through SetEnabledState; reapplied on every layout pass so the state
		/// survives a rebuilt root element.
		/// </summary>
		HashSet<string> disabledElementsQueue = new HashSet<string>();

		public DirectXFormPainterBase(DirectXFormBase form, ISkinProvider lf)
			: base(form, lf) {
		}
		protected override SkinPaddingEdges GetNCMargins() { return SkinPaddingEdges.Empty; }
		protected override SkinPaddingEdges GetNCZoomedMargins() { return SkinPaddingEdges.Empty; }
		/// <summary>
		/// Returns null while no root element has been built.
		/// </summary>
		public DxHtmlHitInfo CalcHitInfo(Point location) {
			return RootHtmlElement?.CalcHitInfo(location);
		}
		/// <summary>
		/// In the designer the parent's BackColor is used, or Window when there is no parent.
		/// Without DirectX the fill is Window; otherwise the clear uses Transparent, so no opaque
		/// fill sits under the template.
		/// </summary>
		Color GetBackColor() {
			if(Form.DesignModeCore) {
				if(Form.Parent != null) return Form.Parent.BackColor;
				return SystemColors.Window;
			}
			if(Form.DirectXProvider.Enabled == false)
				return SystemColors.Window;
			return Color.Transparent;
		}
		/// <summary>
		/// The skin path draws the background and borders first, then buttons, icon and text, so
		/// later parts paint over the frame.
		/// </summary>
		public virtual void Draw(GraphicsCache cache) {
			if(UseHtmlTemplate) {
				cache.Clear(GetBackColor());
				DrawHtml(cache);
			}
			else {
				DrawFormFrame(cache);
				DrawButtons(cache, false);
				DrawIcon(cache);
				DrawText(cache);
			}
		}
		protected internal void DrawFormFrame(GraphicsCache cache) {
			DrawBackground(cache);
			DrawBorders(cache, false);
		}
		/// <summary>
		/// Draws nothing for empty text or empty bounds. HTML drawing is also chosen when the
		/// template is invalid, so the warning markup appended by GetTextCore is rendered as
		/// markup.
		/// </summary>
		protected internal void DrawText(GraphicsCache cache, Rectangle bounds) {
			string text = Text;
			if(string.IsNullOrEmpty(text) || bounds.IsEmpty)
				return;
			using(AppearanceObject appear = GetTextAppearance()) {
				if(AllowHtmlDraw)
					DrawHtmlTextCore(cache, appear, bounds);
				else DrawTextCore(cache, text, appear, bounds);
			}
		}
		protected internal AppearanceObject GetTextAppearanceCore() { return GetTextAppearance(); }
		/// <summary>
		/// The guard checks the painter's computed IconBounds, while drawing uses the bounds passed
		/// by the caller.
		/// </summary>
		protected internal void DrawIcon(GraphicsCache cache, Rectangle bounds) {
			Icon icon = GetIcon();
			if(IconBounds.IsEmpty || icon == null)
				return;
			DrawIconCore(cache, bounds, icon);
		}
		protected internal Size GetIconSizeCore() { return GetIconScaledSize(); }
		/// <summary>
		/// With a template, the caption spans from the frame top to the content top; for example,
		/// frame Y 0 and content Y 32 give a height of 32. When maximized, the top is first raised
		/// by the bottom border thickness (frame.Bottom - content.Bottom, say 8), giving Y -8 and
		/// height 40.
		/// </summary>
		protected override SkinElementInfo GetCaptionInfo() {
			SkinElementInfo info = base.GetCaptionInfo();
			if(UseHtmlTemplate) {
				Rectangle frame = HtmlBoundsProvider.Frame;
				if(IsZoomed)
					frame.Y -= (HtmlBoundsProvider.Frame.Bottom - HtmlBoundsProvider.Content.Bottom);
				Rectangle bounds = new Rectangle(frame.X, frame.Y, frame.Width, HtmlBoundsProvider.Content.Y - frame.Y);
				info.Bounds = bounds;
			}
			return info;
		}
		/// <summary>
		/// With a template, the left, right and bottom strips are replaced by the gaps between
		/// frame and content, and the top strip is kept. For example, frame X 0 and width 800 with
		/// content X 8 and right edge 792 give a left strip of width 8 and a right strip at X 792
		/// with width 8.
		/// </summary>
		protected override void DrawBordersCore(GraphicsCache cache, Rectangle leftFrame, Rectangle topFrame, Rectangle rightFrame, Rectangle bottomFrame, bool doubleBuffer) {
			if(UseHtmlTemplate) {
				Rectangle frame = HtmlBoundsProvider.Frame;
				Rectangle content = HtmlBoundsProvider.Content;
				leftFrame.X = frame.X;
				leftFrame.Width = content.X - frame.X;
				rightFrame.X = content.Right;
				rightFrame.Width = frame.Right - content.Right;
				bottomFrame.Y = content.Bottom;
				bottomFrame.Height = frame.Bottom - content.Bottom;
				bottomFrame.X = frame.X;
				bottomFrame.Width = frame.Width;
			}
			base.DrawBordersCore(cache, leftFrame, topFrame, rightFrame, bottomFrame, doubleBuffer);
		}
		/// <summary>
		/// Returns the size of the first button of that kind, or Empty when the form has no such
		/// button.
		/// </summary>
		public Size GetButtonSize(FormCaptionButtonKind kind) {
			foreach(FormCaptionButton button in Buttons)
				if(kind == button.Kind) return button.Bounds.Size;
			return Size.Empty;
		}
		/// <summary>
		/// Stores the given bounds and state on the matched button before drawing, so they remain
		/// on it afterwards; returns false when no button of that kind exists.
		/// </summary>
		public bool DrawButton(GraphicsCache cache, FormCaptionButtonKind kind, ObjectState state, Rectangle bounds) {
			foreach(FormCaptionButton button in Buttons)
				if(kind == button.Kind) {
					button.Bounds = bounds;
					button.State = state;
					DrawButtonCore(cache, button);
					return true;
				}
			return false;
		}
		protected override int GetIconLeftMargin() {
			return GetIconLeftMarginCore(Margins);
		}
		/// <summary>
		/// Takes the margins as a parameter so UpdateRootElementMargins can pass the base skin
		/// margins instead of Margins. When maximized, the zoomed left margin replaces the given
		/// one.
		/// </summary>
		int GetIconLeftMarginCore(SkinPaddingEdges margin) {
			int res = base.GetIconLeftMargin();
			if(IsZoomed)
				res += GetZoomedMarginsCore(true).Left;
			else
				res += margin.Left;
			return res;
		}
		/// <summary>
		/// With an invalid template, the red bold warning is appended to either the combined MDI
		/// caption or the owner's text; AllowHtmlDraw is forced on in that state so the tags are
		/// interpreted.
		/// </summary>
		protected override string GetTextCore() {
			if(HasInvalidHtmlTemplate)
				return ((XtraFormOwner != null && XtraFormOwner.ShowMdiChildCaptionInParentTitle)
					? GetMdiCombinedCaption()
					: Owner.Text) + InvalidTemplateText;
			return base.GetTextCore();
		}
		static readonly string InvalidTemplateText = " <b><color=red>(Invalid HtmlTemplate)</color></b>";
		protected override bool AllowHtmlDraw { get { return base.AllowHtmlDraw || HasInvalidHtmlTemplate; } }
		public virtual bool UseHtmlTemplate { get; private set; }
		protected internal bool HasInvalidHtmlTemplate { get; private set; }
		protected internal bool UseAutoHeightTemplate { get; private set; }
		protected internal bool UseAutoWidthTemplate { get; private set; }
		/// <summary>
		/// HTML margins come from the distances between the laid-out content rectangle and the root
		/// element's edges.
		/// </summary>
		protected override SkinPaddingEdges GetMargins() {
			if(UseHtmlTemplate) {
				return GetHtmlSkinPaddingEdges();
			}
			else return base.GetMargins();
		}
		/// <summary>
		/// The getter reports the container control's size when one exists. The setter grows the
		/// requested size by the container padding's Width and Height; for example, 400x300 with
		/// padding Width 16 and Height 40 becomes 416x340 before it is passed to the base.
		/// </summary>
		public override Size RealClientSize {
			get {
				DirectXFormContainerControl realClient = Form?.ContainerControl;
				if(realClient != null) {
					return realClient.Size;
				}
				return base.RealClientSize;
			}
			set {
				SkinPaddingEdges padding = GetContainerPadding();
				value.Width += padding.Width;
				value.Height += padding.Height;
				base.RealClientSize = value;
			}
		}
		/// <summary>
		/// When non-client drawing is allowed, marks layout dirty and repaints before the base
		/// handles the resize.
		/// </summary>
		protected override bool WMSize(ref Message msg) {
			if(IsAllowNCDraw) {
				SetDirty();
				Form.Invalidate();
			}
			return base.WMSize(ref msg);
		}
		/// <summary>
		/// Marks the HTML dirty so the icon element is laid out again on the next draw.
		/// </summary>
		protected override void OnSetIcon(Message msg) {
			base.OnSetIcon(msg);
			SetHtmlDirty();
		}
		protected internal FormHtmlElementBoundsProvider HtmlBoundsProvider {
			get {
				if(htmlBoundsProvider == null)
					htmlBoundsProvider = new FormHtmlElementBoundsProvider();
				return htmlBoundsProvider;
			}
		}
		/// <summary>
		/// Length of the corner resize zones in unscaled pixels; WMNCHitTestResizeCore scales it by
		/// ScaleFactorHorz.
		/// </summary>
		static readonly int ResizeAreaSize = 25;
		const int WM_PRINT = 0x0317;
		protected override bool CorrectImageInRTLMode() { return false; }
		protected override bool ShouldInvertCaptionContent() {
			return IsRightToLeftLayout;
		}
		/// <summary>
		/// In right-to-left layout the icon is mirrored so that its right edge sits
		/// GetIconLeftMargin from the form's right edge; for example, width 800, margin 10 and icon
		/// width 16 give X 774.
		/// </summary>
		protected override int CalcIconLocation(Rectangle captionBounds, Size iconSize, Rectangle restBounds) {
			if(IsRightToLeftLayout) {
				return Owner.Width - (GetIconLeftMargin() + iconSize.Width);
			}
			return base.CalcIconLocation(captionBounds, iconSize, restBounds);
		}
		/// <summary>
		/// In right-to-left layout the text area is trimmed so it ends IconToCaptionIndent before
		/// the icon; for example, icon X 774 and indent 4 give maxRight 770, so a rest rectangle
		/// ending at 790 loses 20 pixels of width.
		/// </summary>
		protected override Rectangle CalcTextBounds(Rectangle restBounds) {
			if(IsRightToLeftLayout) {
				int maxRight = IconBounds.X - IconToCaptionIndent;
				if(maxRight < restBounds.Right)
					restBounds.Width -= restBounds.Right - maxRight;
				return restBounds;
			}
			return base.CalcTextBounds(restBounds);
		}
		/// <summary>
		/// Relayout is requested only when the activation state actually changes and the frame has
		/// a shadow. CheckFrameShadow keeps HasShadow set for an inactive top-level form even after
		/// disposing its shadow objects, so reactivation also triggers an update.
		/// </summary>
		protected override bool NCActivate(ref Message msg) {
			if(UseHtmlTemplate && HtmlBoundsProvider.HasShadow && IsWindowActive != (msg.WParam != IntPtr.Zero))
				UpdateHtmlTemplate();
			return base.NCActivate(ref msg);
		}
		/// <summary>
		/// The HTML path converts the pointer to form coordinates and mirrors X in right-to-left
		/// layout. It tests the icon first, then close, help, minimize and maximize; any other
		/// point is resolved as client, then caption (which overrides client), then resize borders.
		/// A point left as HTNOWHERE but still inside the frame counts as client.
		/// </summary>
		protected override void WMNCHitTest(ref Message msg) {
			if(!UseHtmlTemplate) {
				base.WMNCHitTest(ref msg);
				return;
			}
			Point pointer = PointToFormBounds(msg.LParam);
			if(IsRightToLeftLayout) pointer.X = Owner.Width - pointer.X;
			int ht = 0;
			Rectangle clientBounds = Owner.ClientRectangle;
			// The client rectangle is moved below the caption and right of the left frame strip.
			clientBounds.Offset(FrameLeft.Width, CaptionBounds.Bottom);
			FormHtmlElementBoundsProvider fr = HtmlBoundsProvider;
			if(fr.Icon.Contains(pointer)) {
				ht = HTSYSMENU;
			}
			else if(fr.Close.Contains(pointer)) {
				ht = HTCLOSE;
			}
			else if(fr.Help.Contains(pointer)) {
				ht = HTHELP;
			}
			else if(fr.Minimize.Contains(pointer)) {
				ht = HTMINBUTTON;
			}
			else if(fr.Maximize.Contains(pointer)) {
				ht = HTMAXBUTTON;
			}
			else {
				if(clientBounds.Contains(pointer))
					ht = HTCLIENT;
				if(Rectangle.Intersect(HtmlBoundsProvider.Frame, CaptionBounds).Contains(pointer))
					ht = HTCAPTION;
				ht = WMNCHitTestResize(pointer, ht);
				if(ht == HTNOWHERE) {
					if(HtmlBoundsProvider.Frame.Contains(pointer))
						ht = HTCLIENT;
				}
			}
			msg.Result = new IntPtr(ht);
		}
		/// <summary>
		/// Button hits, and every hit when resizing is disabled, pass through unchanged. On the
		/// skin path, a top strip thinner than 2 pixels gets height 3 - h (0 becomes 3, 1 becomes
		/// 2), and a thin bottom strip grows 2 pixels upward. The side strips then span from the
		/// top strip down to the bottom strip's bottom edge.
		/// </summary>
		public override int WMNCHitTestResize(Point p, int hitTest) {
			if(!AllowResize || hitTest == HTCLOSE || hitTest == HTMINBUTTON || hitTest == HTMAXBUTTON || hitTest == HTMAXBUTTON || hitTest == HTHELP) return hitTest;
			if(UseHtmlTemplate)
				return WMNCHitTestResizeCore(p, HtmlBoundsProvider.LeftBorder, HtmlBoundsProvider.TopBorder, HtmlBoundsProvider.RightBorder, htmlBoundsProvider.BottomBorder, hitTest);
			else {
				Rectangle leftf = FrameLeft;
				Rectangle bottomf = FrameBottom;
				Rectangle topf = FrameTop;
				Rectangle rightf = FrameRight;
				if(topf.Height < 2) topf.Height = 3 - topf.Height;
				if(bottomf.Height < 2) { bottomf.Height += 2; bottomf.Y -= 2; }
				leftf.Y = rightf.Y = topf.Y;
				leftf.Height = rightf.Height = bottomf.Bottom - topf.Y;
				return WMNCHitTestResizeCore(p, leftf, topf, rightf, bottomf, hitTest);
			}
		}
		/// <summary>
		/// Each direction is resizable until the template is ready, and afterwards only when the
		/// template's size in that direction is automatic. Corner zones are tested only when both
		/// directions are resizable and reach resizeWidth into the neighbouring border; at a scale
		/// factor of 1.5 that is (int)37.5 = 37 pixels. Left and right codes are swapped in
		/// right-to-left layout because the caller mirrored X.
		/// </summary>
		int WMNCHitTestResizeCore(Point p, Rectangle leftFrame, Rectangle topFrame, Rectangle rightFrame, Rectangle bottomFrame, int hitTest) {
			int resizeWidth = (int)(ResizeAreaSize * ScaleFactorHorz);

			bool horizResize = !IsHtmlTemplateReady || UseAutoWidthTemplate,
				vertResize = !IsHtmlTemplateReady || UseAutoHeightTemplate;
			bool isLeft = leftFrame.Contains(p),
				isRight = rightFrame.Contains(p),
				isTop = topFrame.Contains(p),
				isBottom = bottomFrame.Contains(p);
			if(horizResize && vertResize) {
				if(isBottom || isLeft) {
					Rectangle r = Rectangle.FromLTRB(leftFrame.X, bottomFrame.Y - resizeWidth, leftFrame.Right + resizeWidth, bottomFrame.Bottom);
					if(r.Contains(p)) return !IsRightToLeftLayout ? HTBOTTOMLEFT : HTBOTTOMRIGHT;
				}
				if(isBottom || isRight) {
					Rectangle r = Rectangle.FromLTRB(rightFrame.X - resizeWidth, bottomFrame.Y - resizeWidth, rightFrame.Right, bottomFrame.Bottom);
					if(r.Contains(p)) return !IsRightToLeftLayout ? HTBOTTOMRIGHT : HTBOTTOMLEFT;
				}
				if(isTop || isLeft) {
					Rectangle r = new Rectangle(leftFrame.X, topFrame.Y, leftFrame.Right + resizeWidth, topFrame.Bottom + resizeWidth);
					if(r.Contains(p)) return !IsRightToLeftLayout ? HTTOPLEFT : HTTOPRIGHT;
				}
				if(isTop || isRight) {
					Rectangle r = new Rectangle(rightFrame.X - resizeWidth, topFrame.Y, rightFrame.Right, topFrame.Bottom + resizeWidth);
					if(r.Contains(p)) return !IsRightToLeftLayout ? HTTOPRIGHT : HTTOPLEFT;
				}
			}
			if(vertResize) {
				// The top edge is not offered for resizing while the form is maximized.
				if(isTop && !IsXtraFormMaximized) return HTTOP;
				if(isBottom) return HTBOTTOM;
			}
			if(horizResize) {
				if(isLeft) return !IsRightToLeftLayout ? HTLEFT : HTRIGHT;
				if(isRight) return !IsRightToLeftLayout ? HTRIGHT : HTLEFT;
			}
			return hitTest;
		}
		/// <summary>
		/// Returns None when the point lies outside every template button rectangle.
		/// </summary>
		FormCaptionButtonKind GetButtonKind(Point location) {
			FormHtmlElementBoundsProvider fr = HtmlBoundsProvider;
			if(fr.Close.Contains(location))
				return FormCaptionButtonKind.Close;
			if(fr.Minimize.Contains(location))
				return FormCaptionButtonKind.Minimize;
			if(fr.Maximize.Contains(location))
				return FormCaptionButtonKind.Maximize;
			if(fr.Help.Contains(location))
				return FormCaptionButtonKind.Help;
			return FormCaptionButtonKind.None;
		}
		/// <summary>
		/// Creates DXMouseEventArgs so HTML handlers can set Handled; OnHtmlContextMouseDown and
		/// OnHtmlContextMouseUp cast to that type to read it.
		/// </summary>
		protected override MouseEventArgs CreateMouseArgs(MouseButtons button, int clicks, int x, int y, int delta) {
			return new DXMouseEventArgs(button, clicks, x, y, delta);
		}
		/// <summary>
		/// A press on a template button records PressedButton and captures the mouse if button
		/// messages are allowed. The event still goes to the HTML context, but it is reported as
		/// handled regardless of what the context does.
		/// </summary>
		protected override bool OnCaptionButtonMouseDown(MouseEventArgs e) {
			if(!UseHtmlTemplate)
				return base.OnCaptionButtonMouseDown(e);
			FormCaptionButtonKind kind = GetButtonKind(e.Location);
			if(kind != FormCaptionButtonKind.None) {
				PressedButton = kind;
				if(IsAllowButtonMessages) NativeMethods.SetCapture(Handle);
				OnHtmlContextMouseDown(e);
				return true;
			}
			return OnHtmlContextMouseDown(e);
		}
		protected internal bool OnHtmlContextMouseDown(MouseEventArgs e) {
			DxHtmlContext.OnMouseDown(RootHtmlElement, e);
			return ((DXMouseEventArgs)e).Handled;
		}
		protected internal bool OnHtmlContextMouseUp(MouseEventArgs e) {
			DxHtmlContext.OnMouseUp(RootHtmlElement, e);
			return ((DXMouseEventArgs)e).Handled;
		}
		protected internal void OnHtmlContextMouseMove(MouseEventArgs e) {
			DxHtmlContext.OnMouseMove(RootHtmlElement, e);
		}
		protected internal void OnHtmlContextMouseLeave() {
			DxHtmlContext.OnMouseLeave();
		}
		/// <summary>
		/// Only Tab and Shift+Tab are consumed, and only while the template is in use; they reach
		/// the template as key-down events.
		/// </summary>
		public bool ProcessDialogKey(Keys keyData) {
			if(!UseHtmlTemplate) return false;
			switch(keyData) {
				case Keys.Tab:
				case Keys.Tab | Keys.Shift:
					DxHtmlContext.OnKeyDown(RootHtmlElement, new KeyEventArgs(keyData));
					return true;
			}
			return false;
		}
		public override bool OnMouseMove(MouseEventArgs e) {
			if(UseHtmlTemplate)
				OnHtmlContextMouseMove(e);
			return base.OnMouseMove(e);
		}
		public virtual void OnKeyDown(KeyEventArgs e) {
			if(UseHtmlTemplate)
				DxHtmlContext.OnKeyDown(RootHtmlElement, e);
		}
		public virtual void OnKeyPress(KeyPressEventArgs e) {
			if(UseHtmlTemplate)
				DxHtmlContext.OnKeyPress(RootHtmlElement, e);
		}
		public virtual void OnKeyUp(KeyEventArgs e) {
			if(UseHtmlTemplate)
				DxHtmlContext.OnKeyUp(RootHtmlElement, e);
		}
		/// <summary>
		/// PressedButton is cleared before dispatch. The button action fires only for a left-button
		/// release over the same button that was pressed; a release with no pending press goes to
		/// the HTML context alone.
		/// </summary>
		public override bool OnMouseUp(MouseEventArgs e) {
			if(!UseHtmlTemplate)
				return base.OnMouseUp(e);
			FormCaptionButtonKind location = GetButtonKind(e.Location);
			FormCaptionButtonKind pressed = PressedButton;
			PressedButton = FormCaptionButtonKind.None;
			if(pressed == FormCaptionButtonKind.None)
				return OnHtmlContextMouseUp(e);
			if(IsAllowButtonMessages) NativeMethods.ReleaseCapture();
			if(location != FormCaptionButtonKind.None && location == pressed && e.Button == MouseButtons.Left)
				OnClick(e, FormCaptionButton.GetAction(Handle, location));
			OnHtmlContextMouseUp(e);
			return true;
		}
		public override void OnMouseLeave() {
			base.OnMouseLeave();
			if(UseHtmlTemplate) OnHtmlContextMouseLeave();
		}
		public DirectXFormBase Form { get { return (DirectXFormBase)Owner; } }
		/// <summary>
		/// A pending transparent-template update rebuilds the template and container bounds once.
		/// WM_PRINT goes to the base painter. In the designer the caption is painted into a
		/// buffered surface on the window DC, which is released in finally; otherwise the form is
		/// invalidated so its own paint draws the frame.
		/// </summary>
		protected override void DrawFrameNC(Message msg, bool drawBorders) {
			if(queryTransparentFormHtmlTemplateUpdate) {
				if(!transparentFormHtmlTemplateUpdated) {
					ForceUpdateHtmlTemplate();
					Form.UpdateContainerBounds(false);
					transparentFormHtmlTemplateUpdated = true;
				}
				queryTransparentFormHtmlTemplateUpdate = false;
			}
			if(msg.Msg == WM_PRINT) {
				base.DrawFrameNC(msg, drawBorders);
				return;
			}
			if(IsSuspendRedraw || !IsAllowNCDraw || Form == null)
				return;
			Rectangle bounds = GetCaptionDrawBounds();
			if(Form.DesignModeCore && bounds.Width > 0 && bounds.Height > 0) {
				IntPtr hdc = GetDC(msg);
				if(hdc == IntPtr.Zero) return;
				try {
					using(Graphics gr = Graphics.FromHdc(hdc)) {
						using(var g = XtraBufferedGraphicsManager.Current.Allocate(gr, bounds)) {
							Form.OnPaintCore(g.Graphics, true);
							g.Render();
						}
					}
				}
				finally {
					NativeMethods.ReleaseDC(Handle, hdc);
				}
			}
			else {
				Form.Invalidate();
			}
		}

		/// <summary>
		/// Dropping the root element makes CheckReady call ValidateHtmlTemplate, which parses the
		/// template again before layout.
		/// </summary>
		protected internal void ForceUpdateHtmlTemplate() {
			if(!UseHtmlTemplate) return;
			IsReady = false;
			RootHtmlElement = null;
			UpdateHtmlTemplate();
			CheckReady();
		}
		/// <summary>
		/// The order matters: validation creates the root element through IsCorrectHtmlTemplate
		/// before CheckHtml lays it out.
		/// </summary>
		protected override void CheckReady() {
			if(!IsReady) {
				if(RootHtmlElement == null) {
					ValidateHtmlTemplate();
				}
				if(UseHtmlTemplate) CheckHtml();
				base.CheckReady();
			}
		}
		public void SetHtmlDirty() { isDirtyHtml = true; }
		protected override GraphicsInfo CreateGraphicsInfo() { return new ControlGraphicsInfo(this); }
		/// <summary>
		/// Lays the template out on a temporary graphics cache at the form's DPI, released in
		/// finally, then caches the bounds and marks the template ready.
		/// </summary>
		internal void CheckHtml() {
			GInfo.AddGraphicsCache(null, Form.ScaleDPI);
			try {
				CalcHtmlTemplate(GInfo.Cache);
			}
			finally {
				GInfo.ReleaseGraphics();
			}
			PrepareHtmlElementBounds();
		}
		protected virtual FormHtmlGraphicsCache CreateHtmlGraphicsCache(GraphicsCache cache, DirectXFormPainterBase painter, CYMENEX.LookAndFeel.UserLookAndFeel lf) { return new FormHtmlGraphicsCache(cache, painter, lf); }
		/// <summary>
		/// Relayout runs only when the HTML is dirty; otherwise the root element from an earlier
		/// layout is drawn as it stands.
		/// </summary>
		public void DrawHtml(GraphicsCache cache) {
			if(isDirtyHtml) CalcHtmlTemplate(cache);
			using(FormHtmlGraphicsCache htmlGraphicsCache = CreateHtmlGraphicsCache(cache, this, Form.LookAndFeel)) {
				RootHtmlElement.Draw(htmlGraphicsCache);
			}
		}
		/// <summary>
		/// The first pass uses the owner's size and settles the auto-size flags. When maximized, a
		/// second pass grows the size by the template margins minus the zoomed margins and shifts
		/// the origin so the borders fall outside the window; for example, margins Left 8 and Top
		/// 32 with zoomed Left 0 and Top 24 give offset (-8, -8).
		/// </summary>
		void CalcHtmlTemplate(GraphicsCache cache) {
			Size clientSize = Owner.Size;
			InitHtmlTemplate();
			using(FormHtmlGraphicsCache htmlGraphicsCache = CreateHtmlGraphicsCache(cache, this, Form.LookAndFeel)) {
				CalcHtmlTemplateCore(htmlGraphicsCache, clientSize, Point.Empty);
				CheckHtmlAutoSize();
				if(IsZoomed) {
					SkinPaddingEdges margins = GetHtmlMarginsCore(true);
					SkinPaddingEdges zoomedMargins = GetZoomedMarginsCore(true);
					Size htmlsz = new Size(clientSize.Width + margins.Width - zoomedMargins.Width, clientSize.Height + margins.Height - zoomedMargins.Height);
					Point offs = new Point(-margins.Left + zoomedMargins.Left, -margins.Top + zoomedMargins.Top);
					CalcHtmlTemplateCore(htmlGraphicsCache, htmlsz, offs);
				}
			}
			isDirtyHtml = false;
		}
		/// <summary>
		/// Styles are applied first and the height is reduced by the root's bottom padding, then
		/// disabled ids are reapplied before Calc. Corner radii and shadow are adjusted after Calc
		/// because they act on the view info it produces.
		/// </summary>
		void CalcHtmlTemplateCore(GraphicsCacheDxHtmlWrapper htmlCache, Size size, Point offset) {
			DxHtmlElement frame = ((DxHtmlElement)RootHtmlElement).FindElementById("frame");
			int vertIndent;
			UpdateRootElementMargins(frame, out vertIndent);
			size.Height -= vertIndent;
			CheckEmptyArea(frame);
			if(disabledElementsQueue.Count > 0) {
				((DxHtmlElement)RootHtmlElement).ForEach((x) => { x.Disabled = true; }, (x) => { return disabledElementsQueue.Contains(x.Id); });
			}
			RootHtmlElement.Calc(htmlCache, offset, size, Form.Font, Form.ForeColor);
			HtmlBoundsProvider.UpdateRootContentBounds(RootHtmlElement, Form.ScaleDPI);
			HtmlBoundsProvider.UpdateButtonsBounds(RootHtmlElement);
			CheckHtmlCornerRadius(frame);
			CheckFrameShadow(frame);
		}
		/// <summary>
		/// Without transparency rendering, the frame's ancestors lose padding and margin so the
		/// frame fills the window, and DrawFrameNC is asked to rebuild once.
		/// </summary>
		protected virtual void CheckEmptyArea(DxHtmlElement frame) {
			if(!Form.IsHandleCreated || AllowTransparencyRendering) return;
			for(var parent = frame?.ParentElement; parent != null; parent = parent.ParentElement) {
				parent.Style.SetProperty("padding", "0px");
				parent.Style.SetProperty("margin", "0px");
			}
			queryTransparentFormHtmlTemplateUpdate = true;
		}
		/// <summary>
		/// Without transparency the shadow is turned off and disposed. An inactive top-level form
		/// keeps the HasShadow flag but has its shadow objects disposed, and an active form keeps
		/// both.
		/// </summary>
		void CheckFrameShadow(DxHtmlElement frame) {
			bool canHasShadow = frame != null ? frame.ViewInfo.HasShadow : false;
			if(!AllowTransparencyRendering) {
				HtmlBoundsProvider.SetHasShadow(false);
				if(canHasShadow) ResetShadow(frame);
				return;
			}
			if(Form.TopLevel && !IsWindowActive) {
				HtmlBoundsProvider.SetHasShadow(canHasShadow);
				if(canHasShadow) ResetShadow(frame);
				return;
			}
			HtmlBoundsProvider.SetHasShadow(canHasShadow);
		}
		/// <summary>
		/// Creates the root element only once. Both auto-size flags start true until
		/// CheckHtmlAutoSize reads the body style.
		/// </summary>
		void InitHtmlTemplate() {
			if(RootHtmlElement != null) return;
			RootHtmlElement = CreateHtmlInfo();
			UseAutoHeightTemplate = UseAutoWidthTemplate = true;
		}
		protected internal bool HasShadow { get { return HtmlBoundsProvider.HasShadow; } }
		void PrepareHtmlElementBounds() {
			HtmlBoundsProvider.UpdateRootContentBounds(RootHtmlElement, Form.ScaleDPI);
			HtmlBoundsProvider.UpdateButtonsBounds(RootHtmlElement);
			IsHtmlTemplateReady = true;
		}
		/// <summary>
		/// Returns false when the form has no template text; otherwise both the "frame" and
		/// "content" ids must exist. Once the template is ready the lookups are skipped, and the
		/// call creates the root element as a side effect.
		/// </summary>
		protected internal bool IsCorrectHtmlTemplate() {
			if(string.IsNullOrEmpty(Form.GetActualTemplate())) return false;
			InitHtmlTemplate();
			if(IsHtmlTemplateReady) return true;
			if(((DxHtmlElement)RootHtmlElement).FindElementById("frame") == null)
				return false;
			if(((DxHtmlElement)RootHtmlElement).FindElementById("content") == null)
				return false;
			return true;
		}
		/// <summary>
		/// Uses the base skin margins with the "noscaling" suffix so the values are not scaled
		/// again. The frame's top padding is 0 because the titlebar absorbs the top margin: when
		/// not maximized with Top 32 and Bottom 8, the titlebar gets padding-top 8 and height 24;
		/// when maximized its height is Top minus the zoomed top margin, with no padding.
		/// </summary>
		protected virtual void UpdateRootElementMargins(DxHtmlElement root, out int verticalIndent) {
			SkinPaddingEdges margins = base.GetMargins();
			bool isZoomed = IsZoomed;
			if(root is DxHtmlCustomElement) {
				CssStyle rootStyle = root.Style;
				var rootCssNoScaling = $"{0}noscaling {margins.Right}noscaling {margins.Bottom}noscaling {margins.Left}noscaling";
				rootStyle.SetProperty("padding", rootCssNoScaling);
				rootStyle.SetProperty("height", "100%");
				rootStyle.SetProperty("display", "flex");
				rootStyle.SetProperty("flex-direction", "column");
				verticalIndent = margins.Bottom;
			}
			else verticalIndent = 0;
			DxHtmlElement titlebar = ((DxHtmlElement)RootHtmlElement).FindElementById("titlebar");
			if(titlebar is DxHtmlCustomElement) {
				CssStyle capStyle = titlebar.Style;
				int height = isZoomed ? margins.Top - GetZoomedMarginsCore(true).Top : margins.Top;
				if(!isZoomed) {
					capStyle.SetProperty("padding", $"{margins.Bottom}noscaling 0noscaling 0noscaling 0noscaling");
					height -= margins.Bottom;
				}
				capStyle.SetProperty("height", $"{height}noscaling");
				capStyle.SetProperty("display", "flex");
				capStyle.SetProperty("flex-direction", "row");
				capStyle.SetProperty("align-content", "center");
			}
			// A caption flex-grow of 0.0001 lets a "bar" element take nearly all free space. The
			// caption gets the skin's left caption margin only when no "icon" element supplies the
			// indent.
			bool barExists = false, iconExists = false;
			DxHtmlElement bar = ((DxHtmlElement)RootHtmlElement).FindElementById("bar");
			if(bar is DxHtmlCustomElement) {
				bar.Style.SetProperty("flex-grow", "1");
				barExists = true;
			}
			DxHtmlElement icon = ((DxHtmlElement)RootHtmlElement).FindElementById("icon");
			if(icon is DxHtmlCustomElement) {
				icon.Style.SetProperty("padding", $"0noscaling 0noscaling 0noscaling {GetIconLeftMarginCore(margins)}noscaling");
				iconExists = true;
			}
			DxHtmlElement caption = ((DxHtmlElement)RootHtmlElement).FindElementById("text");
			if(caption is DxHtmlCustomElement) {
				if(!iconExists)
					caption.Style.SetProperty("margin", $"0noscaling 0noscaling 0noscaling {GetCaptionLeftMargin()}noscaling");
				caption.Style.SetProperty("flex-grow", barExists ? "0.0001" : "1");
			}
			DxHtmlElement body = ((DxHtmlElement)RootHtmlElement).FindElementById("content");
			if(body is DxHtmlCustomElement) {
				body.Style.SetProperty("flex-grow", "1");
			}
		}
		/// <summary>
		/// Reads the skin caption's left content margin under a temporary DPI change matching the
		/// form's scale; returns 0 when the skin has no caption element.
		/// </summary>
		protected int GetCaptionLeftMargin() {
			var captionElement = GetSkinCaption();
			if(captionElement == null)
				return 0;
			using(SafeForcedSkinElementDpiChange.Create(captionElement, XtraFormOwner?.ScaleDPI.ScaleFactorHorz, false)) {
				return captionElement.ContentMargins.Left;
			}
		}
		/// <summary>
		/// A fixed width or height on the body pins the form to the laid-out root size in that
		/// direction. When maximized, or when there is no body element, both directions stay
		/// automatic.
		/// </summary>
		protected virtual void CheckHtmlAutoSize() {
			if(!UseHtmlTemplate) return;
			DxHtmlElement body = ((DxHtmlElement)RootHtmlElement).GetElementsByTagName("body").FirstOrDefault();
			if(body != null && !IsZoomed) {
				UseAutoHeightTemplate = !IsFixedUnit(body.Style.Height);
				UseAutoWidthTemplate = !IsFixedUnit(body.Style.Width);
			} else UseAutoHeightTemplate = UseAutoWidthTemplate = true;
			if(!UseAutoWidthTemplate) Form.Width = RootHtmlElement.Size.Width;
			if(!UseAutoHeightTemplate) Form.Height = RootHtmlElement.Size.Height;
		}
		/// <summary>
		/// Once the template is ready, replaces each fixed dimension of the proposed size with the
		/// template's size and leaves automatic ones unchanged.
		/// </summary>
		protected internal Size CalcPreferredSizeCore(Size size) {
			if(IsHtmlTemplateReady) {
				if(!UseAutoWidthTemplate) size.Width = RootHtmlElement.Size.Width;
				if(!UseAutoHeightTemplate) size.Height = RootHtmlElement.Size.Height;
			}
			return size;
		}
		bool IsFixedUnit(CssUnit<CssUnitAuto> unit) {
			// Returns true for an explicit value that is not of the Auto unit type, and false when
			// the value is automatic or inherited.
			return unit.UnitType != CssUnitAuto.Auto && unit.ValueType != CssUnitValueType.Inherit;
		}
		protected internal bool IsHtmlTemplateReady { get; private set; }
		Padding GetMaximizedContentMargin() {
			return Form.ScaleDPI.ScalePadding(Form.MaximizedContentMargin);
		}
		/// <summary>
		/// Lays the template out on demand so the margins are never read from a template that has
		/// not been laid out.
		/// </summary>
		SkinPaddingEdges GetHtmlSkinPaddingEdges() {
			if(!IsHtmlTemplateReady) CheckHtml();
			return GetHtmlMarginsCore(false);
		}
		/// <summary>
		/// For a root of 800x600 with content at (8, 32) sized 784x560, the margins are 8, 32, 8,
		/// 8. When maximized, the top is measured from the frame's top instead, and every side is
		/// reduced by the scaled maximized content margin. Returns Empty while the content
		/// rectangle is empty.
		/// </summary>
		SkinPaddingEdges GetHtmlMarginsCore(bool isZoomed) {
			Size bounds = RootHtmlElement.Size;
			Rectangle content = HtmlBoundsProvider.Content;
			if(!content.IsEmpty) {
				int l = content.X;
				int t = content.Y;
				int r = bounds.Width - content.Right;
				int b = bounds.Height - content.Bottom;
				if(isZoomed) {
					Padding pad = GetMaximizedContentMargin();
					t = HtmlBoundsProvider.Frame.Y;
					t -= pad.Top;
					l -= pad.Left;
					r -= pad.Right;
					b -= pad.Bottom;
				}
				return new SkinPaddingEdges(l, t, r, b);
			}
			return SkinPaddingEdges.Empty;
		}
		/// <summary>
		/// When maximized with a template: the zoomed margins, plus the caption height (content top
		/// minus frame top) on top, plus the maximized content margin. When maximized without one,
		/// the zoomed sides are kept and the top becomes Margins.Top plus the unzoomed zoomed top.
		/// Otherwise the result is Margins.
		/// </summary>
		protected internal SkinPaddingEdges GetContainerPadding() {
			if(IsZoomed) {
				SkinPaddingEdges zoomedPadding = GetZoomedMarginsCore(true);
				if(UseHtmlTemplate) {
					zoomedPadding.Top += HtmlBoundsProvider.Content.Y - HtmlBoundsProvider.Frame.Y;
					zoomedPadding += new SkinPaddingEdges(GetMaximizedContentMargin());
					return zoomedPadding;
				}
				return new SkinPaddingEdges(zoomedPadding.Left, Margins.Top + GetZoomedMarginsCore(false).Top, zoomedPadding.Right, zoomedPadding.Bottom);
			}
			return Margins;
		}
		/// <summary>
		/// Parses the form's style sheet and has the HTML context build the root element, with this
		/// painter as its client.
		/// </summary>
		DxHtmlRootElement CreateHtmlInfo() {
			CssStyleSheet sheet = customParser.Parse(Form.GetActualStyles());
			return DxHtmlContext.Get(Form.GetActualTemplate(), sheet, this);
		}
		/// <summary>
		/// The queue keeps the state across rebuilt root elements; adding an id twice is harmless
		/// because the set ignores duplicates. If the element already exists, it is updated at once
		/// and only its bounds are repainted.
		/// </summary>
		internal void SetEnabledState(string elementID, bool isEnabled) {
			if(isEnabled)
				disabledElementsQueue.Remove(elementID);
			else
				disabledElementsQueue.Add(elementID);
			var el = ((DxHtmlElement)RootHtmlElement)?.FindElementById(elementID);
			if(el != null) {
				el.Disabled = !isEnabled;
				Owner.Invalidate(el.AbsoluteBounds);
			}
		}
		/// <summary>
		/// Rounded corners are removed when the form is maximized or transparency rendering is
		/// unavailable.
		/// </summary>
		void CheckHtmlCornerRadius(DxHtmlElement frame) {
			if(frame == null)
				return;
			if(Form.WindowState == FormWindowState.Maximized || !AllowTransparencyRendering) {
				frame.ViewInfo.CornerRadiuses.Clear();
			}
		}
		bool AllowTransparencyRendering { get { return Form.DirectXProvider.Enabled || Form.DesignModeCore; } }
		/// <summary>
		/// Disposes and clears the shadow on the frame and on every ancestor.
		/// </summary>
		void ResetShadow(DxHtmlElement frame) {
			for(; frame != null; frame = frame.ParentElement) {
				frame.ViewInfo.Shadow?.Dispose();
				frame.ViewInfo.Shadow = null;
			}
		}
		/// <summary>
		/// Keeps the root element and only forces a new layout and new measurements.
		/// </summary>
		public void UpdateHtmlTemplate() {
			UseAutoHeightTemplate = UseAutoWidthTemplate = true;
			IsHtmlTemplateReady = false;
			SetDirty();
			SetHtmlDirty();
		}
		/// <summary>
		/// Drops the root element so that ValidateHtmlTemplate parses the new template and decides
		/// again whether it is usable.
		/// </summary>
		protected internal void OnHtmlTemplateChanged() {
			RootHtmlElement = null;
			UpdateHtmlTemplate();
			ValidateHtmlTemplate();
		}
		/// <summary>
		/// A template counts as invalid when template text is set but fails the frame/content
		/// check.
		/// </summary>
		protected virtual void ValidateHtmlTemplate() {
			UseHtmlTemplate = IsCorrectHtmlTemplate();
			HasInvalidHtmlTemplate = !Form.HtmlTemplate.IsEmpty && !UseHtmlTemplate;
		}
		internal DirectXFormHtmlContext DxHtmlContext {
			get {
				if(htmlContext == null)
					htmlContext = CreateContext();
				return htmlContext;
			}
		}
		protected virtual DirectXFormHtmlContext CreateContext() { return new DirectXFormHtmlContext(Form); }
		DxHtmlRootElement IDxHtmlClient.Element { get { return RootHtmlElement; } }
		ScaleHelper IGraphicsInfoOwner.ScaleDPI { get { return Form?.ScaleDPI; } }
		IDirectXClient IGraphicsInfoOwner.DirectXClient { get { return Form; } }
		void IDxHtmlControlHost.Invalidate() {
			SetHtmlDirty();
			Form?.Invalidate();
		}
		/// <summary>
		/// Returns the cached wrapper first. Otherwise it searches only the form's direct Controls
		/// by exact, case-sensitive Name, then wraps and caches the match. Returns null for an
		/// empty name or no match.
		/// </summary>
		IDxHtmlControl IDxHtmlControlHost.GetControl(string controlName, string controlType) {
			if(string.IsNullOrEmpty(controlName))
				return null;
			if(htmlControls == null)
				htmlControls = new List<DxHtmlControlWrapper>();
			int controlsCount = htmlControls.Count;
			for(int i = 0; i < controlsCount; i++) {
				DxHtmlControlWrapper htmlControl = htmlControls[i];
				Control control = htmlControl.Control;
				if(control != null && string.Equals(controlName, control.Name))
					return htmlControl;
			}
			var formControls = Form.Controls;
			controlsCount = formControls.Count;
			for(int i = 0; i < controlsCount; i++) {
				Control control = formControls[i];
				if(string.Equals(controlName, control.Name)) {
					DxHtmlControlWrapper wrapper = new DxHtmlControlWrapper(control, this);
					htmlControls.Add(wrapper);
					return wrapper;
				}
			}
			return null;
		}
		/// <summary>
		/// Removes and disposes only the first wrapper whose control equals the given one.
		/// </summary>
		protected internal void RemoveHtmlControl(Control control) {
			if(htmlControls == null)
				return;
			int controlsCount = htmlControls.Count;
			for(int i = 0; i < controlsCount; i++) {
				DxHtmlControlWrapper htmlControl = htmlControls[i];
				if(object.Equals(htmlControl.Control, control)) {
					htmlControls.Remove(htmlControl);
					htmlControl.Dispose();
					return;
				}
			}
		}
		/// <summary>
		/// Field values, images and display text are all resolved by the form.
		/// </summary>
		object IDxHtmlClient.GetValue(string fieldName, DxHtmlElementBase element) {
			return Form.GetHtmlValue(fieldName, element);
		}
		object IDxHtmlClient.GetImage(string imageId, bool field, DxHtmlElementBase element) {
			return Form.GetHtmlImage(imageId, field, element);
		}
		string IDxHtmlClient.GetDisplayValue(string fieldName, DxHtmlElementBase element) {
			return Form.GetHtmlText(fieldName, element);
		}
	}
}
