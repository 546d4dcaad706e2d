/*
 * Shows the scheduler's agenda view as a list of appointment rows in an embedded grid control. The
 * list's view-info objects are the grid's data source, so each row object is an appointment view
 * info. CalcPreliminaryAppointments builds those view infos, rebinds the grid and marks the layout
 * calculated, which PrepareChangeActionsCore checks. CalcFinalLayout then sizes the resource and
 * time columns and the preview indent. Grid event handlers paint the Time, Subject and
 * ResourceText cells, size rows, block group collapsing and move focus off negative row handles.
 * Scheduler hit tests are translated into grid coordinates and mapped back to appointment view
 * infos.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	#region using directives

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;

	using CYMENEX.LookAndFeel;
	using CYMENEX.Skins;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Html;
	using CYMENEX.Utils.Html.Base;
	using CYMENEX.Utils.Svg;
	using CYMENEX.Utils.Text;
	using CYMENEX.XtraGrid;
	using CYMENEX.XtraGrid.Columns;
	using CYMENEX.XtraGrid.Drawing;
	using CYMENEX.XtraGrid.Views.Base;
	using CYMENEX.XtraGrid.Views.Grid;
	using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
	using CYMENEX.XtraScheduler.Internal;
	using CYMENEX.XtraScheduler.Drawing.Internal;
	using CYMENEX.XtraScheduler.Native;
	#endregion
	#region AgendaViewInfo
	public class AgendaViewInfo : SchedulerViewInfoBase {
		/// <summary>
		/// Pixel gap before the first image and after each image in Time and Subject cells; also
		/// added into the grid's preview indent.
		/// </summary>
		const int AppointmentImageIndent = 3;
		/// <summary>
		/// Extra pixels added to the resource column's best-fit width before it is compared with
		/// the space left in the row.
		/// </summary>
		const int ResourceRightPadding = 10;
		/// <summary>
		/// Created in the constructor and disposed in Dispose; CalcPreliminaryAppointments asks it
		/// to sync only after the new data source is assigned.
		/// </summary>
		readonly SchedulerToGridSelectionSynchronizer selectionSynchronizer;
		/// <summary>
		/// Continue arrows are drawn from the raster image when present, otherwise from the SVG of
		/// the same side.
		/// </summary>
		readonly Image appointmentStartContinueArrow;
		readonly Image appointmentEndContinueArrow;
		readonly SvgImage appointmentStartContinueArrowSvg;
		readonly SvgImage appointmentEndContinueArrowSvg;
		public AgendaViewInfo(AgendaView view)
			: base(view) {
				// Handlers are attached before the synchronizer is created; both reach the grid
				// through View, which base(view) has already stored.
				SubscribeGridViewEvents();
				this.selectionSynchronizer = CreateSelectionSynchronizer();
				Image appointmentStartContinueArrowTmp = AppointmentContentLayoutCalculator.GetArrowImage("AppointmentStartContinueArrow");
				Image appointmentEndContinueArrowTmp = AppointmentContentLayoutCalculator.GetArrowImage("AppointmentEndContinueArrow");
				SvgImage appointmentStartContinueArrowSvgTmp = AppointmentContentLayoutCalculator.GetArrowImageSvg("AppointmentStartContinueArrow");
				SvgImage appointmentEndContinueArrowSvgTmp = AppointmentContentLayoutCalculator.GetArrowImageSvg("AppointmentEndContinueArrow");
				// With right-to-left layout the start and end images trade places, raster and SVG
				// alike, so each field holds the image for the side it lands on once cell bounds
				// are mirrored by the coord converter.
				if(view.Control.IsRightToLeft) {
					this.appointmentStartContinueArrow = appointmentEndContinueArrowTmp;
					this.appointmentEndContinueArrow = appointmentStartContinueArrowTmp;
					this.appointmentStartContinueArrowSvg = appointmentEndContinueArrowSvgTmp;
					this.appointmentEndContinueArrowSvg = appointmentStartContinueArrowSvgTmp;
				}
				else {
					this.appointmentStartContinueArrow = appointmentStartContinueArrowTmp;
					this.appointmentEndContinueArrow = appointmentEndContinueArrowTmp;
					this.appointmentStartContinueArrowSvg = appointmentStartContinueArrowSvgTmp;
					this.appointmentEndContinueArrowSvg = appointmentEndContinueArrowSvgTmp;
				}
		}
		#region Properties
		public GridControl GridControl { get { return View.GridControl; } }
		/// <summary>
		/// The same list is assigned as the grid's DataSource, so its order is the row order and
		/// GetRow returns its elements.
		/// </summary>
		public List<AgendaAppointmentViewInfo> AgendaAppointmentViewInfos { get { return PreliminaryLayoutResult.AgendaAppointmentViewInfos; } }
		public new AgendaView View { get { return (AgendaView)base.View; } }
		/// <summary>
		/// The cast holds because CreatePreliminaryLayoutResult creates this type.
		/// </summary>
		internal new AgendaViewPreliminaryLayoutResult PreliminaryLayoutResult { get { return (AgendaViewPreliminaryLayoutResult)base.PreliminaryLayoutResult; } }
		internal override bool HasVerticalSeparator { get { return false; } }
		#endregion
		#region Overrides common
		/// <summary>
		/// Rebuilds appointment view infos, then rebinds the grid between BeginUpdate and EndUpdate
		/// so the grid refreshes once after columns, data and selection are all updated.
		/// </summary>
		public override void CalcPreliminaryAppointments() {
			base.CalcPreliminaryAppointments();
			CalculateAppointments();
			SchedulerGridView view = GridControl.MainView as SchedulerGridView;
			// int.MinValue marks "no top row saved", so the scroll position is written back only
			// when it was read.
			int topRowIndex = int.MinValue;
			if(view != null)
				topRowIndex = view.TopRowIndex;
			view.BeginUpdate();
			ApplyAppointmentDisplayOptions(view, View.AppointmentDisplayOptions);
			// The top row index read above is written back after rebinding, so the list keeps its
			// scroll position when the new rows arrive.
			GridControl.DataSource = PreliminaryLayoutResult.AgendaAppointmentViewInfos;
			CalcPreliminaryNavigationButtons(System.Threading.CancellationToken.None);
			// Until this flag is set, PrepareChangeActionsCore keeps asking for a whole-view
			// relayout.
			PreliminaryLayoutResult.Calculated = true;
			// Synced after the new rows exist, so selected appointments are matched against the
			// current list.
			this.selectionSynchronizer.SynchronizeWithGrid();
			if(topRowIndex != int.MinValue)
				view.TopRowIndex = topRowIndex;
			view.EndUpdate();
			view.AssignAppearance();
		}
		/// <summary>
		/// Sizes the resource column, runs the base layout, places the grid at Bounds, caps the
		/// Time column and sets the preview indent before the navigation buttons are recalculated.
		/// </summary>
		public override void CalcFinalLayout() {
			SchedulerGridView gridView = GridControl.MainView as SchedulerGridView;
			if(View.AppointmentDisplayOptions.ShowResource) {
				GridColumn resource = gridView.Columns["ResourceText"];
				// Limits left from an earlier pass are cleared before a new width is chosen.
				resource.MinWidth = 0;
				resource.MaxWidth = 0;
				// A nonzero ResourceAreaWidth is used as given; zero means fit the column to its
				// content.
				if(View.AppointmentDisplayOptions.ResourceAreaWidth != 0)
					resource.Width = View.AppointmentDisplayOptions.ResourceAreaWidth;
				else {
					// FixedWidth is turned off so BestFitColumns can resize this column, and the
					// saved value is put back at the end.
					bool fixedWidth = resource.OptionsColumn.FixedWidth;
					resource.OptionsColumn.FixedWidth = false;
					gridView.BestFitColumns();
					System.Windows.Forms.Padding padding = gridView.UserCellPadding;
					// Row width left after the status line padding and the horizontal cell padding
					// are taken from the view's width.
					int usableRowWidth = Bounds.Width - gridView.StatusLinePadding.Size.Width - padding.Size.Width;
					int? tempWidth = gridView.Columns["Time"]?.Width;
					// If there is no Time column the subtraction yields null and maxWidth becomes
					// 0.
					int maxWidth = (usableRowWidth - tempWidth) ?? 0;
					int timeWidth = gridView.Columns["Subject"]?.Width ?? 0;
					int resourceWidth = resource.GetBestWidth() + ResourceRightPadding;
					// Example: usable width 800 and Time 150 give maxWidth 650; Subject 300 and
					// padding.Left 4 give 346. A best width of 400 exceeds that; since 300 < 346
					// the maximum stays 346 and the minimum is 50. With Subject 400 the maximum
					// would be 650 / 3 = 216.
					int maxResourceWidth = maxWidth - timeWidth - padding.Left;
					if(maxResourceWidth < resourceWidth) {
						if(timeWidth < maxResourceWidth)
							maxResourceWidth = Math.Max(1, maxResourceWidth);
						else
							maxResourceWidth = maxWidth / 3;
						resource.MaxWidth = maxResourceWidth;
						resource.MinWidth = Math.Min(50, maxResourceWidth);
					}
					// The width is still set to the best fit; the MinWidth and MaxWidth set above
					// are the bounds applied alongside it.
					resource.Width = resourceWidth;
					resource.OptionsColumn.FixedWidth = fixedWidth;
				}
			}
			base.CalcFinalLayout();
			// The grid is initialized before its view info is read, so a grid not yet loaded still
			// yields cell padding.
			if(!GridControl.IsLoaded)
				GridControl.ForceInitialize();
			GridViewInfo gridViewInfo = gridView.GetViewInfo() as GridViewInfo;
			// Without a GridViewInfo the time width is calculated with zero horizontal padding.
			int tWidth = CalculateTimeWidth((AgendaViewAppointmentDisplayOptions)this.AppointmentDisplayOptions, gridViewInfo?.CellPadding.Horizontal ?? 0);
			GridControl.Bounds = Bounds;
			GridColumn gridColumn = gridView.Columns["Time"];
			// Example: a view 600 wide and a calculated width of 350 give 300, half the view; 250
			// would be kept.
			gridColumn.Width = tWidth > Bounds.Width / 2 ? Bounds.Width / 2 : tWidth;
			// Without grid view info the preview indent and the navigation button intervals are
			// left as they were.
			if(gridViewInfo == null)
				return;
			int previewIndentCorrection = CalculatePreviewIndentCorrection(gridViewInfo);
			// The preview text starts past the Time column, its left cell padding and the image
			// gap, shifted left by the negative padding correction.
			gridView.PreviewIndent = previewIndentCorrection + AppointmentImageIndent + gridViewInfo.CellPadding.Left + gridColumn.Width;
			ExecuteNavigationButtonsIntervalCalculation(CancellationToken.Token);
		}
		public override bool MakeAppointmentVisibleInScrollContainers(Appointment appointment) {
			return base.MakeAppointmentVisibleInScrollContainers(appointment);
		}
		/// <summary>
		/// On the last row the focused handle is kept, so the current appointment is returned
		/// again; null comes back when the row object is not an appointment view info.
		/// </summary>
		internal AgendaAppointmentViewInfo SelectNextAppointmentViewInfo() {
			GridView gridView = View.GridControl.MainView as GridView;
			if(gridView == null)
				return null;
			int rowHandle = gridView.IsLastRow? gridView.FocusedRowHandle : gridView.FocusedRowHandle + 1;
			return GetViewInfoByRowHandle(gridView, rowHandle);
		}
		internal AgendaAppointmentViewInfo SelectPrevAppointmentViewInfo() {
			GridView gridView = View.GridControl.MainView as GridView;
			if(gridView == null)
				return null;
			// On the first row the focused handle is kept instead of stepping back.
			int newRowHandle = gridView.IsFirstRow ? gridView.FocusedRowHandle : gridView.FocusedRowHandle - 1;
			return GetViewInfoByRowHandle(gridView, newRowHandle);
		}
		protected internal override ViewInfoBasePreliminaryLayoutResult CreatePreliminaryLayoutResult() {
			return new AgendaViewPreliminaryLayoutResult();
		}
		/// <summary>
		/// Appointment layout here is done per cell by the content calculator in
		/// CalculateAppointments and by the grid's cell drawing.
		/// </summary>
		protected internal override void ExecuteAppointmentLayoutCalculatorCore(GraphicsCache cache) {
		}
		/// <summary>
		/// A miss or a navigation button hit is left to the scheduler's own hit test; any other
		/// grid hit is wrapped so CalculateAppointmentsHitInfo can map it to an appointment.
		/// </summary>
		protected internal override SchedulerHitInfo CalculateLayoutHitInfo(Point pt) {
			GridHitInfo hitInfo = (GridHitInfo)View.GridControl.MainView.CalcHitInfo(TranslateToGridFromSchedulerPoint(pt));
			if(hitInfo.HitTest == GridHitTest.None || hitInfo.HitTest == GridHitTest.NavigationButton)
				return base.CalculateLayoutHitInfo(pt);
			return new AgendaGridSchedulerHitInfo(hitInfo);
		}
		/// <summary>
		/// Returns false for every element kind without calling the base implementation.
		/// </summary>
		protected internal override bool RaiseLayoutViewInfoCustomizing(LayoutElementKind kind, GraphicsCache cache) {
			return false;
		}
		/// <summary>
		/// Only a wrapped grid hit with a view info on a row cell, group button or group row cell
		/// becomes the appointment's own hit info; other wrapped hits are returned unchanged.
		/// </summary>
		protected internal override SchedulerHitInfo CalculateAppointmentsHitInfo(Point pt, SchedulerHitInfo layoutHitInfo) {
			AgendaGridSchedulerHitInfo agendaGridSchedulerHitInfo = layoutHitInfo as AgendaGridSchedulerHitInfo;
			if(agendaGridSchedulerHitInfo == null)
				return base.CalculateAppointmentsHitInfo(pt, layoutHitInfo);
			GridHitInfo gridHitInfo = agendaGridSchedulerHitInfo.GridHitInfo;
			if(agendaGridSchedulerHitInfo.ViewInfo == null)
				return base.CalculateAppointmentsHitInfo(pt, layoutHitInfo);
			if(gridHitInfo.HitTest == GridHitTest.RowCell || gridHitInfo.HitTest == GridHitTest.RowGroupButton || gridHitInfo.HitTest == GridHitTest.GroupRowCell)
				return new SchedulerHitInfo(agendaGridSchedulerHitInfo.ViewInfo, agendaGridSchedulerHitInfo.ViewInfo.HitTestType);
			return layoutHitInfo;
		}
		/// <summary>
		/// Called from the constructor; UnsubscribeGridViewEvents, called from Dispose, removes the
		/// same five handlers.
		/// </summary>
		protected internal virtual void SubscribeGridViewEvents() {
			GridView gridView = View.GridControl.MainView as GridView;
			gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(OnGridViewFocusedRowChanged);
			gridView.GroupRowCollapsing += new RowAllowEventHandler(OnGridViewGroupRowCollapsing);
			gridView.RowCellStyle += new RowCellStyleEventHandler(OnGridViewRowCellStyle);
			gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(OnGridViewCustomDrawCell);
			gridView.CalcRowHeight += new RowHeightEventHandler(OnGridViewCalcRowHeight);
		}
		protected internal virtual void UnsubscribeGridViewEvents() {
			GridView gridView = View.GridControl.MainView as GridView;
			if(gridView == null)
				return;
			gridView.FocusedRowChanged -= new FocusedRowChangedEventHandler(OnGridViewFocusedRowChanged);
			gridView.GroupRowCollapsing -= new RowAllowEventHandler(OnGridViewGroupRowCollapsing);
			gridView.RowCellStyle -= new RowCellStyleEventHandler(OnGridViewRowCellStyle);
			gridView.CustomDrawCell -= new RowCellCustomDrawEventHandler(OnGridViewCustomDrawCell);
			gridView.CalcRowHeight -= new RowHeightEventHandler(OnGridViewCalcRowHeight);
		}
		protected internal virtual SchedulerToGridSelectionSynchronizer CreateSelectionSynchronizer() {
			return new SchedulerToGridSelectionSynchronizer(View.Control.AppointmentSelectionController, GridControl);
		}
		/// <summary>
		/// Returns a new list, so callers cannot change the list bound to the grid.
		/// </summary>
		protected internal override IList<IAppointmentView> GetVisibleAppointmentViewInfos() {
			return new List<IAppointmentView>(PreliminaryLayoutResult.AgendaAppointmentViewInfos);
		}
		protected internal override DxHtmlRootElement GetHorizontalAppointmentHtmlElement(Appointment appointment) {
			return View.Control.HtmlElementController.GetHtmlElement(appointment, View.HtmlTemplates.Appointment);
		}
		protected override void Dispose(bool disposing) {
			// Handlers are detached first so the grid stops calling into this object while it is
			// being disposed.
			UnsubscribeGridViewEvents();
			if(this.selectionSynchronizer != null)
				this.selectionSynchronizer.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// No cell containers hold appointments in this view, so there is nothing to clear.
		/// </summary>
		protected override void ClearCellContainerAppointments() {
		}
		protected override ChangeActions PrepareChangeActionsCore(GraphicsCache cache, Rectangle bounds) {
			// Before the first preliminary pass finishes the whole view must be laid out;
			// afterwards this view reports no extra change actions.
			if(!PreliminaryLayoutResult.Calculated)
				return ChangeActions.WholeViewRelayoutRequired;
			return ChangeActions.None;
		}
		#endregion
		/// <summary>
		/// Returns a negative shift: half the painter's preview text padding when the skin gives no
		/// margins, else the skin's left margin. Example: padding 8 gives -4.
		/// </summary>
		int CalculatePreviewIndentCorrection(GridViewInfo gridViewInfo) {
			int previewTextHorizontalPadding;
			SkinPaddingEdges contentMargins = GetPreviewRowContentMargins();
			if(contentMargins == null || contentMargins.IsEmpty)
				previewTextHorizontalPadding = -gridViewInfo.Painter.ElementsPainter.RowPreview.GetPreviewTextHorizontalPadding(gridViewInfo) / 2;
			else
				previewTextHorizontalPadding = -GetPreviewRowContentMargins().Left;
			return previewTextHorizontalPadding;
		}
		/// <summary>
		/// Goes through screen coordinates because the scheduler control and the grid each measure
		/// points from their own client origin.
		/// </summary>
		Point TranslateToGridFromSchedulerPoint(Point pt) {
			Point screenPoint = View.Control.PointToScreen(pt);
			return GridControl.PointToClient(screenPoint);
		}
		void ApplyAppointmentDisplayOptions(SchedulerGridView gridView, AgendaViewAppointmentDisplayOptions options) {
			gridView.Columns["ResourceText"].Visible = options.ShowResource;
			// The Time column stays visible if it has anything to show: a start or end time,
			// continue arrows or a label.
			gridView.Columns["Time"].Visible =
				options.StartTimeVisibility != AppointmentTimeVisibility.Never ||
				options.EndTimeVisibility != AppointmentTimeVisibility.Never ||
				options.ContinueArrowDisplayType != AppointmentContinueArrowDisplayType.Never ||
				options.ShowLabel;
			if(gridView.Columns["Time"].Visible)
				gridView.Columns["Time"].VisibleIndex = 0;
			// SubjectAreaHeight becomes the grid's row height; OnGridViewCalcRowHeight only raises
			// it further when this value is 0.
			gridView.RowHeight = options.SubjectAreaHeight;
		}
		/// <summary>
		/// Fills PreliminaryLayoutResult with view infos for the visible interval, then lays out
		/// each one's content. The content calculator is subscribed to control events only for the
		/// loop, and selection is updated against the first cell container.
		/// </summary>
		void CalculateAppointments() {
			AgendaViewAppointmentsCalculator calculator = new AgendaViewAppointmentsCalculator();
			calculator.CalculateAppointmentViewInfos(View.GetAppointments(), VisibleIntervals.Interval, TimeZoneHelper, this, PreliminaryLayoutResult);
			AgendaAppointmentContentLayoutCalculator contentCalculator = new AgendaAppointmentContentLayoutCalculator(this, Painter.AppointmentPainter);
			View.Control.SubscribeAppointmentContentLayoutCalculatorEvents(contentCalculator);
			foreach(AgendaAppointmentViewInfo info in PreliminaryLayoutResult.AgendaAppointmentViewInfos)
				contentCalculator.CalculateContentLayout(info);
			View.Control.UnsubscribeAppointmentContentLayoutCalculatorEvents(contentCalculator);
			UpdateAppointmentsSelection(PreliminaryLayoutResult.CellContainers[0]);
		}
		/// <summary>
		/// Delegates to AgendaGridLayoutCalculator with the arrow width, image gap, cell padding
		/// and DPI scale; DirectX paint may be null when no provider exists.
		/// </summary>
		int CalculateTimeWidth(AgendaViewAppointmentDisplayOptions options, int horizontalPadding) {
			AgendaGridLayoutCalculator calculator = new AgendaGridLayoutCalculator(options, GetArrowImageWidth(), AppointmentImageIndent, horizontalPadding, ScaleDPI, View.Control?.DirectXProvider?.DirectXPaint);
			return calculator.CalculateTimeWidth(PaintAppearance.Appointment);
		}
		/// <summary>
		/// Raster width is used when raster arrows are loaded, otherwise the SVG start arrow's
		/// width truncated to an int, or 0 when there is none.
		/// </summary>
		int GetArrowImageWidth() {
			if(appointmentEndContinueArrow !=  null)
				return appointmentStartContinueArrow.Width;
			return (int)(appointmentStartContinueArrowSvg?.Width ?? 0);
		}
		/// <summary>
		/// Subject text is made bold when requested, and the three agenda columns are centered
		/// vertically.
		/// </summary>
		void OnGridViewRowCellStyle(object sender, RowCellStyleEventArgs e) {
			string fieldName = e.Column.FieldName;
			if(fieldName == "Subject" && View.AppointmentDisplayOptions.SubjectBold)
				e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
			if(fieldName == "Subject" || fieldName == "Time" || fieldName == "ResourceText")
				e.Appearance.TextOptions.VAlignment = VertAlignment.Center;
		}
		void OnGridViewGroupRowCollapsing(object sender, RowAllowEventArgs e) {
			// Group rows can never be collapsed.
			e.Allow = false;
		}
		/// <summary>
		/// Keeps focus on data rows. When focus moves to a negative handle other than the new-item
		/// or auto-filter row, it goes to row 0 if nothing was focused before, back to the previous
		/// row on a left or right mouse press, or else one row on in the direction of travel.
		/// </summary>
		void OnGridViewFocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
			if(e.FocusedRowHandle == GridControl.NewItemRowHandle || e.FocusedRowHandle == GridControl.AutoFilterRowHandle)
				return;
			int newRow;
			GridView gridView = (GridView)sender;
			if(e.FocusedRowHandle < 0) {
				if(e.PrevFocusedRowHandle == GridControl.InvalidRowHandle)
					newRow = 0;
				else if(System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Left || System.Windows.Forms.Control.MouseButtons == System.Windows.Forms.MouseButtons.Right)
					newRow = e.PrevFocusedRowHandle;
				else {
					int prevFocusedRowVisibleIndex = gridView.GetVisibleIndex(e.PrevFocusedRowHandle);
					int focusedRowVisibleIndex = gridView.GetVisibleIndex(e.FocusedRowHandle);
					// Example: previous handle 4 at visible index 5 and the new row at index 4
					// means moving up, so handle 3 is chosen.
					if(prevFocusedRowVisibleIndex > focusedRowVisibleIndex)
						newRow = e.PrevFocusedRowHandle - 1;
					else
						newRow = e.PrevFocusedRowHandle + 1;
					if(newRow < 0)
						newRow = 0;
					if(newRow >= gridView.DataRowCount)
						newRow = gridView.DataRowCount - 1;
				}
				// The last clamp also covers an empty grid, where DataRowCount - 1 is -1; setting
				// a non-negative handle raises this event again, but that pass returns without
				// change.
				gridView.FocusedRowHandle = newRow < 0 ? 0 : newRow;
			}
		}
		/// <summary>
		/// Paints the three agenda columns itself and sets Handled for each; other columns are left
		/// to the grid.
		/// </summary>
		void OnGridViewCustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
			SchedulerGridView view = sender as SchedulerGridView;
			if(view == null)
				return;
			SchedulerCoordConverter translator = SchedulerCoordConverter.CreateCoordConverter(View.Control.IsRightToLeft);
			Rectangle bounds = e.Bounds;
			// The height of a sample text line centers images vertically; an odd height is rounded
			// up so the halving stays even. Example: 15 becomes 16, and a 12-pixel image is offset
			// by 2.
			int stringHeight = e.Appearance.CalcTextSizeInt(e.Cache, "sW", 0).Height;
			if(stringHeight % 2 != 0)
				stringHeight++;
			SvgPalette palette = GetPalette(e.Appearance.ForeColor);
			// Time cell: an optional start arrow at the left edge, the time text after it, then an
			// optional end arrow after the measured text. Each rectangle goes through the
			// converter so it is mirrored in right-to-left layout.
			if(e.Column.FieldName == "Time") {
				int startX = AppointmentImageIndent;
				AgendaAppointmentViewInfo agendaAppointmentViewInfo = GetViewInfoByRowHandle(view, e.RowHandle);
				if(agendaAppointmentViewInfo.HasStartContinueItem) {
					Size imageSize = CalcImageSize(appointmentStartContinueArrow, appointmentStartContinueArrowSvg, e.Cache.ScaleFactor);
					Rectangle imageBounds = new Rectangle(new Point(bounds.X, bounds.Y + (stringHeight - imageSize.Height) / 2), imageSize);
					DrawStartContinueItem(e.Cache, translator.Transform(bounds, imageBounds), palette);
					startX += imageSize.Width;
				}
				Rectangle textBounds = translator.Transform(bounds, Rectangle.FromLTRB(bounds.Left + startX, bounds.Top, bounds.Right, bounds.Bottom));
				e.Appearance.DrawString(e.Cache, e.DisplayText, textBounds);
				if(agendaAppointmentViewInfo.HasEndContinueItem) {
					Size stringSize = e.Appearance.CalcTextSizeInt(e.Cache, e.DisplayText, 0);
					Size imageSize = CalcImageSize(appointmentEndContinueArrow, appointmentEndContinueArrowSvg, e.Cache.ScaleFactor);
					// Example: a 10-pixel start arrow gives startX 13; with text 60 wide the end
					// arrow begins at bounds.X + 13 + 3 + 60.
					Rectangle imageBounds = new Rectangle(new Point(bounds.X + startX + AppointmentImageIndent + stringSize.Width, bounds.Y + (stringHeight - imageSize.Height) / 2), imageSize);
					DrawEndContinueItem(e.Cache, translator.Transform(bounds, imageBounds), palette);
				}
				e.Handled = true;
			}
			// Subject cell: the view info's image items are laid out in order, each followed by
			// the image gap, and the text starts after the last one.
			if(e.Column.FieldName == "Subject") {
				int startX = AppointmentImageIndent;
				AgendaAppointmentViewInfo AgendaAppointmentViewInfo = GetViewInfoByRowHandle(view, e.RowHandle);
				foreach(ViewInfoItem item in AgendaAppointmentViewInfo.Items) {
					ViewInfoImageItem imageItem = item as ViewInfoImageItem;
					if(imageItem != null) {
						Size imageSize = CalcImageSize(imageItem.Image, imageItem.SvgImage, e.Cache.ScaleFactor);
						int offset = (stringHeight - imageSize.Height) / 2;
						Rectangle imageBounds = translator.Transform(bounds, new Rectangle(new Point(bounds.X + startX, bounds.Y + offset), imageSize));
						DrawImageItem(e.Cache, imageItem, imageBounds, palette);
						startX += imageSize.Width + AppointmentImageIndent;
					}
				}
				Rectangle stringRectangle = translator.Transform(bounds, Rectangle.FromLTRB(bounds.Left + startX, bounds.Top, bounds.Right, bounds.Bottom));
				// Text wraps when rows have a fixed subject height, multi-line subjects are
				// allowed or rows auto-size; otherwise the text rectangle is cut to one line.
				if(View.AppointmentDisplayOptions.SubjectAreaHeight != 0 || View.AppointmentDisplayOptions.AllowMultiLineSubject || AppointmentAutoHeight)
					e.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
				else
					stringRectangle.Height = stringHeight;
				// HTML text goes through the string painter, an HTML template element is measured
				// and drawn in the text rectangle, and plain text is drawn directly.
				if(View.GetAllowHtmlText()) {
					e.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
					StringCalculateArgs stringCalculateArgs = new StringCalculateArgs(e.Cache, e.Appearance, e.DisplayText, stringRectangle, View) { AllowPartiallyVisibleRows =  true, RoundTextHeight = false };
					StringPainter.Default.DrawString(e.Cache, StringPainter.Default.Calculate(stringCalculateArgs));
				}
				else if(AgendaAppointmentViewInfo.HtmlElement != null) {
					using(GraphicsCacheDxHtmlWrapper wrapper = new GraphicsCacheDxHtmlWrapper(e.Cache, view.Scheduler.HtmlTemplateContext)) {
						AgendaAppointmentViewInfo.HtmlElement.Calc(wrapper, stringRectangle, AgendaAppointmentViewInfo.Appearance.GetFont(), AgendaAppointmentViewInfo.Appearance.GetForeColor());
						AgendaAppointmentViewInfo.HtmlElement.Draw(wrapper);
					}
				}
				else
					e.Appearance.DrawString(e.Cache, e.DisplayText, stringRectangle);
				e.Handled = true;
			}
			if(e.Column.FieldName == "ResourceText") {
				// Resource text wraps within the whole cell.
				e.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
				e.Appearance.DrawString(e.Cache, e.DisplayText, e.Bounds);
				e.Handled = true;
			}
		}
		SvgPalette GetPalette(Color color) {
			// Uses the control's cached palette for the color when there is one, otherwise builds
			// a palette for it.
			return View?.Control?.ColoredSkinElementCache.GetAppointmentImagePalette(color) ?? CYMENEX.XtraScheduler.Internal.Drawing.AppointmentContentImageContainer.CreateAppointmentImageSvgPalette(color);
		}
		void DrawImageItem(GraphicsCache cache, ViewInfoImageItem imageItem, Rectangle bounds, SvgPalette palette) {
			// A raster image is drawn stretched to the bounds; an SVG is drawn at its content size
			// centered in them.
			if(imageItem.Image != null) {
				cache.DrawImage(imageItem.Image, bounds);
				return;
			}
			if(imageItem.SvgImage != null) {
				Size contentSize = imageItem.CalcContentSize(cache, bounds);
				cache.DrawSvgImage(imageItem.SvgImage, CYMENEX.Skins.RectangleHelper.GetCenterBounds(bounds, contentSize), palette);
			}
		}
		void DrawStartContinueItem(GraphicsCache cache, Rectangle bounds, SvgPalette palette) {
			if(appointmentStartContinueArrow !=  null) {
				cache.DrawImage(appointmentStartContinueArrow, bounds);
				return;
			}
			if(appointmentStartContinueArrowSvg !=  null)
				cache.DrawSvgImage(appointmentStartContinueArrowSvg, bounds, palette);
		}
		void DrawEndContinueItem(GraphicsCache cache, Rectangle bounds, SvgPalette palette) {
			if(appointmentEndContinueArrow !=  null) {
				cache.DrawImage(appointmentEndContinueArrow, bounds);
				return;
			}
			if(appointmentEndContinueArrowSvg !=  null)
				cache.DrawSvgImage(appointmentEndContinueArrowSvg, bounds, palette);
		}
		/// <summary>
		/// Raster images keep their pixel size; SVG size is multiplied by the scale factor, with
		/// null treated as 1, and truncated. Example: 16x16 at 1.5 gives 24x24; no image gives
		/// Size.Empty.
		/// </summary>
		Size CalcImageSize(Image img, SvgImage svgImage, float? scaleFactor) {
			if(img != null)
				return img.Size;
			if(svgImage == null)
				return Size.Empty;
			return new Size((int)(svgImage.Width * (scaleFactor ?? 1)), (int)(svgImage.Height * (scaleFactor ?? 1)));
		}
		/// <summary>
		/// Grows only data rows, and only when the subject height is not fixed and auto-height or
		/// multi-line subjects are on. The height covers the images, when auto-height is on, and
		/// the wrapped subject text, each plus vertical cell padding; it never shrinks.
		/// </summary>
		void OnGridViewCalcRowHeight(object sender, RowHeightEventArgs e) {
			if(View.AppointmentDisplayOptions.SubjectAreaHeight != 0 || !(AppointmentAutoHeight || View.AppointmentDisplayOptions.AllowMultiLineSubject) || e.RowHandle < 0)
				return;
			SchedulerGridView gridView = sender as SchedulerGridView;
			if(gridView == null)
				return;
			GridViewInfo viewInfo = gridView.GetViewInfo() as GridViewInfo;
			int startX = AppointmentImageIndent;
			AgendaAppointmentViewInfo AgendaAppointmentViewInfo = GetViewInfoByRowHandle(gridView, e.RowHandle);
			foreach(ViewInfoItem item in AgendaAppointmentViewInfo.Items) {
				ViewInfoImageItem imageItem = item as ViewInfoImageItem;
				if(imageItem != null) {
					// SVG images are measured without a scale factor here, unlike when they are
					// drawn.
					Size imageSize = CalcImageSize(imageItem.Image, imageItem.SvgImage, null);
					if(AppointmentAutoHeight && e.RowHeight < imageSize.Height + (viewInfo.CellPadding.Bottom + viewInfo.CellPadding.Top))
						e.RowHeight = imageSize.Height + (viewInfo.CellPadding.Bottom + viewInfo.CellPadding.Top);
					startX += imageSize.Width + AppointmentImageIndent;
				}
			}
			GridColumn column = gridView.Columns["Subject"];
			int cellWidth = column.VisibleWidth;
			// The laid-out width of the column captioned "Subject" is used when present, else the
			// column's visible width.
			GridColumnInfoArgs columnInfo = viewInfo.ColumnsInfo.FirstOrDefault(ci => ci.Caption == "Subject");
			if(columnInfo != null)
				cellWidth = columnInfo.Bounds.Width;
			// The text width leaves out the images and gaps placed before the text and the left
			// and right cell padding.
			int stringWidth = cellWidth - startX - viewInfo.CellPadding.Right - viewInfo.CellPadding.Left;
			// Measuring uses a graphics context created at the scheduler's DPI scale and released
			// once measuring is done.
			GraphicsInfo graphicsInfo = new GraphicsInfo();
			graphicsInfo.AddGraphics(null, ScaleDPI);
			string stringToDisplay = gridView.GetRowCellDisplayText(e.RowHandle, column);
			SizeF stringSize = SizeF.Empty;
			// Wrapping is set on the grid's shared row paint appearance before the text is
			// measured.
			viewInfo.PaintAppearance.Row.TextOptions.WordWrap = WordWrap.Wrap;
			if(View.GetAllowHtmlText()) {
				StringCalculateArgs stringCalculateArgs = new StringCalculateArgs(graphicsInfo.Cache, viewInfo.PaintAppearance.Row, stringToDisplay, new Rectangle(0, 0, stringWidth, int.MaxValue), View) {
					AllowPartiallyVisibleRows = View.GetAllowPartiallyVisibleTextRows(), RoundTextHeight = false
				};
				stringSize = StringPainter.Default.Calculate(stringCalculateArgs).Bounds.Size;
			}
			else if(AgendaAppointmentViewInfo.HtmlElement != null) {
				using(GraphicsCacheDxHtmlWrapper wrapper = new GraphicsCacheDxHtmlWrapper(graphicsInfo.Cache, gridView.Scheduler.HtmlTemplateContext))
					stringSize = AgendaAppointmentViewInfo.HtmlElement.Calc(wrapper, new Rectangle(0, 0, stringWidth, int.MaxValue), AgendaAppointmentViewInfo.Appearance.GetFont(), AgendaAppointmentViewInfo.Appearance.GetForeColor());
			}
			else {
				// The row font is made bold only for measuring, then restored, and the temporary
				// font is disposed.
				Font oldFont = viewInfo.PaintAppearance.Row.Font;
				Font f = null;
				if(View.AppointmentDisplayOptions.SubjectBold)
					viewInfo.PaintAppearance.Row.Font = f = new Font(viewInfo.PaintAppearance.Row.Font, FontStyle.Bold);
				stringSize = viewInfo.PaintAppearance.Row.CalcTextSize(graphicsInfo.Cache, stringToDisplay, stringWidth);
				viewInfo.PaintAppearance.Row.Font = oldFont;
				if(f != null) f.Dispose();
			}
			graphicsInfo.ReleaseGraphics();
			// Compared with the float height but set to the floored value. Example: height 33.6
			// with padding 2 + 2 exceeds a row of 20, so the row becomes 33 + 4 = 37.
			if(e.RowHeight < stringSize.Height + (viewInfo.CellPadding.Bottom + viewInfo.CellPadding.Top))
				e.RowHeight = (int)Math.Floor(stringSize.Height) + (viewInfo.CellPadding.Bottom + viewInfo.CellPadding.Top);
		}
		AgendaAppointmentViewInfo GetViewInfoByRowHandle(BaseView gridView, int rowHandle) {
			// Row objects are elements of the bound view-info list; any other row yields null.
			return gridView.GetRow(rowHandle) as AgendaAppointmentViewInfo;
		}
		SkinPaddingEdges GetPreviewRowContentMargins() {
			// Left margin source for CalculatePreviewIndentCorrection; a skin without the grid
			// preview element gives empty margins.
			SkinElement element = GridSkins.GetSkin(GridControl.MainView)[GridSkins.SkinGridPreview];
			if(element == null)
				return SkinPaddingEdges.Empty;
			return element.ContentMargins;
		}
	}
	#endregion
}
