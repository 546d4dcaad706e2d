/*
 * Adapts a WinForms control so HTML layout can size and place it. The constructor subscribes to
 * the control's size-change events when it implements the resizable or auto-height interfaces, and
 * each event invalidates the host so layout can run again. Dispose unsubscribes and drops the
 * references, after which the wrapper reports the control as disabled and having no size.
 */
using CYMENEX.Utils.Controls;
using CYMENEX.XtraEditors.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Html.Base;
namespace CYMENEX.Utils.Html.Internal {
	public class DxHtmlControlWrapper : IDxHtmlControl {
		bool isDisposed;
		IDxHtmlControlHost controlHost;
		public DxHtmlControlWrapper(Control control) : this(control, null) { }
		public DxHtmlControlWrapper(Control control, IDxHtmlControlHost controlHost) {
			this.controlHost = controlHost;
			this.Control = control;
			this.XtraResizableControl = control as IXtraResizableControl;
			this.AutoHeightControl = control as IAutoHeightControlEx;
			SubscribeOnControlChanges();
		}
		public void Dispose() {
			// A second Dispose returns at once, so events are never unsubscribed twice.
			if(isDisposed) return;
			UnsubscribeFromControlChanges();
			Control = null;
			XtraResizableControl=null;
			AutoHeightControl=null;
			isDisposed = true;
		}
		void SubscribeOnControlChanges() {
			if(XtraResizableControl != null) XtraResizableControl.Changed += OnControlChanged;
			if(AutoHeightControl != null) AutoHeightControl.HeightChanged += OnControlChanged;
		}
		void UnsubscribeFromControlChanges() {
			if(XtraResizableControl != null) XtraResizableControl.Changed -= OnControlChanged;
			if(AutoHeightControl != null) AutoHeightControl.HeightChanged -= OnControlChanged;
		}
		public bool Enabled { get { return Control?.Enabled ?? false; } }
		public Control Control { get; protected set; }
		/// <summary>
		/// An explicitly given host takes priority; otherwise the control's parent is used if it
		/// implements the host interface.
		/// </summary>
		public IDxHtmlControlHost ControlHost {
			get {
				if(controlHost != null) return controlHost;
				return Control?.Parent as IDxHtmlControlHost;
			}
		}
		public IXtraResizableControl XtraResizableControl { get; protected set; }
		public IAutoHeightControlEx AutoHeightControl { get; protected set; }
		void OnControlChanged(object sender, EventArgs e) {
			if(ControlHost == null) return;
			ControlHost.Invalidate();
		}
		public void SetBounds(Rectangle bounds) {
			Control control = Control;
			if(control == null) return;
			// Docking is turned off so the assigned bounds are not overridden by the parent's dock
			// layout.
			control.Dock = DockStyle.None;
			control.Bounds = bounds;
		}
		/// <summary>
		/// The preferred size is replaced by MinSize for resizable controls; then, when auto height
		/// is supported and enabled, the height is replaced by CalcHeight.
		/// </summary>
		public Size GetContentSize(Base.IDxHtmlGraphicsCache cache) {
			if(Control == null) return Size.Empty;
			Size size = Control.GetPreferredSize(Size.Empty);
			if(XtraResizableControl != null) size = XtraResizableControl.MinSize;
			if(AutoHeightControl != null && AutoHeightControl.SupportsAutoHeight && AutoHeightControl.AutoHeightEnabled) {
				// Only a GraphicsCacheDxHtmlWrapper provides a GraphicsCache; any other cache
				// leaves the height as computed above.
				Drawing.GraphicsCache graphics = (cache as Drawing.GraphicsCacheDxHtmlWrapper)?.GraphicsCache;
				if(graphics != null) size.Height = AutoHeightControl.CalcHeight(graphics);
			}
			return size;
		}
	}
}
