/*
 * Defines the shared drawing pipeline for scheduler views: Initialize builds the sub-painters
 * through factory methods that subclasses supply, and Draw paints one frame in a fixed order of
 * borders, cell containers, headers, today-highlight borders, appointments with the time
 * indicator, more buttons and navigation buttons. While a drag animation runs, Draw paints only
 * appointments and the animator's frame. Appointments are drawn under the skin manager's global
 * lock, and the more-button and navigation-button collections are locked while they are
 * enumerated. Cell status painting fills each visible cell with the highest-priority status among
 * the appointments covering it.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Collections.Generic;
using System.Collections;
using System.Linq;

using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;

using CYMENEX.Utils;

#endregion

namespace CYMENEX.XtraScheduler.Drawing {
	using CYMENEX.XtraScheduler.Commands;
    public abstract class ViewPainter : ViewPainterBase {
        /// <summary>
        /// Does nothing for a null object; the object's context button layout is checked before its
        /// view info is handed to the painter.
        /// </summary>
        internal static void DrawContextButtons(GraphicsCache cache, SupportContextItemObject supportContextButtonObject, Rectangle bounds) {
            if (supportContextButtonObject == null)
                return;
            ContextItemCollectionPainter painter = new ContextItemCollectionPainter();

            supportContextButtonObject.CheckContextButtonsLayout();
            ContextItemCollectionInfoArgs args = new ContextItemCollectionInfoArgs(supportContextButtonObject.ContextButtonsViewInfo, cache, bounds);
            painter.Draw(args);
        }
        protected ViewPainter(bool isRightToLeft)
            : base(isRightToLeft) {
		}
		/// <summary>
		/// Must run before any Draw call, because drawing goes through the painters created here.
		/// The header tab painter is built after the button panel painter it receives, and the tab
		/// area painter after the header tab painter it wraps, so this order matters. Every created
		/// painter then takes this painter's DPI scale; the navigation button painter and the
		/// appointment status painter are only touched when they are not null.
		/// </summary>
		public override void Initialize() {
			HorizontalHeaderPainter = CreateHorizontalHeaderPainter();
			VerticalHeaderPainter = CreateVerticalHeaderPainter();
			AppointmentPainter = CreateAppointmentPainter();
			MoreButtonPainter = CreateMoreButtonPainter();
            NavigationButtonPainter = CreateNavigationButtonPainter();
			HeaderTabButtonsPanelPainter = CreateHeaderTabButtonsPanelPainter();
			TabAreaButtonPanelPainter = CreateTabAreaButtonsPanelPainter();
			HeaderTabPainter = CreateHeaderTabPainter(HeaderTabButtonsPanelPainter);
			TabAreaPainter = CreateTabAreaPainter(HeaderTabPainter);		   

			HorizontalHeaderPainter.ScaleDPI = ScaleDPI;
			VerticalHeaderPainter.ScaleDPI = ScaleDPI;
			AppointmentPainter.ScaleDPI = ScaleDPI;
			if(AppointmentPainter.StatusPainter != null) {
				AppointmentPainter.StatusPainter.ScaleDPI = ScaleDPI;
				AppointmentPainter.StatusPainter.Initialize();
			}
			MoreButtonPainter.ScaleDPI = ScaleDPI;
			HeaderTabPainter.ScaleDPI = ScaleDPI;
			TabAreaPainter.ScaleDPI = ScaleDPI;
            if(NavigationButtonPainter != null) { 
                NavigationButtonPainter.ScaleDPI = ScaleDPI;
            }
		}
		public SchedulerHeaderPainter HorizontalHeaderPainter { get; private set; }
		public SchedulerHeaderPainter VerticalHeaderPainter { get; private set; }
		public AppointmentPainter AppointmentPainter { get; private set; }
		public MoreButtonPainter MoreButtonPainter { get; private set; }
		public NavigationButtonPainter NavigationButtonPainter { get; private set; }		
		public SchedulerHeaderPainter TabAreaPainter { get; private set; }
		public SchedulerHeaderPainter HeaderTabPainter { get; private set; }
		internal BaseButtonsPanelPainter HeaderTabButtonsPanelPainter { get; private set; }
		internal BaseButtonsPanelPainter TabAreaButtonPanelPainter { get; private set; }
		#region HideSelection
		bool hideSelection;
		/// <summary>
		/// Setting this pushes the value to both header painters, so it requires Initialize to have
		/// created them first.
		/// </summary>
		public virtual bool HideSelection {
			get { return hideSelection; }
			set {
				hideSelection = value;
				HorizontalHeaderPainter.HideSelection = value;
				VerticalHeaderPainter.HideSelection = value;
			}
		}
		#endregion

		/// <summary>
		/// Separator widths and view overlap default to zero here.
		/// </summary>
		public virtual int ViewAndScrollbarVerticalSeparatorWidth {
			get { return 0; }
		}
		public virtual int ViewAndScrollbarHorizontalSeparatorHeight {
			get { return 0; }
		}
		public virtual int ViewAreaOverlap {
			get { return 0; }
		}
        public virtual bool EnhancedBorderCalculation { get { return false; } }
		/// <summary>
		/// Both methods expect AppointmentPainter.StatusPainter to exist, since they set its
		/// DirectX bitmap drawing flag directly.
		/// </summary>
		internal virtual void ForceImageCacheRecreation() {
			AppointmentPainter.StatusPainter.IsInDirectXBitmapDrawing = true;
		}
		internal virtual void ResetImageCacheRecreation() {
			AppointmentPainter.StatusPainter.IsInDirectXBitmapDrawing = false;
		}

		#region CreatePainter
		/// <summary>
		/// Each concrete view supplies these; Initialize calls every create method in this region,
		/// but not SelectCellsLayoutPainter or GetDefaultAppearances.
		/// </summary>
		protected internal abstract ViewPainterBase SelectCellsLayoutPainter();
		protected internal abstract SchedulerHeaderPainter CreateHorizontalHeaderPainter();
		protected internal abstract SchedulerHeaderPainter CreateVerticalHeaderPainter();
		protected internal abstract NavigationButtonPainter CreateNavigationButtonPainter();
		protected internal abstract AppointmentPainter CreateAppointmentPainter();
		protected internal abstract AppearanceDefaultInfo[] GetDefaultAppearances();
		protected internal virtual SchedulerHeaderPainter CreateTabAreaPainter(SchedulerHeaderPainter tabPainter) {
			return new TabAreaPainter(IsRightToLeft, tabPainter);
		}
		protected internal virtual BaseButtonsPanelPainter CreateHeaderTabButtonsPanelPainter() {
			return new SchedulerTabHeaderButtonPanelPainter();
		}
		protected internal virtual BaseButtonsPanelPainter CreateTabAreaButtonsPanelPainter() {
			return new SchedulerTabAreaButtonPanelPainter();
		}
		protected internal virtual SchedulerHeaderPainter CreateHeaderTabPainter(ObjectPainter buttonPainter) {
			return new SchedulerHeaderTabPainter(IsRightToLeft, buttonPainter);
		}
		protected virtual MoreButtonPainter CreateMoreButtonPainter() {
			return new MoreButtonPainter(IsRightToLeft);
		}
		#endregion CreatePainter

        #region Draw
        #region Entry Point & Common

        /// <summary>
        /// The order sets the stacking: later steps paint over earlier ones, so appointments cover
        /// cells and headers, and more and navigation buttons sit above appointments. During a drag
        /// animation only the animation frame is painted, and the method returns early.
        /// </summary>
        public virtual void Draw(GraphicsCache cache, SchedulerViewInfoBase viewInfo)
        {
            SchedulerControl control = viewInfo.View.Control;
            if (control.ShouldDrawDraggingAnimation)
            {
                DrawDraggingAnimationFrame(cache, viewInfo);
                return;
            }
            DrawBorders(cache, viewInfo);
            DrawCellContainers(cache, viewInfo);
            DrawHeaders(cache, viewInfo);
            DrawHighlightTodayAdornerBorders(cache, viewInfo);
            #region B86370
            // Holding the skin manager's global lock serializes appointment drawing with any other
            // code that takes the same lock.
            lock (SchedulerSkinManager.GlobalLock)
            {
                DrawAppointmentsAndTimeIndicator(cache, viewInfo);
            }
            #endregion
            DrawMoreButtons(viewInfo, cache);
            DrawNavigationButtons(cache, viewInfo, viewInfo.NavigationButtons, control);
            DrawCellContextButtons(cache, viewInfo);
        }
		protected virtual void DrawDraggingAnimationFrame(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			SchedulerControl control = viewInfo.View.Control;
			// The animator prepares its frame first, appointments are then drawn under the same
			// global lock, and the animator draws its frame over them last.
			control.DraggingAnimator.PrepareFramePainting();
			#region B86370
			lock (SchedulerSkinManager.GlobalLock) {
				DrawAppointments(cache, viewInfo);
			}
			#endregion
			control.DraggingAnimator.DrawAnimationFrame(cache);
		}
		/// <summary>
		/// Overload for callers holding GraphicsInfoArgs; it takes the cache from the args and
		/// draws the view info's own navigation button collection.
		/// </summary>
		public void DrawNavigationButtons(GraphicsInfoArgs e, SchedulerViewInfoBase viewInfo) {
			SchedulerControl control = viewInfo.View.Control;
			GraphicsCache cache = e.Cache;
			DrawNavigationButtons(cache, viewInfo, viewInfo.NavigationButtons, control);
		}
        void DrawCellContextButtons(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
        }
		/// <summary>
		/// Drawing the indicator after the appointments puts it on top of them; drawing it first
		/// leaves it underneath.
		/// </summary>
		protected virtual void DrawAppointmentsAndTimeIndicator(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			if (ShowTimeIndicatorOverAppointment(viewInfo.View))
				DrawTimeIndicatorOverAppointments(cache, viewInfo);
			else
				DrawTimeIndicatorUnderAppointments(cache, viewInfo);
		}
		/// <summary>
		/// Only day and timeline views carry this option; every other view draws the indicator
		/// under the appointments.
		/// </summary>
		bool ShowTimeIndicatorOverAppointment(SchedulerViewBase view) {
			DayView dayView = view as DayView;
			if (dayView != null) return dayView.TimeIndicatorDisplayOptions.ShowOverAppointment;
			TimelineView timelineView = view as TimelineView;
			if (timelineView != null) return timelineView.TimeIndicatorDisplayOptions.ShowOverAppointment;
			return false;
		}
		void DrawTimeIndicatorUnderAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			DrawTimeIndicator(cache, viewInfo);
			DrawAppointments(cache, viewInfo);
		}
		void DrawTimeIndicatorOverAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			DrawAppointments(cache, viewInfo);
			DrawTimeIndicator(cache, viewInfo);
		}
		protected virtual void DrawTimeIndicator(GraphicsCache cache, SchedulerViewInfoBase viewInfo) { 
		}
		#region DrawAppointment
		/// <summary>
		/// Both Draw paths reach appointment painting through here, so SuppressDrawAppointments
		/// also hides appointments in drag animation frames.
		/// </summary>
		protected internal virtual void DrawAppointments(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
			if (viewInfo.View.SuppressDrawAppointments)
				return;
			AppointmentPainter.DrawAppointments(cache, viewInfo);
		}
		#endregion

		public virtual void DrawBorders(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
		}
		public virtual void DrawHeaders(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
		}
		protected internal virtual void DrawCellContainers(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
		}
        /// <summary>
        /// Visits every cell of every container; the cell-level hook draws nothing in this class,
        /// so nothing appears unless a subclass overrides it.
        /// </summary>
        protected internal virtual void DrawHighlightTodayAdornerBorders(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
            for (int a = 0; a < viewInfo.CellContainers.Count; a++) {
                SchedulerViewCellContainer container = viewInfo.CellContainers[a];
                DrawHighlightTodayContainerAdornerBordersCore(cache, viewInfo, container);
            }
        }
        protected virtual void DrawHighlightTodayContainerAdornerBordersCore(GraphicsCache cache, SchedulerViewInfoBase viewInfo, SchedulerViewCellContainer container) {
            for (int a = 0; a < container.Cells.Count; a++) { 
                // Each cell is cast to BorderObjectViewInfo, so every cell must derive from that
                // type or the cast throws.
                DrawHighlightTodayCellAdornerBordersCore(cache, viewInfo, (BorderObjectViewInfo)container.Cells[a]);
            }
        }
        protected virtual void DrawHighlightTodayCellAdornerBordersCore(GraphicsCache cache, SchedulerViewInfoBase viewInfo, BorderObjectViewInfo cell) { 
        }
		/// <summary>
		/// Each container's more-button dictionary is locked while its values are enumerated, so
		/// other code that locks the same dictionary cannot change it during the loop.
		/// </summary>
		protected internal virtual void DrawMoreButtons(SchedulerViewInfoBase viewInfo, GraphicsCache cache) {
			if (!CanDrawMoreButtons(viewInfo))
				return;
			foreach (SchedulerViewCellContainer container in viewInfo.CellContainers) {
				Dictionary<TimeIntervalWrapper, MoreButton[]> containerMoreButtons = container.MoreButtons;
				lock (containerMoreButtons) {
					DrawMoreButtons(cache, container, containerMoreButtons.Select(item => item.Value));
				}
			}
		}
		/// <summary>
		/// With adorner layer rendering, buttons are drawn only during the adorner pass; otherwise
		/// they are drawn unless the view suppresses navigation buttons, which hides the more
		/// buttons as well.
		/// </summary>
		protected bool CanDrawMoreButtons(SchedulerViewInfoBase viewInfo) {
			 SchedulerViewBase view = viewInfo.View;
			if (view.SupportsAdornerLayerRender) {
				if (!view.InAdornerLayerRendering) return false;
			}
			else if (view.SuppressDrawNavigationButtons)
				return false;
			return true;
		}
		/// <summary>
		/// In relative layout mode, button coordinates are relative to the container content, so
		/// the transform and the maximum clip bounds are shifted down by ContentBounds.Y before
		/// drawing and shifted back in finally, even if drawing throws; e.g. with Y = 120, a button
		/// at y = 5 lands at y = 125.
		/// </summary>
		internal void DrawMoreButtons(GraphicsCache cache, SchedulerViewCellContainer container, IEnumerable<MoreButton[]> moreButtonsSet) {
			if (container.AppointmentLayoutMode == AppointmentLayoutMode.Relative) {
				cache.TranslateTransform(0, container.ContentBounds.Y, MatrixOrder.Prepend);
				IntersectClipper.OffsetMaximumBounds(cache, 0, container.ContentBounds.Y);
			}
			try {
				foreach (MoreButton[] moreButtons in moreButtonsSet)
					DrawMoreButtonsCore(cache, moreButtons);
			} finally {
				if (container.AppointmentLayoutMode == AppointmentLayoutMode.Relative) {
					cache.TranslateTransform(0, -container.ContentBounds.Y, MatrixOrder.Prepend);
					IntersectClipper.OffsetMaximumBounds(cache, 0, -container.ContentBounds.Y);
				}
			}
		}
        /// <summary>
        /// Slots equal to MoreButton.Empty are skipped, so arrays may hold empty placeholders.
        /// </summary>
        protected virtual void DrawMoreButtonsCore(GraphicsCache cache, MoreButton[] moreButtons) {
			int count = moreButtons.Length;
			for (int i = 0; i < count; i++) {
				if (moreButtons[i] != MoreButton.Empty)
                    MoreButtonPainter.Draw(cache, moreButtons[i]);
			}
        }
        /// <summary>
        /// Works like the array overload, but keeps the collection locked while it reads the count
        /// and the items.
        /// </summary>
        protected virtual void DrawMoreButtonsCore(GraphicsCache cache, MoreButtonCollection moreButtons) {
			lock (moreButtons) {
				int count = moreButtons.Count;
				for (int i = 0; i < count; i++) {
					if (moreButtons[i] != MoreButton.Empty)
                        MoreButtonPainter.Draw(cache, moreButtons[i]);
				}
			}
        }
		/// <summary>
		/// Uses the same visibility rule as CanDrawMoreButtons; the collection stays locked while
		/// it is counted and drawn.
		/// </summary>
		protected internal virtual void DrawNavigationButtons(GraphicsCache cache, SchedulerViewInfoBase viewInfo, NavigationButtonCollection navigationButtons, SchedulerControl control) {
			if (viewInfo.View.SupportsAdornerLayerRender) {
				if (!viewInfo.View.InAdornerLayerRendering) return;
			}
			else if (viewInfo.View.SuppressDrawNavigationButtons)
				return;
			lock (navigationButtons) {
				int count = navigationButtons.Count;
				for (int i = 0; i < count; i++) {
					NavigationButtonPainter.Draw(cache, navigationButtons[i], control);
				}
			}
		}
		#region DrawSparator
		public virtual void DrawViewAndScrollBarSeparator(GraphicsCache cache, Rectangle bounds) {
		}
		#endregion
		#region DrawCellStatuses
		protected virtual bool ShouldDrawCellStatus(SchedulerViewCellBase cell) {
			return true;
		}
		/// <summary>
		/// By default every cell is visible; overrides can narrow the range, and a first index of
		/// -1 makes the caller skip the whole container.
		/// </summary>
		protected virtual int GetFirstVisibleIndex(SchedulerViewInfoBase viewInfo, SchedulerViewCellContainer column) {
			return 0;
		}
		protected virtual int GetLastVisibleIndex(SchedulerViewInfoBase viewInfo, SchedulerViewCellContainer column) {
			return column.Cells.Count - 1;
		}
		protected virtual void DrawCellStatusesCore(SchedulerBrushCache brushCache, GraphicsCache cache, SchedulerViewInfoBase viewInfo, IEnumerable<AppointmentViewInfo> appointments, TimeInterval containerInterval) {
			DrawCellStatusesCore(brushCache, cache, viewInfo, viewInfo.ScrollOffset, appointments, containerInterval);
		}
		/// <summary>
		/// The clip is saved once for the whole pass and again for each container, which is clipped
		/// to its ClipBounds; every saved state is restored, so the caller's clip is unchanged
		/// afterwards. Each visible cell receives the scroll offset before its scrolled bounds are
		/// tested, and cells that neither lie inside nor intersect the maximum clip bounds are
		/// skipped.
		/// </summary>
		protected virtual void DrawCellStatusesCore(SchedulerBrushCache brushCache, GraphicsCache cache, SchedulerViewInfoBase viewInfo, int scrollOffset, IEnumerable<AppointmentViewInfo> appointments, TimeInterval containerInterval) {
			GraphicsClipState state0 = cache.ClipInfo.SaveClip();
			for (int i = 0; i < viewInfo.CellContainers.Count; i++) {
				SchedulerViewCellContainer container = viewInfo.CellContainers[i];
				GraphicsClipState state = cache.ClipInfo.SaveAndSetClip(container.ClipBounds);
				int last = GetLastVisibleIndex(viewInfo, container); 
				int first = GetFirstVisibleIndex(viewInfo, container); 
				if (first == -1) {
					cache.ClipInfo.RestoreClipRelease(state);
					continue;
				}
				for (int j = first; j <= last; j++) { 
					SchedulerViewCellBase cell = container.Cells[j];
					cell.ScrollOffset = scrollOffset;
					if (!cache.ClipInfo.MaximumBounds.Contains(cell.ScrollBounds))
						if (!cache.ClipInfo.MaximumBounds.IntersectsWith(cell.ScrollBounds)) {
							continue;
						}
					// Only cells whose interval lies inside the container interval get a status
					// fill.
					if (containerInterval.Contains(cell.Interval))
						DrawCellStatusCore(brushCache, cache, viewInfo, appointments, cell);
				}
				cache.ClipInfo.RestoreClipRelease(state);
			}
			cache.ClipInfo.RestoreClipRelease(state0);
		}
		internal virtual void DrawTabAreaCorners(GraphicsCache cache, SchedulerViewInfoBase viewInfo) {
		}
		/// <summary>
		/// Among appointments on the cell's resource whose interval contains the cell's interval,
		/// picks the one with the highest status priority; on a tie the first one found stays, and
		/// OutOfOffice, the top priority, ends the search early. The running maximum starts at 0,
		/// so zero-priority statuses never win, and if no appointment qualifies nothing is filled.
		/// Example: Tentative (2) then Busy (3) gives Busy, painted with a brush for that
		/// appointment's color and the Busy type.
		/// </summary>
		protected void DrawCellStatusCore(SchedulerBrushCache brushCache, GraphicsCache cache, SchedulerViewInfoBase viewInfo, IEnumerable<AppointmentViewInfo> appointments, SchedulerViewCellBase cell) {
			if (!ShouldDrawCellStatus(cell))
				return;
			AppointmentViewInfo resultV = null;
			int maxPriceValueV = 0;
			foreach (AppointmentViewInfo vi in appointments) {
				if (vi.Resource == cell.Resource && vi.AppointmentInterval.Contains(cell.Interval)) {
					int priocityValueV = GetStatusTypePriority(vi.Status.Type);
					if (priocityValueV > maxPriceValueV) {
						maxPriceValueV = priocityValueV;
						resultV = vi;
						if (resultV.Status.Type == AppointmentStatusType.OutOfOffice) break;
					}
				}
			}
			if (resultV != null && resultV.Status.Type != AppointmentStatusType.Free) {
				AppointmentStatusType appStatusTypeV = resultV.Status.Type;
				Color appColor = resultV.GetAppointmentColor(viewInfo);
				cache.FillRectangle(brushCache.GetBrush(appColor, appStatusTypeV), cell.ScrollContentBounds);
			}
		}
		/// <summary>
		/// Returns type1 on equal priority, because type2 wins only when it ranks strictly higher.
		/// </summary>
		protected AppointmentStatusType GetMorePriorityStatusType(AppointmentStatusType type1, AppointmentStatusType type2) {
			int type1Priority = GetStatusTypePriority(type1);
			if (GetStatusTypePriority(type2) > type1Priority)
				return type2;
			return type1;
		}
		/// <summary>
		/// A higher number wins when several statuses cover the same cell; Free and any type not
		/// listed rank 0.
		/// </summary>
		int GetStatusTypePriority(AppointmentStatusType type) {
			switch (type) {
				case AppointmentStatusType.OutOfOffice:
					return 4;
				case AppointmentStatusType.Busy:
					return 3;
				case AppointmentStatusType.Tentative:
					return 2;
				case AppointmentStatusType.WorkingElsewhere:
					return 1;
				default:
					return 0;
			}
		}
		#endregion
		#endregion Common
		#endregion Draw
	}
}
