/*
 * A Windows Forms panel that shows a caption, a description and a close button. Layout is computed
 * by InformationPanelControlViewInfo and drawing is done by InformationPanelControlPainter. Each
 * property setter ignores an unchanged value; otherwise it recomputes the layout and repaints, but
 * only once the window handle exists. Painting always recomputes the layout with the real Graphics
 * first. Mouse down records a hit test, and CloseButtonClick is raised only when that press also
 * ends on the close button, while a change to the close button image options triggers a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils {
	[ToolboxItem(false)]
	public class InformationPanelControl : ControlBase {
		static readonly Padding DefaultCloseButtonPadding = new Padding(5, 0, 5, 0);
		static readonly Padding DefaultDescriptionPadding = new Padding(0, 5, 0, 5);
		static readonly object CloseButtonClickEventKey = new object();
		string caption;
		string description;
		Padding closeButtonPadding;
		Padding descriptionPadding;
		ImageOptions closeButtonImageOptions;
		InformationPanelViewStyle viewStyle;
		InformationPanelControlPainter painter;
		InformationPanelControlViewInfo viewInfo;
		InformationPanelControlHitInfo pressedHitInfo;
		public InformationPanelControl(){
			// Double-buffered, fully owner-painted drawing that repaints on every resize.
			SetStyle(ControlStyles.AllPaintingInWmPaint |
			ControlStyles.ResizeRedraw |
			ControlStyles.OptimizedDoubleBuffer, true);
			caption = string.Empty;
			description = string.Empty;
			viewStyle = InformationPanelViewStyle.Default;
			closeButtonPadding = DefaultCloseButtonPadding;
			descriptionPadding = DefaultDescriptionPadding;
			closeButtonImageOptions = new ImageOptions();
			// Any change to the close button image only repaints; it does not recompute the
			// layout.
			closeButtonImageOptions.Changed += OnCloseImageOptionChanged;
			painter = new InformationPanelControlPainter();
			viewInfo = new InformationPanelControlViewInfo(this);
		}
		[DXCategory("Appearance"), DefaultValue(InformationPanelViewStyle.Default)]
		public InformationPanelViewStyle ViewStyle {
			get { return viewStyle; }
			set {
				// An equal value returns early, so setting the current style causes no relayout or
				// repaint.
				if(ViewStyle == value)
					return;
				viewStyle = value;
				OnViewStyleChanged();
			}
		}
		[DXCategory("Appearance")]
		public string Caption {
			get { return caption; }
			set {
				if(Caption == value)
					return;
				caption = value;
				OnPropertiesChanged();
			}
		}
		/// <summary>
		/// Designer serialization methods found by naming convention: a null or empty caption is
		/// not written, and Reset restores the empty string.
		/// </summary>
		bool ShouldSerializeCaption() {
			if(string.IsNullOrEmpty(Caption))
				return false;
			return true;
		}
		void ResetCaption() {
			Caption = string.Empty;
		}
		[DXCategory("Appearance")]
		public string Description {
			get { return description; }
			set {
				if(Description == value)
					return;
				description = value;
				OnPropertiesChanged();
			}
		}
		bool ShouldSerializeDescription() {
			if(string.IsNullOrEmpty(Description))
				return false;
			return true;
		}
		void ResetDescription() {
			Description = string.Empty;
		}
		[DXCategory("Appearance")]
		public Padding CloseButtonPadding {
			get { return closeButtonPadding; }
			set {
				if(CloseButtonPadding == value)
					return;
				closeButtonPadding = value;
				OnPropertiesChanged();
			}
		}
		bool ShouldSerializeCloseButtonPadding() {
			// Writes the padding only when it differs from the 5,0,5,0 default.
			return CloseButtonPadding != DefaultCloseButtonPadding;
		}
		void ResetCloseButtonPadding() {
			CloseButtonPadding = DefaultCloseButtonPadding;
		}
		[DXCategory("Appearance")]
		public Padding DescriptionPadding {
			get { return descriptionPadding; }
			set {
				if(DescriptionPadding == value)
					return;
				descriptionPadding = value;
				OnPropertiesChanged();
			}
		}
		bool ShouldSerializeDescriptionPadding() {
			return DescriptionPadding != DefaultDescriptionPadding;
		}
		void ResetDescriptionPadding() {
			DescriptionPadding = DefaultDescriptionPadding;
		}
		/// <summary>
		/// Read-only; with Content visibility the designer writes the sub-properties of this
		/// ImageOptions instance rather than replacing the object.
		/// </summary>
		[DXCategory("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ImageOptions CloseButtonImageOptions { get { return closeButtonImageOptions; } }
		/// <summary>
		/// Handlers are kept in the component's Events list under a static key instead of a
		/// delegate field.
		/// </summary>
		public event EventHandler CloseButtonClick {
			add { Events.AddHandler(CloseButtonClickEventKey, value); }
			remove { Events.RemoveHandler(CloseButtonClickEventKey, value); }
		}
		protected virtual void OnCloseButtonClick(EventArgs e) {
			EventHandler handler = (EventHandler)Events[CloseButtonClickEventKey];
			handler?.Invoke(this, e);
		}
		public InformationPanelControlHitInfo CalcHitInfo(Point point) {
			return viewInfo.CalcHitInfo(point);
		}
		/// <summary>
		/// Borrows a Graphics from the shared GraphicsInfo at the control's DPI scale and releases
		/// it in finally, even if measuring throws.
		/// </summary>
		public Size CalcBestSize() {
			GraphicsInfo info = ViewInfo.GInfo;
			Graphics g = ViewInfo.GInfo.AddGraphics(null, ScaleDPI);
			try {
				return ViewInfo.CalcBestSize(g);
			} finally {
				info.ReleaseGraphics();
			}
		}
		protected override void OnPaint(PaintEventArgs e) {
			using (GraphicsCache cache = new GraphicsCache(new DXPaintEventArgs(e))) {
				ProcessPaintAction(cache, () => {
					OnPaintCore(cache);
				});
			}
			// Paint subscribers run after the panel's own drawing is done and the cache is
			// disposed.
			RaisePaintEvent(this, e);
		}
		void OnPaintCore(GraphicsCache cache) {
			// Layout is recalculated on every paint from the current client rectangle.
			ViewInfo.CalcViewInfo(cache.Graphics, ClientRectangle);
			InformationPanelControlGraphicsInfoArgs info = new InformationPanelControlGraphicsInfoArgs(this, ViewInfo, cache, ViewInfo.Bounds);
			Painter.Draw(info);
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			// Remembers what was under the pointer at press time for the check on release.
			pressedHitInfo = viewInfo.CalcHitInfo(e.Location);
		}
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			InformationPanelControlHitInfo hitInfo = viewInfo.CalcHitInfo(e.Location);
			// A click needs both the press and the release on the close button. Pressing on it,
			// dragging off and releasing elsewhere raises nothing.
			if((pressedHitInfo != null) && pressedHitInfo.IsCloseButton && hitInfo.IsCloseButton) {
				OnCloseButtonClick(EventArgs.Empty);
			}
		}
		protected override void OnMouseLeave(EventArgs e) {
			base.OnMouseLeave(e);
			// Leaving the control forgets the press, so leaving and coming back before release
			// does not count as a click.
			pressedHitInfo = null;
		}
		void OnCloseImageOptionChanged(object sender, ImageOptionsChangedEventArgs args) {
			Invalidate();
		}
		protected virtual void OnViewStyleChanged(){
			OnPropertiesChanged();
		}
		protected virtual void OnPropertiesChanged() {
			// Before the handle exists there is nothing to repaint, and the next OnPaint computes
			// the layout anyway.
			if(!IsHandleCreated)
				return;
			ViewInfo.CalcViewInfo(null, ClientRectangle);
			Invalidate();
		}
		protected internal virtual InformationPanelControlPainter Painter { get { return painter; } }
		protected internal virtual InformationPanelControlViewInfo ViewInfo { get { return viewInfo; } }
		protected override void Dispose(bool disposing) {
			// The image options and view info are disposed only on explicit disposal, not from a
			// finalizer.
			if(disposing) {
				DisposeHelper.Dispose(ref closeButtonImageOptions);
				DisposeHelper.Dispose(ref viewInfo);
			}
			base.Dispose(disposing);
		}
	}
	/// <summary>
	/// Carries the control and its computed view info to the painter, along with the cache and
	/// bounds.
	/// </summary>
	public class InformationPanelControlGraphicsInfoArgs : GraphicsInfoArgs {
		readonly InformationPanelControl control;
		readonly InformationPanelControlViewInfo viewInfo;
		public InformationPanelControlGraphicsInfoArgs(InformationPanelControl control, InformationPanelControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
			: base(cache, bounds) {
			this.control = control;
			this.viewInfo = viewInfo;
		}
		public InformationPanelControl Control { get { return control; } }
		public InformationPanelControlViewInfo ViewInfo { get { return viewInfo; } }
	}
	/// <summary>
	/// Immutable result of a hit test: the tested point and the part found there.
	/// </summary>
	public class InformationPanelControlHitInfo {
		readonly Point point;
		readonly InformationPanelControlHitTest hitTest;
		internal InformationPanelControlHitInfo(Point point, InformationPanelControlHitTest hitTest) {
			this.point = point;
			this.hitTest = hitTest;
		}
		public bool IsCloseButton { get { return hitTest == InformationPanelControlHitTest.CloseButton; } }
		public Point Point { get { return point; } }
		public InformationPanelControlHitTest HitTest { get { return hitTest; } }
	}
}
