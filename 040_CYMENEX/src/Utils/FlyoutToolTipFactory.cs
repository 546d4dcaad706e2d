/*
 * Shows tooltips inside a flyout panel rather than a plain tooltip window. A factory checks each
 * controller and creates either SuperToolTip-based view info and window, or custom-control
 * variants when the controller can show a custom flyout control. The window adapts IToolTipWindow
 * onto a ToolTipFlyoutPanel. Setting Visible to true opens either a beak form at Location or a
 * manually anchored popup, and painting, clicks and mouse moves go to ToolTipHelper or to the
 * current SuperToolTip. For custom content, the window docks the supplied control into the panel,
 * and a controller registered with the hook manager forwards clicks and raises MouseLeave once the
 * pointer leaves that control.
 */
namespace CYMENEX.Utils {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Security.Permissions;
	using CYMENEX.LookAndFeel;
	using CYMENEX.Utils.Text.Internal;
	using CYMENEX.Utils.Win;
	using CYMENEX.Utils.ViewInfo;
	using CYMENEX.Utils.Native;
	using CYMENEX.Utils.ToolTip.ViewInfo;
	using CYMENEX.Utils.Drawing;

	/// <summary>
	/// Both factory methods test the same CanShowCustomFlyoutControl condition, so a controller
	/// gets a matching view info and window pair: custom with custom, or SuperToolTip-based with
	/// SuperToolTip-based.
	/// </summary>
	class FlyoutToolTipFactory : ToolTipFactory {
		public override ToolTipViewInfoBase CreateViewInfo(ToolTipController controller) {
			if(controller.CanShowCustomFlyoutControl())
				return new CustomFlyoutToolTipViewInfo();
			return new FlyoutToolTipViewInfo(controller.CurrentSuperTip);
		}
		public override IToolTipWindow CreateWindow(ToolTipController controller) {
			if(controller.CanShowCustomFlyoutControl())
				return new CustomFlyoutToolTipWindow(controller.ActiveControl);
			return new FlyoutToolTipWindow(controller.ActiveControl);
		}
	}
	public class FlyoutToolTipViewInfo : ToolTipViewInfo {
		public FlyoutToolTipViewInfo() { }
		public FlyoutToolTipViewInfo(SuperToolTip superTooltip) : this() {
			this.SuperTooltip = superTooltip;
		}
		public override int OutOffHeight { get { return 0; } }
		public override int OutOffWidth { get { return 0; } }
		/// <summary>
		/// OriginalLocation is captured before the beak check, so it is recorded in both branches.
		/// With a beak, the cursor point is returned unchanged as the anchor instead of the base
		/// cursor-offset placement.
		/// </summary>
		protected override Point GetToolTipLocationByCursorPosition(Point cursorPosition) {
			OriginalLocation = Location;
			if(!ShowBeak) return base.GetToolTipLocationByCursorPosition(cursorPosition);
			return cursorPosition;
		}
		protected override AppearanceDefault GetDefAppearanceTextObject(UserLookAndFeel lookAndFeel) {
			return ToolTipHelper.GetDefaultAppearanceText(lookAndFeel, NativeToolTipTextColor, false);
		}
		protected override AppearanceDefault GetDefAppearanceTitleObject(UserLookAndFeel lookAndFeel) {
			return ToolTipHelper.GetDefaultAppearanceTitle(lookAndFeel, NativeToolTipTextColor, false);
		}
		public SuperToolTip SuperTooltip {
			get;
			private set;
		}
		/// <summary>
		/// True only when a SuperToolTip was passed in and IsNullOrEmpty rejects it as empty;
		/// otherwise every override falls back to plain-text base behaviour.
		/// </summary>
		private bool HasSuperTooltip { get { return !SuperToolTip.IsNullOrEmpty(SuperTooltip); } }
		/// <summary>
		/// With a super tooltip, the paint appearance is refreshed before CalcBounds runs, and the
		/// base calculation is skipped entirely.
		/// </summary>
		protected override void CalculateInternal(Size contentSize, Point cursorPosition, Rectangle objectBounds) {
			if(HasSuperTooltip) {
				UpdatePaintAppearance();
				CalcBounds(contentSize, cursorPosition, objectBounds);
				return;
			}
			base.CalculateInternal(contentSize, cursorPosition, objectBounds);
		}
		/// <summary>
		/// The result is whatever AdjustSize leaves in SuperTooltip.Bounds. Under the Skin style,
		/// contentSize is first converted, e.g. 200x80 goes through CalcSizeByContentSize before
		/// AdjustSize. Under any other style, or when contentSize is already empty, AdjustSize
		/// receives Size.Empty.
		/// </summary>
		protected override Size CalcBoundsSize(Size contentSize) {
			if(!HasSuperTooltip) return base.CalcBoundsSize(contentSize);
			Size textSize = SuperTooltip.LookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin ? contentSize : Size.Empty;
			if(textSize != Size.Empty)
				textSize = SuperTooltip.ViewInfo.CalcSizeByContentSize(textSize);
			SuperTooltip.AdjustSize(textSize);
			return SuperTooltip.Bounds.Size;
		}
	}
	/// <summary>
	/// Layout for a tooltip that hosts an arbitrary control. The bounds size is the control's
	/// current size, or empty when ShowArgs carries no FlyoutControl.
	/// </summary>
	public class CustomFlyoutToolTipViewInfo : ToolTipViewInfoBase {
		public CustomFlyoutToolTipViewInfo() { }
		protected override Size CalcBoundsSize(Size contentSize) {
			if(ShowArgs.FlyoutControl == null) return Size.Empty;
			return ShowArgs.FlyoutControl.Size;
		}
		/// <summary>
		/// When a beak is shown, the base location is passed through
		/// ToolTipHelper.AdjustToolTipLocation; without a beak it is used as is.
		/// </summary>
		protected override ToolTipLocation Location {
			get {
				if(!ShowArgs.ShowBeak) return base.Location;
				return ToolTipHelper.AdjustToolTipLocation(base.Location);
			}
		}
		protected override Point GetToolTipLocationByCursorPosition(Point cursorPosition) {
			OriginalLocation = Location;
			if(!ShowArgs.ShowBeak) return base.GetToolTipLocationByCursorPosition(cursorPosition);
			return cursorPosition;
		}
		/// <summary>
		/// With a beak, the anchor is the object's bottom-left corner; for bounds at X=10, Y=20
		/// with height 30 it is (10, 50).
		/// </summary>
		protected override Point GetToolTipLocationByBounds(Rectangle objectBounds) {
			if(!ShowArgs.ShowBeak) return base.GetToolTipLocationByBounds(objectBounds);
			return new Point(objectBounds.X, objectBounds.Bottom);
		}
	}
	/// <summary>
	/// Flyout panel that creates tooltip-specific beak and tool forms. CreateBeakPanelOptions
	/// supplies ToolTipBeakPanelOptions so that OptionsToolTipBeakPanel can cast to it; the "as"
	/// cast yields null for any other options type, and callers check for that.
	/// </summary>
	class ToolTipFlyoutPanel : FlyoutPanel {
		public ToolTipFlyoutPanel() {}
		public DefaultBoolean CloseOnClick { get; set; }
		protected override FlyoutPanelToolForm CreateFlyoutPanelBeakFormInstance(Control owner, FlyoutPanel content, BeakFlyoutPanelOptions beakOptions) {
			return new ToolTipFlyoutPanelBeakForm(owner, content, beakOptions);
		}
		protected override FlyoutPanelToolForm CreateToolFormCore(Control owner, FlyoutPanel content, FlyoutPanelOptions options) {
			return new ToolTipFlyoutPanelToolForm(owner, content, options);
		}
		protected override BeakPanelOptions CreateBeakPanelOptions() {
			return new ToolTipBeakPanelOptions(this);
		}
		internal ToolTipBeakPanelOptions OptionsToolTipBeakPanel { get { return OptionsBeakPanel as ToolTipBeakPanelOptions; } }
		/// <summary>
		/// Base processing runs first, then ToolTipHelper may adjust the hit-test result. Here only
		/// an explicit True counts as close-on-click; Default is treated like False.
		/// </summary>
		protected override void WndProc(ref Message msg) {
			base.WndProc(ref msg);						
			ToolTipHelper.ProcessHitTest(ref msg, CloseOnClick == DefaultBoolean.True);
		}
	}
	/// <summary>
	/// Beak form used for tooltips; it ignores Esc and applies a vertical cursor offset when the
	/// tooltip follows the cursor.
	/// </summary>
	class ToolTipFlyoutPanelBeakForm : FlyoutPanelBeakForm {
		public ToolTipFlyoutPanelBeakForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options) : base(owner, flyoutPanel, options) { }
		protected internal override bool ShouldCloseOnEsc { get { return false; } }
		private ToolTipFlyoutPanel FlyoutPanel { get { return base.FlyoutPanel as ToolTipFlyoutPanel; } }
		/// <summary>
		/// Object-anchored tooltips keep the base options. Otherwise, a top beak gets PointOffset.Y
		/// set to the DPI-scaled cursor height. A null tooltip options object also falls through,
		/// because null never equals Object.
		/// </summary>
		protected override void ApplyOptionsCore() {
			base.ApplyOptionsCore();
			if(FlyoutPanel.OptionsToolTipBeakPanel?.ToolTipAnchor == ToolTipAnchor.Object)
				return;
			Size cursorSize = ToolTipHelper.GetCursorSize(FlyoutPanel.ScaleDPI);
				if(BeakLocation == BeakPanelBeakLocation.Top)
					Options.PointOffset = new Point(0, cursorSize.Height);
		}
		/// <summary>
		/// Each nonzero offset is applied with a sign that depends on the beak side. For
		/// PointOffset (0, 20), a top beak moves the form 20 pixels down and a bottom beak moves it
		/// 20 up. X is added for a left beak and subtracted for any other side.
		/// </summary>
		protected internal override Point GetFormScreenLocation() {
			Point res = ViewInfo.GetFormLocation();
			if(Options.PointOffset.Y != 0) {
				int pointOffsetY = Options.PointOffset.Y * (BeakLocation == BeakPanelBeakLocation.Bottom ? -1 : 1);
				res.Offset(0, pointOffsetY);
			}
			if(Options.PointOffset.X != 0) {
				int pointOffsetX = Options.PointOffset.X * (BeakLocation == BeakPanelBeakLocation.Left ? 1 : -1);
				res.Offset(pointOffsetX, 0);
			}
			return res;
		}
		protected override void WndProc(ref Message msg) {
			base.WndProc(ref msg);
			ToolTipHelper.ProcessHitTest(ref msg, FlyoutPanel.CloseOnClick == DefaultBoolean.True);
		}
	}
	/// <summary>
	/// Tool form used for beak-less popups; it applies the same CloseOnClick hit-test handling as
	/// the panel and the beak form.
	/// </summary>
	class ToolTipFlyoutPanelToolForm : FlyoutPanelToolForm {
		public ToolTipFlyoutPanelToolForm(Control owner, FlyoutPanel flyoutPanel, FlyoutPanelOptions options) : base(owner, flyoutPanel, options) { }
		private ToolTipFlyoutPanel FlyoutPanel { get { return base.FlyoutPanel as ToolTipFlyoutPanel; } }
		protected override void WndProc(ref Message msg) {
			base.WndProc(ref msg);
			ToolTipHelper.ProcessHitTest(ref msg, FlyoutPanel.CloseOnClick == DefaultBoolean.True);
		}
	}
	/// <summary>
	/// Every IToolTipWindow member maps to the ToolTipFlyoutPanel created in the constructor.
	/// Controller is not set here and must be assigned before painting, showing or querying links,
	/// since most members read it.
	/// </summary>
	class FlyoutToolTipWindow : IToolTipWindow {
		Control owner;
		public FlyoutToolTipWindow(Control owner) {
			this.owner = owner;
			this.FlyoutPanel = CreateFlyoutPanel();
			SetUpFlyoutPanel();
		}
		Control Owner { get { return owner; } }
		/// <summary>
		/// Read from the controller on each access, so it always reflects the tooltip currently
		/// being shown.
		/// </summary>
		public SuperToolTip SuperTooltip { get { return Controller.CurrentSuperTip; } }
		bool HasSuperTooltip { get { return !SuperToolTip.IsNullOrEmpty(SuperTooltip); } }
		internal ToolTipFlyoutPanel FlyoutPanel { get; set; }
		ToolTipFlyoutPanel CreateFlyoutPanel() {
			return new ToolTipFlyoutPanel();
		}
		/// <summary>
		/// Shared with the derived window, so its Dispose can see whether cleanup has already
		/// started.
		/// </summary>
		protected bool isDisposing;
		/// <summary>
		/// RightToLeft is copied only when there is an owner. Paint and mouse handlers are attached
		/// here and detached in Dispose.
		/// </summary>
		void SetUpFlyoutPanel() {
			FlyoutPanel.OwnerControl = Owner;
			if(Owner != null) FlyoutPanel.RightToLeft = Owner.RightToLeft;
			SubscribeToMouseEvents();
			FlyoutPanel.Paint += new PaintEventHandler(OnPaint);
		}
		protected virtual void SubscribeToMouseEvents() {
			FlyoutPanel.MouseClick += OnMouseClick;
			FlyoutPanel.MouseMove += OnMouseMove;
			FlyoutPanel.MouseLeave += OnMouseLeave;
		}
		void OnMouseMove(object sender, MouseEventArgs e) {
			ToolTipHelper.ProcessMouseMove(this, e);
		}
		void OnMouseClick(object sender, MouseEventArgs e) {
			ToolTipHelper.ProcessMouseClick(this, e);
		}
		internal void OnMouseLeave(object sender, EventArgs e) {
			MouseLeave?.Invoke(sender, e);
		}
		/// <summary>
		/// A non-empty super tooltip paints itself with the current DPI scale unless custom content
		/// is shown; otherwise the Paint event is raised for the caller to draw.
		/// </summary>
		protected virtual void OnPaint(object sender, PaintEventArgs e) {
			if(HasSuperTooltip && !Controller.CanShowCustomFlyoutControl())
				SuperTooltip.OnPaint(this, e, Controller.CurrentShowArgs?.ScaleDPI);
			else Paint?.Invoke(sender, e);
		}
		[
		DefaultValue(null)
		]
		public event PaintEventHandler Paint;
		public event EventHandler MouseLeave;
		public ToolTipController Controller { get; set; }
		public DefaultBoolean CloseOnClick {
			get { return FlyoutPanel.CloseOnClick; }
			set { FlyoutPanel.CloseOnClick = value; }
		}
		public Font Font {
			get { return FlyoutPanel.Appearance.Font; }
			set { FlyoutPanel.Appearance.Font = value; }
		}
		public Color ForeColor {
			get { return FlyoutPanel.Appearance.ForeColor; }
			set { FlyoutPanel.Appearance.ForeColor = value; }
		}
		public Color BackColor {
			get { return FlyoutPanel.Appearance.BackColor; }
			set { FlyoutPanel.Appearance.BackColor = value; }
		}
		/// <summary>
		/// Only stored here; it is read when the window is shown, as the beak point or as the popup
		/// position.
		/// </summary>
		public Point Location { get; set; }
		public Size Size {
			get { return FlyoutPanel.Size; }
			set { FlyoutPanel.Size = value; }
		}
		/// <summary>
		/// Path and Region are ignored: the getters return null and the setters discard the value,
		/// because the flyout forms own the window shape.
		/// </summary>
		public System.Drawing.Drawing2D.GraphicsPath Path {
			get { return null; }
			set { }
		}
		public Region Region {
			get { return null; }
			set { }
		}
		/// <summary>
		/// Reports the panel's popup state. Setting true runs BeforeShow and then opens a beak form
		/// or a popup depending on the current show args; setting false calls Hide.
		/// </summary>
		public bool Visible {
			get { return FlyoutPanel.IsPopupOpen; }
			set {
				if(value) {
					BeforeShow();
					if(CanShowBeakForm()) {
						InitBeakForm();
						FlyoutPanel.ShowBeakForm(Location);
					}
					else {
						InitPopupForm();
						FlyoutPanel.ShowPopup();
					}
				}
				else Hide();
			}
		}
		/// <summary>
		/// Reads CurrentShowArgs without a null check, so show args must be set before showing.
		/// </summary>
		bool CanShowBeakForm() {
			return Controller.CurrentShowArgs.ShowBeak;
		}
		protected virtual void BeforeShow() {
		}
		/// <summary>
		/// The beak side is overwritten only when TryGetBeakLocation succeeds, so otherwise the
		/// previous side stays. Outer clicks do not close the form, and the tooltip options receive
		/// the anchor mode read later by ApplyOptionsCore.
		/// </summary>
		void InitBeakForm() {
			BeakPanelBeakLocation beakLocation;
			if(ToolTipHelper.TryGetBeakLocation(Controller.CurrentShowArgs, out beakLocation))
				FlyoutPanel.OptionsBeakPanel.BeakLocation = beakLocation;
			FlyoutPanel.OptionsBeakPanel.CloseOnOuterClick = false;
			if(FlyoutPanel.OptionsToolTipBeakPanel != null)
				FlyoutPanel.OptionsToolTipBeakPanel.ToolTipAnchor = Controller.CurrentShowArgs.ToolTipAnchor;
		}
		/// <summary>
		/// Location is held in screen coordinates and converted to owner client coordinates for the
		/// manual anchor; without an owner it is used unchanged.
		/// </summary>
		void InitPopupForm() {			
			FlyoutPanel.Options.AnimationType = PopupToolWindowAnimation.Fade;
			FlyoutPanel.Options.AnchorType = PopupToolWindowAnchor.Manual;
			FlyoutPanel.Options.Location = Owner != null ? Owner.PointToClient(Location) : Location;
			FlyoutPanel.Options.CloseOnOuterClick = false;
		}
		/// <summary>
		/// For a super tooltip, only items whose view info is ToolTipItemViewInfo are checked, and
		/// the first hyperlink found returns true. Without a super tooltip, the question goes to
		/// ToolTipHelper.
		/// </summary>
		public bool HasHyperlink {
			get {
				if(HasSuperTooltip) {
					foreach(BaseToolTipItem item in SuperTooltip.Items) {
						if(item.ViewInfo is ToolTipItemViewInfo && ((ToolTipItemViewInfo)item.ViewInfo).TextInfo.HasHyperlink)
							return true;
					}
					return false;
				}
				return ToolTipHelper.HasHyperlink(Controller);
			}
		}
		public bool IsDisposed { get { return FlyoutPanel.IsDisposed; } }
		/// <summary>
		/// Empty while hidden; otherwise the bounds of the form currently hosting the panel.
		/// Setting the bounds throws NotSupportedException.
		/// </summary>
		public Rectangle Bounds {
			get {
				if(!Visible) return Rectangle.Empty;
				return FlyoutPanel.FlyoutPanelState.Form.Bounds;
			}
			set { throw new NotSupportedException(); }
		}
		public Cursor Cursor {
			get { return FlyoutPanel.Cursor; }
			set { FlyoutPanel.Cursor = value; }
		}
		/// <summary>
		/// Same scan as HasHyperlink: true if any text item allows HTML, else the controller's view
		/// info decides.
		/// </summary>
		public bool AllowHtmlText {
			get {
				if(HasSuperTooltip) {
					foreach(BaseToolTipItem item in SuperTooltip.Items) {
						if(item.ViewInfo is ToolTipItemViewInfo && ((ToolTipItemViewInfo)item.ViewInfo).GetAllowHtmlText())
							return true;
					}
					return false;
				}
				return Controller.ViewInfo.AllowHtmlText;
			}
		}
		/// <summary>
		/// These four members do nothing; redrawing and shaping are left to the flyout panel and
		/// its forms.
		/// </summary>
		public void Invalidate() { }
		public void Update() { }
		public void DrawBackground(GraphicsCache cache, AppearanceObject appearance) { }
		public void UpdateRegion() { }
		/// <summary>
		/// Items are searched in order and the first non-null link wins; without a super tooltip
		/// the search goes to ToolTipHelper.
		/// </summary>
		public StringBlock GetLinkByMouse(Point pt) {
			if(HasSuperTooltip) {
				foreach(BaseToolTipItem item in SuperTooltip.Items) {
					if(item.ViewInfo is ToolTipItemViewInfo) {
						StringBlock block = ((ToolTipItemViewInfo)item.ViewInfo).TextInfo.GetLinkByPoint(pt);
						if(block != null) return block;
					}
				}
				return null;
			}
			return ToolTipHelper.GetLinkByMouse(Controller, pt);
		}
		public void Show() {
			Visible = true;
		}
		public void Hide() {
			FlyoutPanel.HideBeakForm(true);
		}
		/// <summary>
		/// The isDisposing guard makes repeated calls skip cleanup. The form is hidden before the
		/// panel's controls are cleared and its handlers detached, and then the panel is disposed
		/// and released.
		/// </summary>
		public virtual void Dispose() {
			if(!isDisposing) {
				isDisposing = true;
				if(FlyoutPanel != null && !FlyoutPanel.IsDisposed) {
					Hide();
					FlyoutPanel.Controls.Clear();
					UnsubscribeFromMouseEvents();
					FlyoutPanel.Paint -= new PaintEventHandler(OnPaint);
					FlyoutPanel.Dispose();
					FlyoutPanel = null;
				}
				owner = null;
			}
			GC.SuppressFinalize(this);
		}
		protected virtual void UnsubscribeFromMouseEvents() {
			FlyoutPanel.MouseClick -= OnMouseClick;
			FlyoutPanel.MouseMove -= OnMouseMove;
			FlyoutPanel.MouseLeave -= OnMouseLeave;
		}
	}
	/// <summary>
	/// Hosts a caller-supplied control instead of painted content. Mouse and paint hooks are
	/// disabled, and clicks and mouse leave are detected by FlyoutToolTipWindowController.
	/// </summary>
	class CustomFlyoutToolTipWindow : FlyoutToolTipWindow, IToolTipWindowEx {
		Control contentControl;
		FlyoutToolTipWindowController windowController;
		public CustomFlyoutToolTipWindow(Control owner) : base(owner) { }
		public Control ContentControl { 
			get { return contentControl; }
		}
		protected override void SubscribeToMouseEvents() {
		}
		protected override void UnsubscribeFromMouseEvents() {
		}
		protected override void OnPaint(object sender, PaintEventArgs e) {
		}
		protected override void BeforeShow() {
			base.BeforeShow();
			EnsureFlyoutControl();
		}
		/// <summary>
		/// Runs only on the first show. Later shows keep the first control even if the show args
		/// name another. Fill docking makes the control follow the panel, and its SizeChanged
		/// resizes the panel back.
		/// </summary>
		void EnsureFlyoutControl() {
			if(contentControl == null) {
				contentControl = Controller.CurrentShowArgs.FlyoutControl;
				contentControl.Dock = DockStyle.Fill;
				FlyoutPanel.Controls.Add(contentControl);
				contentControl.SizeChanged += ContentControl_SizeChanged;
				EnsureWindowController();
			}
		}
		/// <summary>
		/// Resizing the panel resizes the docked control, which raises SizeChanged again. This flag
		/// stops that loop, and the panel is resized only while visible.
		/// </summary>
		bool flyoutPanelSizeChanging = false;
		private void ContentControl_SizeChanged(object sender, EventArgs e) {
			if (flyoutPanelSizeChanging)
				return;
			flyoutPanelSizeChanging = true;
			if (FlyoutPanel != null && FlyoutPanel.Visible)
				FlyoutPanel.Size = ((Control)sender).Size;
			flyoutPanelSizeChanging = false;
		}
		void EnsureWindowController() {
			if(windowController == null) {
				windowController = new FlyoutToolTipWindowController(this);
			}
		}
		/// <summary>
		/// Releases the hook controller and the SizeChanged handler before base Dispose clears the
		/// panel. The content control is removed from the panel there but is not disposed.
		/// </summary>
		public override void Dispose() {
			if(!isDisposing) {
				if(windowController != null) {
					windowController.Dispose();
					windowController = null;
				}
				if(contentControl != null) {
					contentControl.SizeChanged -= ContentControl_SizeChanged;
					contentControl = null;
				}
			}
			base.Dispose();			
		}
	}
	/// <summary>
	/// Registers with the default hook manager on construction and stays registered until Dispose
	/// removes it, so every instance must be disposed.
	/// </summary>
	abstract class BaseFlyoutToolTipWindowController<T> : Win.Hook.IHookController where T : class, IToolTipWindowEx {
		/// <summary>
		/// Win32 message identifiers for mouse move and left button release.
		/// </summary>
		const int WM_MOUSEMOVE = 0x0200;
		const int WM_LBUTTONUP = 0x0202;
		protected T window;
		bool isDisposing;
		public BaseFlyoutToolTipWindowController(T window) {
			this.window = window;
			Win.Hook.HookManager.DefaultManager.AddController(this);
		}
		/// <summary>
		/// The content control's handle, or IntPtr.Zero when there is no window or content, or the
		/// handle is not created yet.
		/// </summary>
		public IntPtr OwnerHandle {
			get {
				if(window == null || window.ContentControl == null || !window.ContentControl.IsHandleCreated)
					return IntPtr.Zero;
				return window.ContentControl.Handle;
			}
		}
		Timer mouseLeaveTimer;
		/// <summary>
		/// Created on first use with the WinForms default interval, and stopped and disposed in
		/// Dispose.
		/// </summary>
		protected Timer MouseLeaveTimer {
			get {
				if(mouseLeaveTimer == null) {
					mouseLeaveTimer = new Timer();
					mouseLeaveTimer.Tick += OnMouseLeaveTimerTick;
				}
				return mouseLeaveTimer;
			}
		}
		protected abstract void OnMouseLeaveTimerTick(object sender, EventArgs e);
		public bool InternalPostFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam) {
			return false;
		}
		/// <summary>
		/// Never consumes a message, since false is always returned. While the window is visible
		/// and the pointer is over the content, a button release forwards a click and any mouse
		/// move starts the leave timer.
		/// </summary>
		public bool InternalPreFilterMessage(int Msg, Control wnd, IntPtr HWnd, IntPtr WParam, IntPtr LParam) {
			if(window.Visible && ContentControlContainsMouse()) {
				// Clicks are forwarded unless CloseOnClick is False.
				if(Msg == WM_LBUTTONUP && ShouldProcessMouseClick())
					ToolTipHelper.ProcessMouseClick(window.Controller);
				if(Msg == WM_MOUSEMOVE) {
					MouseLeaveTimer.Enabled = true;
				}
			}
			return false;
		}
		/// <summary>
		/// False when there is no content or its handle is not created. Otherwise the cursor is
		/// converted to content client coordinates and tested against the content's Bounds.
		/// </summary>
		protected bool ContentControlContainsMouse() {
			Control content = window?.ContentControl;
			if(content == null || !content.IsHandleCreated) return false;
			Point pt = content.PointToClient(Control.MousePosition);
			return content.Bounds.Contains(pt);
		}
		/// <summary>
		/// Unlike the panel's hit test, Default counts as allowing clicks here; only an explicit
		/// False blocks them.
		/// </summary>
		bool ShouldProcessMouseClick() {
			return window.CloseOnClick != DefaultBoolean.False;
		}
		public void Dispose() {
			if(!isDisposing) {
				isDisposing = true;
				Win.Hook.HookManager.DefaultManager.RemoveController(this);
				if(mouseLeaveTimer != null) {
					mouseLeaveTimer.Enabled = false;
					mouseLeaveTimer.Tick -= OnMouseLeaveTimerTick;
					mouseLeaveTimer.Dispose();
					mouseLeaveTimer = null;
				}
				window = null;
			}
			GC.SuppressFinalize(this);
		}
	}
	class FlyoutToolTipWindowController : BaseFlyoutToolTipWindowController<CustomFlyoutToolTipWindow> {
		public FlyoutToolTipWindowController(CustomFlyoutToolTipWindow window) : base(window) { }
		/// <summary>
		/// The timer keeps ticking while the pointer stays over the content. On the first tick with
		/// the pointer outside, it stops and MouseLeave is raised once, until the next mouse move
		/// over the content restarts it.
		/// </summary>
		protected override void OnMouseLeaveTimerTick(object sender, EventArgs e) {
			if(!ContentControlContainsMouse()) {
				MouseLeaveTimer.Enabled = false;
				window.OnMouseLeave(null, EventArgs.Empty);
			}
		}
	}
}
