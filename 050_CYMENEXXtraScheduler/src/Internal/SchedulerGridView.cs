/*
 * Shows agenda appointments in a grid whose rows are AgendaAppointmentViewInfo objects.
 * SchedulerGridView takes its colors from the scheduler's active view and its paddings from the
 * skin. It swaps in each appointment's description as preview text and its CustomSubject as the
 * Subject text, and routes accessibility through the scheduler. SchedulerGridViewInfo builds
 * scheduler-specific group and data row infos and layers appointment appearance over the grid's
 * own appearance. SchedulerToGridSelectionSynchronizer listens to the scheduler's selection
 * controller and mirrors the selected appointments into the grid's row selection, in one direction
 * only.
 */
using CYMENEX.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Drawing;
using CYMENEX.XtraGrid.Scrolling;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraGrid.Views.Printing;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.XtraScheduler.Accessibility;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Printing;
using CYMENEX.Accessibility;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Services.Internal;
using CYMENEX.XtraScheduler.Native.Caching;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.PropertiesForms;

namespace CYMENEX.XtraScheduler.Internal {
	#region SchedulerGridView
	public class SchedulerGridView : GridView {
		public const string ViewNameConst = "SchedulerGridView";
		/// <summary>
		/// This is an alpha value out of 255, so preview text is drawn in the row's fore color at
		/// 150/255, about 59% opaque.
		/// </summary>
		const int PreviewOpacity = 150;
		SkinPaddingEdges skinPadding;
		public SchedulerGridView(SchedulerControl scheduler) : this(null, scheduler) {
		}
		/// <summary>
		/// Together with statusLinePadding, this reserves 3 + 1 + 1 = 5 on the text-start side of
		/// every cell for the status line. UpdateSkinProperties adds that space to the cell
		/// padding.
		/// </summary>
		int statusLineWidth = 3;
		System.Windows.Forms.Padding statusLinePadding = new System.Windows.Forms.Padding(1);
		public SchedulerGridView(GridControl ownerGrid, SchedulerControl scheduler)
			: base(ownerGrid) {
			Scheduler = scheduler;
			// UpdateSkinProperties reads Scheduler.LookAndFeel and Scheduler.IsRightToLeft, so it
			// runs only when a scheduler is supplied.
			if (scheduler != null)
				UpdateSkinProperties();
		}
		public SchedulerControl Scheduler { get; set; }
		protected internal new SchedulerGridViewInfo ViewInfo { get { return base.ViewInfo as SchedulerGridViewInfo; } }
		public SkinPaddingEdges SkinPadding { get { return skinPadding; } }
		public int StatusLineWidth { get { return statusLineWidth; } }
		public System.Windows.Forms.Padding StatusLinePadding { get { return statusLinePadding; } }
		/// <summary>
		/// Returns 0 while the vertical scroll bar is hidden, so callers can subtract it without
		/// checking visibility.
		/// </summary>
		protected internal int ActualVScrollBarWidth { get { return ScrollInfo.VScroll.ActualVisible ? ScrollInfo.VScroll.Width : 0; } }
		protected internal new ScrollInfo ScrollInfo { get { return base.ScrollInfo; } }
		/// <summary>
		/// Evaluates to false when there is no scheduler or no agenda view.
		/// </summary>
		internal bool ShowLabel { get { return Scheduler?.AgendaView?.AppointmentDisplayOptions.ShowLabel ?? false; } }
		protected override string ViewName { get { return ViewNameConst; } }
		/// <summary>
		/// Requires Scheduler and its ActiveView. Colors that equal the system window defaults are
		/// reset to Empty, so the grid's own appearance shows through instead of those defaults.
		/// </summary>
		public void AssignAppearance() {
			Appearance.Row.Assign(Scheduler.ActiveView.ViewInfo.PaintAppearance.Appointment);
			Appearance.Preview.Assign(Scheduler.ActiveView.ViewInfo.PaintAppearance.Appointment);
			if (Scheduler.ActiveView.ViewInfo.PaintAppearance.Appointment.BackColor == SystemColors.Window) {
				Appearance.Row.BackColor = Color.Empty;
				Appearance.Preview.BackColor = Color.Empty;
			}
			if (Scheduler.ActiveView.ViewInfo.PaintAppearance.Appointment.ForeColor == SystemColors.WindowText) {
				Appearance.Row.ForeColor = Color.Empty;
				// Reads the resolved PaintAppearance.Row rather than the just-cleared
				// Appearance.Row, so the preview uses the row's effective color at PreviewOpacity.
				Appearance.Preview.ForeColor = Color.FromArgb(PreviewOpacity, PaintAppearance.Row.ForeColor);
			}
		}
		/// <summary>
		/// The skin padding falls back to an empty SkinPaddingEdges when the skin doesn't define
		/// one. Top padding goes to the top of every cell. The status-line space plus the skin's
		/// side padding goes on the reading-start side. For example, a skin left padding of 4 gives
		/// a left cell padding of 5 + 4 = 9, placed on the right in right-to-left mode. Bottom
		/// padding is applied separately in CalcRowPreviewHeight.
		/// </summary>
		public virtual void UpdateSkinProperties() {
			Appearance.Preview.ForeColor = Color.FromArgb(PreviewOpacity, PaintAppearance.Row.ForeColor);
			skinPadding = SchedulerSkinManager.GetOrLoadSkinValue(Scheduler.LookAndFeel,
				SchedulerSkins.OptAgendaAppointmentPaddings, skin => skin.Properties.GetPadding(SchedulerSkins.OptAgendaAppointmentPaddings, new SkinPaddingEdges()));
			int freeSpaceOnTheLeft = statusLineWidth + statusLinePadding.Left + statusLinePadding.Right;
			System.Windows.Forms.Padding cellPadding = new System.Windows.Forms.Padding(0, skinPadding.Top, 0, 0);
			if (Scheduler.IsRightToLeft) {
				cellPadding.Right = freeSpaceOnTheLeft + skinPadding.Right;
			} else {
				cellPadding.Left = freeSpaceOnTheLeft + skinPadding.Left;
			}
			UserCellPadding = cellPadding;
		}
		/// <summary>
		/// Adopts the owning AgendaGridControl's scheduler before the base attaches the control.
		/// Other controls leave Scheduler unchanged.
		/// </summary>
		protected override void SetGridControl(GridControl newControl) {
			AgendaGridControl agendaControl = newControl as AgendaGridControl;
			if (agendaControl != null)
				Scheduler = agendaControl.Scheduler;
			base.SetGridControl(newControl);
		}
		/// <summary>
		/// The base event runs first, then its result is replaced by the appointment's description
		/// text, or by an empty string when there is no description item. The row is expected to be
		/// an AgendaAppointmentViewInfo.
		/// </summary>
		protected override void RaiseGetPreviewDisplayText(int dataSourceRowIndex, object row, int rowHandle, ref string s) {
			base.RaiseGetPreviewDisplayText(dataSourceRowIndex, row, rowHandle, ref s);
			if (Scheduler == null)
				return;
			AgendaAppointmentViewInfo viewInfo = GetRow(rowHandle) as AgendaAppointmentViewInfo;
			s = viewInfo.DescriptionItem == null ? String.Empty : viewInfo.DescriptionItem.Text;
		}
		/// <summary>
		/// Only the Subject column is rewritten, using the row handle mapped from the list source
		/// index. Group rows and other columns keep the base text.
		/// </summary>
		protected override void RaiseCustomColumnDisplayText(CustomColumnDisplayTextEventArgs e) {
			base.RaiseCustomColumnDisplayText(e);
			if (Scheduler == null || e.IsForGroupRow)
				return;
			if (e.Column.FieldName == "Subject") {
				AgendaAppointmentViewInfo viewInfo = GetRow(GetRowHandle(e.ListSourceRowIndex)) as AgendaAppointmentViewInfo;
				e.DisplayText = viewInfo.CustomSubject;
			}
		}
		protected override void OnVertScroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
			base.OnVertScroll(sender, e);
			if (Scheduler != null)
				Scheduler.UpdateAccessibility(Accessibility.AccessibilityChangeType.Scroll);
		}
		/// <summary>
		/// The grid's own accessible object is switched off by the overrides below, so focus
		/// changes are reported through the scheduler's accessibility tree instead.
		/// </summary>
		protected override void RaiseFocusedRowChanged(int prevFocused, int focusedRowHandle) {
			base.RaiseFocusedRowChanged(prevFocused, focusedRowHandle);
			AccessibleNotifyFocusChanged();
		}
		protected override void ResetAccessibility() {
		}
		protected override BaseAccessible CreateAccessibleInstance() {
			return null;
		}
		protected override bool ShouldNotifyAccessibility() {
			return false;
		}
		protected override bool ShouldUpdateAccessibility() {
			return false;
		}
		/// <summary>
		/// Runs only when accessibility clients are listening and the focused row is an
		/// appointment. It looks up the focused appointment accessible under the scheduler's agenda
		/// grid accessible. A Focus event is sent only when that lookup succeeds, but a Selection
		/// event is sent either way, possibly with a null object.
		/// </summary>
		void AccessibleNotifyFocusChanged() {
			if (!CYMENEX.Utils.Helpers.DXAccessibility.ShouldNotifyClients || !(this.FocusedRowObject is AgendaAppointmentViewInfo))
				return;
			BaseAccessible parentAccessible = Scheduler?.DXAccessible?.FindAccessible(x => x is AgendaGridAccessible)?.FindAccessible(x => x is AgendaAppointmentAccessible && (x.State & System.Windows.Forms.AccessibleStates.Focused) != 0);
			if (parentAccessible != null)
				GridControl.AccessibleNotifyClients(System.Windows.Forms.AccessibleEvents.Focus, parentAccessible);
			GridControl.AccessibleNotifyClients(System.Windows.Forms.AccessibleEvents.Selection, parentAccessible);
		}
	}
	#endregion
	#region SchedulerGridViewInfo
	public class SchedulerGridViewInfo : GridViewInfo {
		public SchedulerGridViewInfo(SchedulerGridView schedulerGridView)
			: base(schedulerGridView) {
		}
		/// <summary>
		/// The cast assumes this info always belongs to a SchedulerGridView.
		/// </summary>
		SchedulerGridView SchedulerGridView { get { return (SchedulerGridView)View; } }
		public SchedulerViewBase ActiveView { get { return SchedulerGridView.Scheduler.ActiveView; } }
		public bool ShowLabel { get; set; }
		/// <summary>
		/// Group rows get a scheduler group row that formats captions through the active view
		/// control's IHeaderCaptionService. The new-item row uses the base row info. Every other
		/// row becomes a scheduler data row, and the auto-filter row is forced to level 0 so it
		/// isn't indented. Right-to-left is copied onto every scheduler row.
		/// </summary>
		protected override GridRowInfo CreateRowInfo(int rowHandle, int rowLevel) {
			if (View.IsGroupRow(rowHandle)) {
				IHeaderCaptionService headerCaptionService = (IHeaderCaptionService)ActiveView.Control.GetService(typeof(IHeaderCaptionService));
				return new SchedulerGridGroupRowInfo(this, rowHandle, rowLevel, new HeaderCaptionFormatProvider(headerCaptionService)) { RightToLeft = IsRightToLeft };
			} else if (View.IsNewItemRow(rowHandle))
				return base.CreateRowInfo(rowHandle, rowLevel);
			else
				return new SchedulerGridDataRowInfo(this, rowHandle, IsAutoFilterRow(rowHandle) ? 0 : rowLevel) { RightToLeft = IsRightToLeft };
		}
		bool IsAutoFilterRow(int rowHandle) {
			return GridControl.AutoFilterRowHandle == rowHandle;
		}
		/// <summary>
		/// After the base layout, each group row's header is offered to LayoutViewInfoCustomizing
		/// as a DateHeader. This happens only when the scheduler reports that the event needs
		/// raising.
		/// </summary>
		protected override void CalcRowsDrawInfo() {
			base.CalcRowsDrawInfo();
			if (SchedulerGridView.Scheduler.ShouldRaiseLayoutViewInfoCustomizing) {
				foreach (SchedulerGridGroupRowInfo rowInfo in RowsInfo.OfType<SchedulerGridGroupRowInfo>()) {
					SchedulerGridView.Scheduler.RaiseLayoutViewInfoCustomizing(rowInfo.Header, LayoutElementKind.DateHeader, rowInfo.Cache);
				}
			}
		}
		protected override void CalcGroupRow(GridGroupRowInfo ri, GridRow row, GridRow nextRow) {
			base.CalcGroupRow(ri, row, nextRow);
			var schedulerRi = ri as SchedulerGridGroupRowInfo;
			if (schedulerRi == null)
				return;
			// The header is computed only after the base has laid out the group row, so it works
			// from the row's final layout.
			schedulerRi.CalculateHeader();
		}
		protected override void CalcGroupRowHitInfo(Point pt, GridGroupRowInfo ri, GridHitInfo hi) {
			base.CalcGroupRowHitInfo(pt, ri, hi);
			// Stores the row info in the hit info so callers can reach the scheduler row under the
			// point. The data-row override below does the same.
			hi.RowInfo = ri;
		}
		protected override void CalcDataRowHitInfo(Point pt, GridDataRowInfo ri, GridHitInfo hi) {
			base.CalcDataRowHitInfo(pt, ri, hi);
			hi.RowInfo = ri;
		}
		public override int CalcRowPreviewHeight(int rowHandle) {
			// The skin's bottom padding is added below the preview. For example, a base height of
			// 30 with a bottom padding of 4 gives 34.
			return base.CalcRowPreviewHeight(rowHandle) + SchedulerGridView.SkinPadding.Bottom;
		}
		public override void UpdateRowAppearancePreview(GridDataRowInfo ri) {
			base.UpdateRowAppearancePreview(ri);
			SchedulerGridDataRowInfo dataRowInfo = ri as SchedulerGridDataRowInfo;
			if (dataRowInfo == null)
				return;
			// The appointment's own appearance is layered over the preview appearance the base
			// just computed.
			AppearanceHelper.Apply(dataRowInfo.AppearancePreview, dataRowInfo.AppointmentViewInfo.Appearance);
		}
		protected override void UpdateRowAppearance(GridRowInfo ri, bool always) {
			base.UpdateRowAppearance(ri, always);
			SchedulerGridDataRowInfo dataRowInfo = ri as SchedulerGridDataRowInfo;
			if (dataRowInfo == null)
				return;
			AppearanceHelper.Apply(ri.Appearance, dataRowInfo.AppointmentViewInfo.Appearance);
			// When the appointment customizes its background, both row back colors are cleared so
			// the row appearance doesn't fill behind it.
			if (dataRowInfo.AppointmentViewInfo.BackgroundCustomized) {
				ri.Appearance.BackColor = Color.Empty;
				ri.Appearance.BackColor2 = Color.Empty;
			}
		}
		protected override void UpdateCellAppearance(GridCellInfo cell, bool always) {
			base.UpdateCellAppearance(cell, always);
			SchedulerGridDataRowInfo dataRowInfo = cell.RowInfo as SchedulerGridDataRowInfo;
			if (dataRowInfo == null)
				return;
			AppearanceHelper.Apply(cell.Appearance, dataRowInfo.AppointmentViewInfo.Appearance);
		}
		/// <summary>
		/// ShowLabel is refreshed on every pass before the check. With no active view, the whole
		/// layout calculation is skipped.
		/// </summary>
		public override void Calc(Graphics g, Rectangle bounds) {
			ShowLabel = SchedulerGridView.ShowLabel;
			if (ActiveView == null)
				return;
			base.Calc(g, bounds);
		}
	}
	#endregion
	#region SchedulerToGridSelectionSynchronizer
	public class SchedulerToGridSelectionSynchronizer : IDisposable {
		/// <summary>
		/// Both arguments are required. Dispose detaches both subscriptions and nulls the
		/// references, so calling it twice does nothing further.
		/// </summary>
		public SchedulerToGridSelectionSynchronizer(AppointmentSelectionController selectionController, GridControl gridControl) {
			Guard.ArgumentNotNull(selectionController, "selectionController");
			Guard.ArgumentNotNull(gridControl, "gridControl");
			Grid = gridControl;
			SchedulerSelectionController = selectionController;
			Grid.ViewRegistered += OnGridControlViewRegistered;
			SchedulerSelectionController.SelectionChanged += AppointmentSelectionControllerSelectionChanged;
		}
		GridControl Grid { get; set; }
		GridView View { get { return Grid.MainView as GridView; } }
		AppointmentSelectionController SchedulerSelectionController { get; set; }
		/// <summary>
		/// Returns null unless the grid is bound to a List&lt;AgendaAppointmentViewInfo&gt;.
		/// </summary>
		List<AgendaAppointmentViewInfo> AppointmentViewInfos { get { return Grid.DataSource as List<AgendaAppointmentViewInfo>; } }
		public void Dispose() {
			if (Grid != null) {
				Grid.ViewRegistered -= OnGridControlViewRegistered;
				Grid = null;
			}
			if (SchedulerSelectionController != null) {
				SchedulerSelectionController.SelectionChanged -= AppointmentSelectionControllerSelectionChanged;
				SchedulerSelectionController = null;
			}
		}
		/// <summary>
		/// Rebuilds the selection from scratch between BeginSelection and EndSelection so the grid
		/// applies it as one change. Each appointment's list index is converted to a row handle
		/// because sorting or grouping can make the two differ.
		/// </summary>
		public void SynchronizeWithGrid() {
			var view = View;
			var selInfos = GetSelectedViewInfos();
			view.BeginSelection();
			view.ClearSelection();
			foreach (var viewInfo in selInfos) {
				int rowHandle = view.GetRowHandle(AppointmentViewInfos.IndexOf(viewInfo));
				view.SelectRow(rowHandle);
			}
			view.EndSelection();
		}
		public List<AgendaAppointmentViewInfo> GetSelectedViewInfos() {
			// Keeps data-source order and includes only view infos whose appointment the scheduler
			// reports as selected.
			return AppointmentViewInfos.Where(item => SchedulerSelectionController.IsAppointmentSelected(item.Appointment)).ToList();
		}
		void OnGridControlViewRegistered(object sender, ViewOperationEventArgs e) {
		}
		/// <summary>
		/// Any scheduler selection change triggers a full resynchronization of the grid.
		/// </summary>
		void AppointmentSelectionControllerSelectionChanged(object sender, EventArgs e) {
			SynchronizeWithGrid();
		}
	}
	#endregion
}
