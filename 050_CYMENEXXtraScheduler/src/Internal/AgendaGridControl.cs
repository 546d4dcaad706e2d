/*
 * Hosts the agenda list as a grid inside a scheduler and passes most of its input on to that
 * scheduler. Raw keyboard and mouse window messages are copied, have their coordinates remapped to
 * the scheduler's client area, and are sent to the scheduler before the grid handles them. Click
 * events are re-raised on the scheduler with remapped points. Up/Down keys and mouse presses move
 * the focused row of the main SchedulerGridView directly. Skin settings follow look-and-feel and
 * right-to-left changes, and one lazily built accessibility object serves both automation and
 * Windows Forms accessibility.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.UIAutomation;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Registrator;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.Accessibility;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Helpers;
using MKSails = CYMENEX.XtraScheduler.Accessibility;

namespace CYMENEX.XtraScheduler.Internal {
	#region AgendaGridControl
	[ToolboxItem(false)]
	public class AgendaGridControl : GridControl {
		#region Fields
		SchedulerControl scheduler;
		BaseAccessible dxAccessible;
		/// <summary>
		/// C# runs this initializer before the base constructor, so the flag is already true if
		/// base construction calls RegisterAvailableViewsCore. At that point scheduler is still
		/// null, so that call returns early and leaves the flag set, and the constructor then adds
		/// the registrator itself.
		/// </summary>
		bool shouldRegisterInConstructor = true;
		#endregion
		public AgendaGridControl(SchedulerControl scheduler) {
			this.scheduler = scheduler;
			if(shouldRegisterInConstructor)
				AvailableViews.Add(new SchedulerGridInfoRegistrator(scheduler));
		}
		/// <summary>
		/// Both tooltip-controller hooks are empty, so this grid is never added to or removed from
		/// the default tooltip controller.
		/// </summary>
		protected override void AddToDefaultTooltipController() {
		}
		protected override void RemoveFromDefaultTooltipController() {
		}
		private AgendaGridControl() {
		}
		public SchedulerControl Scheduler { get { return scheduler; } }
		public override System.Windows.Forms.RightToLeft RightToLeft {
			get { return base.RightToLeft; }
			set {
				base.RightToLeft = value;
				UpdateSkinProperties();
			}
		}
		protected override BaseView CreateDefaultView() {
			return new SchedulerGridView(scheduler);
		}
		/// <summary>
		/// Base key handling is not called, so only Up and Down act here, moving focus by one row
		/// handle and stopping at the edges. For example, handle 3 with Up becomes 2, and Down on
		/// the last row does nothing. All keys still reach the scheduler through WndProc.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			SchedulerGridView view = MainView as SchedulerGridView;
			if(view == null) return;
			if((e.KeyCode == Keys.Down && !view.IsLastRow) || (e.KeyCode == Keys.Up && !view.IsFirstRow))
				view.FocusedRowHandle = e.KeyCode == Keys.Up ? view.FocusedRowHandle - 1 : view.FocusedRowHandle + 1;
		}
		/// <summary>
		/// A press only focuses the row under the pointer, and OnMouseUp is empty, so base grid
		/// mouse handling never runs.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs ev) {
			FocusRowByPoint(ev.Location);
		}
		protected override void OnMouseUp(MouseEventArgs ev) {
		}
		protected override void OnClick(EventArgs ev) {
			Scheduler.RaiseClick(ev);
		}
		protected override void OnMouseClick(MouseEventArgs e) {
			Scheduler.RaiseMouseClick(PatchMouseEventArgs(e));
		}
		protected override void OnDoubleClick(EventArgs ev) {
			Scheduler.RaiseDoubleClick(ev);
		}
		protected override void OnMouseDoubleClick(MouseEventArgs e) {
			Scheduler.RaiseMouseDoubleClick(PatchMouseEventArgs(e));
		}
		/// <summary>
		/// Order matters here. The automation check may consume the message and return first.
		/// Otherwise input messages are copied, patched and sent to the scheduler, and the
		/// original, with unchanged coordinates, then reaches the base grid unless
		/// ShouldDispatchMessage withholds it.
		/// </summary>
		protected override void WndProc(ref Message m) {
			if(Automation.ShouldProcessMessage(m) && Automation.EnsureReturnRawElementProvider(DXAccessible, ref m, DefaultBoolean.True))
				return;
			if(ShouldProcessMessage(m)) {
				Message dispatchedMessage = Message.Create(m.HWnd, m.Msg, m.WParam, m.LParam);
				PatchClientAreaMessageLParam(ref dispatchedMessage, this, Scheduler);
				NativeUtils.SendMessage(Scheduler, dispatchedMessage);
			}
			if(ShouldDispatchMessage(m))
				base.WndProc(ref m);
		}
		protected override void RegisterAvailableViewsCore(InfoCollection collection) {
			base.RegisterAvailableViewsCore(collection);
			if(Scheduler == null) return;
			collection.Add(new SchedulerGridInfoRegistrator(scheduler));
			shouldRegisterInConstructor = false;
		}
		protected override void OnLookAndFeelChanged(CYMENEX.LookAndFeel.LookAndFeelChangedEventArgs args) {
			base.OnLookAndFeelChanged(args);
			UpdateSkinProperties();
		}
		/// <summary>
		/// Painting is skipped while the scheduler's active view has no ViewInfo, and DrawToBitmap
		/// goes through here, so it then draws nothing too.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			if(Scheduler.ActiveView.ViewInfo == null)
				return;
			base.OnPaint(e);
		}
		protected override AccessibleObject CreateAccessibilityInstance() {
			DXAccessibility.Activate();
			if(WindowsFormsSettings.DisableAccessibility == DefaultBoolean.True)
				return base.CreateAccessibilityInstance();
			return DXAccessible.Accessible;
		}
		protected virtual BaseAccessible CreateAccessibleInstance() {
			return new MKSails.AgendaGridAccessible(Scheduler.AgendaView, this);
		}
		/// <summary>
		/// Built on first use through the virtual CreateAccessibleInstance and kept until Dispose,
		/// so WndProc and CreateAccessibilityInstance share one instance.
		/// </summary>
		protected internal BaseAccessible DXAccessible {
			get {
				if(dxAccessible == null)
					dxAccessible = CreateAccessibleInstance();
				return dxAccessible;
			}
		}
		protected internal void DrawToBitmap(Graphics graphics, Rectangle rectangle) {
			OnPaint(new PaintEventArgs(graphics, rectangle));
		}
		/// <summary>
		/// Maps grid client coordinates to scheduler client coordinates through screen space. If
		/// the grid's client origin lies at (10, 40) in the scheduler, a click at (5, 5) becomes
		/// (15, 45). Button, click count and delta are copied unchanged.
		/// </summary>
		MouseEventArgs PatchMouseEventArgs(MouseEventArgs e) {
			System.Drawing.Point point = Scheduler.PointToClient(PointToScreen(new System.Drawing.Point(e.X, e.Y)));
			return new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);
		}
		bool ShouldProcessMessage(Message m) {
			switch(m.Msg) {
				case NativeMethods.WM_KEYDOWN:
				case NativeMethods.WM_KEYUP:
				case NativeMethods.WM_SYSKEYDOWN:
				case NativeMethods.WM_SYSKEYUP:
				case NativeMethods.WM_LBUTTONDOWN:
				case NativeMethods.WM_LBUTTONUP:
				case NativeMethods.WM_LBUTTONDBLCLK:
				case NativeMethods.WM_RBUTTONDOWN:
				case NativeMethods.WM_RBUTTONUP:
				case NativeMethods.WM_RBUTTONDBLCLK:
				case NativeMethods.WM_MBUTTONDOWN:
				case NativeMethods.WM_MBUTTONUP:
				case NativeMethods.WM_MBUTTONDBLCLK:
				case NativeMethods.WM_MOUSEWHEEL:
				case NativeMethods.WM_XBUTTONDOWN:
				case NativeMethods.WM_XBUTTONUP:
				case NativeMethods.WM_XBUTTONDBLCLK:
				case NativeMethods.WM_MOUSELEAVE:
					return true;
				default: return false;
			}
		}
		/// <summary>
		/// Withholds these messages from the base grid. The system-key and mouse-leave messages
		/// still reach the scheduler, but WM_CONTEXTMENU is not in the forwarded set, so neither
		/// control receives it.
		/// </summary>
		bool ShouldDispatchMessage(Message m) {
			switch(m.Msg) {
				case NativeMethods.WM_CONTEXTMENU:
				case NativeMethods.WM_SYSKEYDOWN:
				case NativeMethods.WM_SYSKEYUP:
				case NativeMethods.WM_MOUSELEAVE:
					return false;
				default: return true;
			}
		}
		/// <summary>
		/// Mouse-button messages pack signed client x and y into the low and high words of LParam.
		/// The point is mapped through screen space into the target's client area and packed back.
		/// Key messages carry no point, and WM_MOUSEWHEEL already holds screen coordinates, so both
		/// pass through unchanged.
		/// </summary>
		void PatchClientAreaMessageLParam(ref Message m, Control source, Control target) {
			switch(m.Msg) {
				case NativeMethods.WM_LBUTTONDOWN:
				case NativeMethods.WM_LBUTTONUP:
				case NativeMethods.WM_LBUTTONDBLCLK:
				case NativeMethods.WM_RBUTTONDOWN:
				case NativeMethods.WM_RBUTTONUP:
				case NativeMethods.WM_RBUTTONDBLCLK:
				case NativeMethods.WM_MBUTTONDOWN:
				case NativeMethods.WM_MBUTTONUP:
				case NativeMethods.WM_MBUTTONDBLCLK:
				case NativeMethods.WM_XBUTTONDOWN:
				case NativeMethods.WM_XBUTTONUP:
				case NativeMethods.WM_XBUTTONDBLCLK:
				case NativeMethods.WM_MOUSELEAVE:
					System.Drawing.Point clientAreaPoint = new System.Drawing.Point(NativeUtils.SignedLOWORD(m.LParam), NativeUtils.SignedHIWORD(m.LParam));
					System.Drawing.Point targetPoint = target.PointToClient(source.PointToScreen(clientAreaPoint));
					m.LParam = NativeUtils.MakeLParam(targetPoint);
					break;
			}
		}
		private void UpdateSkinProperties() {
			SchedulerGridView view = MainView as SchedulerGridView;
			if(view != null)
				view.UpdateSkinProperties();
		}
		private void FocusRowByPoint(System.Drawing.Point point) {
			SchedulerGridView view = MainView as SchedulerGridView;
			if(view == null) return;
			GridViewInfo viewInfo = MainView.GetViewInfo() as GridViewInfo;
			if(viewInfo == null) return;
			// The first row whose total bounds contain the point gets focus. A press below the
			// last row matches nothing, so focus stays where it was.
			GridRowInfo rowInfo = viewInfo.RowsInfo.Find(delegate(GridRowInfo ri) { return ri.TotalBounds.Contains(point); });
			if(rowInfo != null)
				view.FocusedRowHandle = rowInfo.RowHandle;
		}
		#region Dispose
		protected override void Dispose(bool disposing) {
			if(disposing && dxAccessible != null) {
				dxAccessible.Dispose();
				dxAccessible = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
	#endregion
}
