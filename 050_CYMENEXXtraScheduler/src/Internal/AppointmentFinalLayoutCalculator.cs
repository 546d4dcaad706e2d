/*
 * Turns a scheduler view's preliminary appointment layout into final appointment view infos and
 * "more" buttons for each cell container. CalculateLayout first shifts containers that were
 * already calculated. It then matches each layout info collection to its cell container and runs
 * CalculateLayoutCore on it, either in sequence or through the view's thread manager. Subclasses
 * supply bounds, borders, view info creation and more buttons, while the base class fixes the
 * order in which each view info is filled. Every collection adds one to the shared
 * calculatedViewInfosCount, and in parallel modes that counter decides which task runs the closing
 * step.
 */
namespace CYMENEX.XtraScheduler.Internal {
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.Utils.Html.Internal;
	using CYMENEX.XtraScheduler;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.XtraScheduler.Internal.Implementations;
	using CYMENEX.XtraScheduler.Native;
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Threading;
	abstract class AppointmentFinalLayoutCalculator {
		readonly SchedulerViewInfoBase viewInfo;
		readonly GraphicsCache cache;
		readonly AppointmentContentLayoutCalculator contentCalculator;
		/// <summary>
		/// Number of collections CalculateLayoutCore has finished with, whether skipped, cancelled
		/// or fully calculated. Parallel tasks share it, so it is only changed through Interlocked.
		/// CalculateLayout resets it before each run.
		/// </summary>
		internal int calculatedViewInfosCount = 0;
		/// <summary>
		/// Total number of collections in this run. A parallel task compares
		/// calculatedViewInfosCount against it to see that all the work is done.
		/// </summary>
		int intermediateViewInfosToCalculateCount = 0;
		/// <summary>
		/// Stays 0 until one parallel task wins the compare-exchange from 0 to 1. This lets only
		/// one task apply selection and finish a run, even if several of them see the count
		/// complete.
		/// </summary>
		int finalStepClaimed = 0;
		/// <summary>
		/// Worked out once, in the constructor, by CalculateMinAppointmentHeight.
		/// </summary>
		readonly int appointmentViewInfoHeight = 0;
		protected abstract AppointmentViewInfoCollection CalculateFinalLayoutForCellInfo(AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer);
		internal abstract MoreButtonCollection CreateMoreButtons(AppointmentViewInfoCollection appointmentViewInfos, AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer);
		protected abstract AppointmentContentLayoutCalculator CreateAppointmentContentLayoutCalculator();
		protected abstract AppointmentViewInfo CreateAppointmentViewInfo(Appointment appointment, TimeZoneHelper timeZoneHelper);
		protected abstract Rectangle CalculateViewInfoBounds(AppointmentLayoutInfo appointment, CellContainerLayoutInfo cellContainerLayoutInfo);
		protected abstract void CalculateViewInfoBorders(AppointmentLayoutInfo intermediateViewInfo, AppointmentViewInfo appViewInfo);
		/// <summary>
		/// The constructor calls virtual and abstract members, so overrides run before any subclass
		/// constructor body. Those overrides must not depend on subclass fields set there. The
		/// content calculator is created before the minimum height is worked out.
		/// </summary>
		public AppointmentFinalLayoutCalculator(SchedulerViewInfoBase viewInfo, GraphicsCache cache) {
			Guard.ArgumentNotNull(viewInfo, "viewInfo");
			this.viewInfo = viewInfo;
			this.cache = cache;
			this.contentCalculator = CreateAppointmentContentLayoutCalculator();
			this.appointmentViewInfoHeight = CalculateMinAppointmentHeight();
			this.ColorizeUnlabeledAppointments = this.CanColorizeUnlabeledAppointments();
		}
		protected SchedulerViewInfoBase ViewInfo { get { return viewInfo; } }
		protected virtual AppointmentPainter Painter { get { return ViewInfo.Painter.AppointmentPainter; } }
		protected int AppointmentViewInfoHeight { get { return appointmentViewInfoHeight; } }
		/// <summary>
		/// A value of 0 or less means no minimum. CalculateMinAppointmentHeight then falls through
		/// to the skin or to measuring.
		/// </summary>
		protected virtual int AppointmentMinHeight {
			get { 
				return 0; 
			}
		}
		/// <summary>
		/// A value of 0 means no cap on the auto-height minimum.
		/// </summary>
		protected virtual int AppointmentMaxHeight { 
			get { 
				return 0; 
			} 
		}
		protected AppointmentContentLayoutCalculator ContentCalculator { get { return contentCalculator; } }
		protected bool ShowMoreButtons { get { return ViewInfo.View.ShowMoreButtons; } }
		protected virtual bool StretchAppointments { get { return false; } }
		protected virtual StretchAppointmentsMode StretchAppointmentsMode { get { return StretchAppointmentsMode.GrowOnly; } }
		protected virtual int AppointmentOffset { get { return 0; } }
		protected virtual AppointmentStatusDisplayType StatusDisplayType { get { return ViewInfo.AppointmentDisplayOptions.StatusDisplayType; } }
		bool ColorizeUnlabeledAppointments { get; }
		bool ShowAppointmentStatusVertically { get { return ViewInfo.ShowHorizontalAppointmentStatusVertically; } }
		/// <summary>
		/// The content calculator's events stay subscribed until AfterFinalLayoutCalculation.
		/// SingleThread runs everything inline and then finishes. MultiThreadSynchronous starts the
		/// tasks, waits for them and finishes on the calling thread. Any other mode returns at once
		/// and leaves the closing step to the last task.
		/// </summary>
		public void CalculateLayout() {
			try {
				ViewInfo.View.Control.SubscribeAppointmentContentLayoutCalculatorEvents(ContentCalculator);
				SchedulerViewCellContainerCollection containers = GetCellContainers();
				this.ShiftBounds(containers);
				// The total is taken before any task starts, so tasks that finish early compare
				// against the full count.
				intermediateViewInfosToCalculateCount = GetAppointmentLayoutInfoCollections().Count();
				BeforeFinalLayoutCalculation();
				// Both counters are reset before tasks are launched, because the tasks read them.
				calculatedViewInfosCount = 0;
				finalStepClaimed = 0;
				if (ViewInfo.UseAsyncMode != SchedulerAsyncMode.SingleThread) {
					RunParallelCalculations(ViewInfo, containers, ViewInfo.UseAsyncMode != SchedulerAsyncMode.MultiThreadSynchronous);
					if (ViewInfo.UseAsyncMode == SchedulerAsyncMode.MultiThreadSynchronous) {
						ViewInfo.View.ThreadManager.WaitForAllThreads();
						AfterFinalLayoutCalculation();
					}
					return;
				}
				RunSequentialCalculations(ViewInfo, containers);
				AfterFinalLayoutCalculation();
			}
			catch {
			}
		}
		protected virtual SchedulerViewCellContainerCollection GetCellContainers() { return ViewInfo.CellContainers; }
		protected virtual IList<AppointmentLayoutInfoCollection> GetAppointmentLayoutInfoCollections() { return ViewInfo.PreliminaryLayoutResult.AppointmentLayoutInfoCollections; }
		/// <summary>
		/// Only containers with IsCalculated set are touched. Their existing view infos and more
		/// buttons are moved by a shifter built for the container, and then the current bounds are
		/// stored as PrevCalculatedBounds.
		/// </summary>
		protected virtual void ShiftBounds(SchedulerViewCellContainerCollection cellContainers) {
			foreach(SchedulerViewCellContainer container in cellContainers) {
				if (!container.IsCalculated)
				{
					continue;
				}
				ViewBaseItemsBoundsShifter shifter = ViewBaseItemsBoundsShifter.CreateShifter(container);
				shifter.ShiftAppointmentViewInfoBounds();
				// More buttons are kept as arrays per interval, so they are flattened into one
				// array for the shifter.
				shifter.ShiftMoreButtonsBounds(container.MoreButtons.SelectMany(entry => entry.Value).ToArray());
				container.PrevCalculatedBounds = container.Bounds;
			}
		}	   
		/// <summary>
		/// Selection is reapplied to every container after each collection. With 4 collections and
		/// 3 containers, that makes 12 ApplySelection calls.
		/// </summary>
		void RunSequentialCalculations(SchedulerViewInfoBase viewInfoBase, SchedulerViewCellContainerCollection cellContainers) {
			foreach(AppointmentLayoutInfoCollection intermediateViewInfos in GetAppointmentLayoutInfoCollections()) {
				SchedulerViewCellContainer cellContainer = null;
				// A container matches when the interval is equal and the AllDay flags agree. It
				// must also have the same resource category Id or, without a category, the same
				// Resource reference. If nothing matches, the container is null and
				// CalculateLayoutCore only counts the collection.
				if(intermediateViewInfos.ResourceCategory != null)
					cellContainer = cellContainers.FirstOrDefault(ci => ci.ResourceCategory.Id == intermediateViewInfos.ResourceCategory.Id && ci.Interval.Equals(intermediateViewInfos.Interval) && ci.Interval.AllDay == intermediateViewInfos.Interval.AllDay);
				else
				cellContainer = cellContainers.FirstOrDefault(ci => ci.Resource == intermediateViewInfos.Resource && ci.Interval.Equals(intermediateViewInfos.Interval) && ci.Interval.AllDay == intermediateViewInfos.Interval.AllDay);
				CalculateLayoutCore(intermediateViewInfos, cellContainer);
				cellContainers.ForEach(x => ViewInfo.ApplySelection(x));
			}
		}
		/// <summary>
		/// Starts one task per collection. When callAfterFinalLayoutCalculation is false, the
		/// caller runs AfterFinalLayoutCalculation once every thread has finished.
		/// </summary>
		void RunParallelCalculations(SchedulerViewInfoBase viewInfoBase, SchedulerViewCellContainerCollection cellContainers, bool callAfterFinalLayoutCalculation) {
			ViewInfoThreadManager threadManager = viewInfoBase.View.ThreadManager;
			foreach (AppointmentLayoutInfoCollection layoutInfos in GetAppointmentLayoutInfoCollections()) {
				threadManager.Run<AppointmentLayoutInfoCollection, SchedulerViewCellContainerCollection>((intermediateViewInfos, containers) => {
					// Each task blocks until its collection's Signal wait handle is set, and only
					// then looks for its container.
					ThreadUtils.WaitFor(intermediateViewInfos.Signal.WaitHandle);
					try {
						SchedulerViewCellContainer cellContainer = null;
						if(intermediateViewInfos.ResourceCategory != null)
							cellContainer = cellContainers.FirstOrDefault(ci => ci.ResourceCategory.Id == intermediateViewInfos.ResourceCategory.Id && ci.Interval.Equals(intermediateViewInfos.Interval) && ci.Interval.AllDay == intermediateViewInfos.Interval.AllDay);
						else
						cellContainer = cellContainers.FirstOrDefault(ci => ci.Resource == intermediateViewInfos.Resource && ci.Interval.Equals(intermediateViewInfos.Interval) && ci.Interval.AllDay == intermediateViewInfos.Interval.AllDay);
						CalculateLayoutCore(intermediateViewInfos, cellContainer);
						// Example: with 3 collections, only a task that finishes after the counter
						// reaches 3 can pass. If two tasks both read 3, the compare-exchange lets
						// just one of them through. Nothing runs here once cancellation is
						// requested.
						if (calculatedViewInfosCount == intermediateViewInfosToCalculateCount && !ViewInfo.CancellationToken.IsCancellationRequested && Interlocked.CompareExchange(ref finalStepClaimed, 1, 0) == 0) {
							containers.ForEach(x => ViewInfo.ApplySelection(x));
							if (callAfterFinalLayoutCalculation)
								AfterFinalLayoutCalculation();
						}
					} catch (Exception e) {
						// Exceptions raised after cancellation end the task quietly. Other
						// exceptions are thrown again, wrapped with the same message.
						if (viewInfoBase.CancellationToken.IsCancellationRequested)
							return;
						else
							throw new Exception(e.Message, e);
					}
				}, layoutInfos, cellContainers);
			}
		}
		/// <summary>
		/// A collection is skipped, but still counted, when it has no container, when the run is
		/// cancelled, or when ShouldCalculatedLayout returns true.
		/// </summary>
		void CalculateLayoutCore(AppointmentLayoutInfoCollection intermediateViewInfos, SchedulerViewCellContainer cellContainer) {
			if (cellContainer == null || ViewInfo.CancellationToken.IsCancellationRequested || ShouldCalculatedLayout(cellContainer)) {
				Interlocked.Increment(ref calculatedViewInfosCount);
				return;
			}
			// The visible index range is read before the subclass calculation runs, and is merged
			// into the container's running range afterwards.
			int minFirstVisibleIndex = cellContainer.FirstVisibleIndex;
			int maxLastVisibleIndex = cellContainer.LastVisibleIndex;
			AppointmentViewInfoCollection appointmentViewInfos = CalculateFinalLayoutForCellInfo(intermediateViewInfos, cellContainer);
			MoreButtonCollection moreButtons = CreateMoreButtons(appointmentViewInfos, intermediateViewInfos, cellContainer);
			// If cancellation arrives during the calculation, the new view infos are disposed and
			// dropped and no more buttons are stored. The collection is still counted.
			if (ViewInfo.CancellationToken.IsCancellationRequested) {
				Interlocked.Increment(ref calculatedViewInfosCount);
				appointmentViewInfos.ForEach(x => x.Dispose());
				appointmentViewInfos.Clear();
				return;
			}
			CopyCalculatedAppointmentViewInfosToCellContainer(appointmentViewInfos, cellContainer);
			CopyCalculatedMoreButtonsToCellContainer(moreButtons, cellContainer);
			cellContainer.PrevCalculatedBounds = cellContainer.Bounds;
			AfterCalculated(cellContainer);
			// A negative MinFirstVisibleIndex means no range has been recorded yet, so it is
			// seeded first. Example: unset, then first 5 and last 9 gives 5..9. A later run with
			// 3..8 widens it to 3..9.
			if(cellContainer.MinFirstVisibleIndex < 0) {
				cellContainer.MinFirstVisibleIndex = minFirstVisibleIndex;
				cellContainer.MaxLastVisibleIndex = maxLastVisibleIndex;
			}
			cellContainer.MinFirstVisibleIndex = Math.Min(cellContainer.MinFirstVisibleIndex, minFirstVisibleIndex);
			cellContainer.MaxLastVisibleIndex = Math.Max(cellContainer.MaxLastVisibleIndex, maxLastVisibleIndex);
			Interlocked.Increment(ref calculatedViewInfosCount);
		}
		/// <summary>
		/// Returns true, meaning skip, when the visible range is empty or a single index. For
		/// example, first 4 and last 4 gives 0, so the container is skipped.
		/// </summary>
		internal virtual bool ShouldCalculatedLayout(SchedulerViewCellContainer cellContainer) { return cellContainer.LastVisibleIndex - cellContainer.FirstVisibleIndex <= 0; }
		internal virtual void AfterCalculated(SchedulerViewCellContainer cellContainer) { }
		/// <summary>
		/// Appends to the container's existing view infos rather than replacing them. The lock
		/// guards against tasks writing to the same container.
		/// </summary>
		internal virtual void CopyCalculatedAppointmentViewInfosToCellContainer(AppointmentViewInfoCollection appointmentViewInfos, SchedulerViewCellContainer cellContainer) {
			if(appointmentViewInfos.Count == 0)
				return;
			lock (cellContainer.AppointmentViewInfos)
				cellContainer.AppointmentViewInfos.AddRange(appointmentViewInfos);
		}
		/// <summary>
		/// Unlike view infos, more buttons are replaced. Whatever was stored before is cleared, and
		/// one entry keyed by the container's interval is added.
		/// </summary>
		internal virtual void CopyCalculatedMoreButtonsToCellContainer(MoreButtonCollection moreButtons, SchedulerViewCellContainer cellContainer) {
			lock (cellContainer.MoreButtons) {
				cellContainer.MoreButtons.Clear();
				cellContainer.MoreButtons.Add(new TimeIntervalWrapper(cellContainer.Interval), moreButtons.ToArray());
			}
		}
		protected virtual void BeforeFinalLayoutCalculation() { }
		/// <summary>
		/// Updates the control's state identity and unsubscribes the content calculator events.
		/// Outside design mode, it also recalculates navigation buttons and invalidates the visual
		/// layout.
		/// </summary>
		protected virtual void AfterFinalLayoutCalculation() {
			UpdateStateIdentity(ViewInfo);
			ViewInfo.View.Control.UnsubscribeAppointmentContentLayoutCalculatorEvents(contentCalculator);
			if(!ViewInfo.View.Control.IsDesignMode) {
				ViewInfo.ExecuteNavigationButtonsIntervalCalculation(ViewInfo.CancellationToken.Token);
				ViewInfo.InvalidateVisualLayout();
			}
		}
		void UpdateStateIdentity(SchedulerViewInfoBase schedulerViewInfo) {
			ISchedulerControlChangeTarget target = schedulerViewInfo.View.Control.InnerControl;
			if (target != null)
				target.UpdateStateIdentity();
		}
		/// <summary>
		/// Subclasses create the empty view info. Everything else is filled in by
		/// UpdateAppointmentViewInfo.
		/// </summary>
		protected AppointmentViewInfo CreateAppointmentViewInfo(AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			AppointmentViewInfo result = CreateAppointmentViewInfo(appointmentLayoutInfo.Appointment, ViewInfo.TimeZoneHelper);
			UpdateAppointmentViewInfo(result, appointmentLayoutInfo, cellContainerLayoutInfo);
			return result;
		}
		/// <summary>
		/// The content calculators get the view info only after its resource, interval, container,
		/// bounds, HTML element, extra bounds and borders are set. The skin element is cached last.
		/// </summary>
		protected void UpdateAppointmentViewInfo(AppointmentViewInfo appointmentViewInfo, AppointmentLayoutInfo appointmentLayoutInfo, CellContainerLayoutInfo cellContainerLayoutInfo) {
			appointmentViewInfo.Resource = appointmentLayoutInfo.Resource;
			appointmentViewInfo.Interval.Start = appointmentLayoutInfo.Start;
			appointmentViewInfo.Interval.End = appointmentLayoutInfo.End;
			appointmentViewInfo.ScrollContainer = cellContainerLayoutInfo.CellContainer;
			appointmentViewInfo.Bounds = CalculateViewInfoBounds(appointmentLayoutInfo, cellContainerLayoutInfo);
			AssignHtmlElementInfo(appointmentViewInfo, appointmentLayoutInfo);
			CalculateViewInfoAdditionalBounds(appointmentLayoutInfo, cellContainerLayoutInfo, appointmentViewInfo);
			CalculateViewInfoBorders(appointmentLayoutInfo, appointmentViewInfo);
			CalculateContentLayout(appointmentViewInfo, cellContainerLayoutInfo.CellContainer);
			CacheAppointmentViewInfosSkinElementInfo(appointmentViewInfo);
		}
		/// <summary>
		/// When the layout info carries an HTML element, it is bound to this view info and the
		/// scheduler view info through a new client object.
		/// </summary>
		protected void AssignHtmlElementInfo(AppointmentViewInfo appointmentViewInfo, AppointmentLayoutInfo appointmentLayoutInfo) {
			appointmentViewInfo.HtmlElement = appointmentLayoutInfo.HtmlElement;
			if (appointmentViewInfo.HtmlElement != null)
				appointmentViewInfo.HtmlElement.Client = new SupportHtmlTemplateAppointmentImplementation(appointmentViewInfo, viewInfo);
		}
		/// <summary>
		/// Properties such as the resource colour are set before the preliminary and final content
		/// passes. Both passes use the cache that suits the threading mode.
		/// </summary>
		void CalculateContentLayout(AppointmentViewInfo appViewInfo, SchedulerViewCellContainer cellContainer) {
			GraphicsCache cache = GetActualGraphicsCache();
			CalculateViewInfoProperties(appViewInfo);
			ContentCalculator.CalculatePreliminaryContentLayout(cache, appViewInfo);
			ContentCalculator.CalculateFinalContentLayout(cache, appViewInfo);
		}
		protected virtual void CalculateViewInfoAdditionalBounds(AppointmentLayoutInfo appointment, CellContainerLayoutInfo cellContainerLayoutInfo, AppointmentViewInfo appViewInfo) { }
		/// <summary>
		/// Does nothing unless colourizing was enabled in the constructor. An appointment whose
		/// label has the NoneLabel colour id takes its resource's colour.
		/// </summary>
		protected virtual void CalculateViewInfoProperties(AppointmentViewInfo appViewInfo) { 
			if(!this.ColorizeUnlabeledAppointments)
				return;
			var label = ViewInfo?.View?.Control?.DataStorage?.Appointments.Labels.GetById(appViewInfo.Appointment.LabelKey) as AppointmentLabel;
			if(label == null)
				return;
			var colorId = label.ColorId;
			if(colorId == SchedulerColorId.NoneLabel)
				appViewInfo.ResourceColor = ViewInfo.View.GetResourceColor(appViewInfo.Resource.Id);
		}
		internal virtual void CacheAppointmentViewInfosSkinElementInfo(AppointmentViewInfo viewInfo) { }
		/// <summary>
		/// Only the year view reads its appointment height from the skin.
		/// </summary>
		protected bool SupportSkinAppointmentHeight { get { return (ViewInfo is YearViewInfo); } }
		/// <summary>
		/// Reads the skin integer with -1 as the default, then scales it. A value of 0 or less is
		/// ignored by CalculateMinAppointmentHeight.
		/// </summary>
		protected int AppointmentHeightFromSkin { get { return ScaleUtils.ScaleValue(CYMENEX.Skins.SchedulerSkins.GetSkin(((YearViewInfo)ViewInfo).View.Control.LookAndFeel).Properties.GetInteger("SchedulerAppointmentHeight", -1), false); } }
		/// <summary>
		/// Checks run in this order. With auto height off and AppointmentHeight 20, the result is
		/// 20. With auto height on and minimum 18, the result is 18 when the maximum is 0, or 15
		/// when the maximum is 15. After that comes a positive skin height, and otherwise the
		/// measured content plus frame height.
		/// </summary>
		internal int CalculateMinAppointmentHeight() {
			if (!ViewInfo.AppointmentAutoHeight && ViewInfo.AppointmentHeight != 0)
				return ViewInfo.AppointmentHeight;
			if (ViewInfo.AppointmentAutoHeight && AppointmentMinHeight > 0) {				
				if (AppointmentMaxHeight == 0)
					return AppointmentMinHeight;
				else
					return Math.Min(AppointmentMinHeight, AppointmentMaxHeight);
			}
			if(SupportSkinAppointmentHeight && AppointmentHeightFromSkin > 0)
				return AppointmentHeightFromSkin;
			int contentHeight = CalculateViewInfoContentHeight();
			int frameHeight = CalculateViewInfoFrameHeight();
			return contentHeight + frameHeight;
		}
		/// <summary>
		/// Uses the first non-null image source. Example: a text height of 13.2 rounds up to 14,
		/// and 16-pixel images make the result 16.
		/// </summary>
		int CalculateViewInfoContentHeight() {
			ISupportAppointments viewInfo = ViewInfo;
			object images = viewInfo.AppointmentImages ?? viewInfo.DefaultAppointmentImages ?? viewInfo.DefaultAppointmentSvgImages;
			GraphicsCache cache = GetActualGraphicsCache();
			SizeF textSize = viewInfo.AppointmentAppearance.CalcTextSize(cache, " ", int.MaxValue);
			return Math.Max((int)Math.Ceiling((double)textSize.Height), ImageCollection.GetImageListSize(images, cache?.ScaleFactor).Height);
		}
		/// <summary>
		/// Builds two temporary view infos, one same-day and one spanning two days. Each padding
		/// and border is taken as the larger of the two values, so the height fits both kinds. Both
		/// instances are disposed before returning.
		/// </summary>
		int CalculateViewInfoFrameHeight() {
			HorizontalAppointmentViewInfo instance = new HorizontalAppointmentViewInfo(new AppointmentInstance(DateTimeHelper.Today, DateTimeHelper.Today), ViewInfo.TimeZoneHelper);
			HorizontalAppointmentViewInfo instanceMultiDayAppt = new HorizontalAppointmentViewInfo(new AppointmentInstance(DateTimeHelper.Today, DateTimeHelper.Today.AddDays(2)), ViewInfo.TimeZoneHelper);
			instance.HighlightLongAppointments = Painter.HighlightLongAppointments;
			instanceMultiDayAppt.HighlightLongAppointments = Painter.HighlightLongAppointments;
			int topPadding = Math.Max(Painter.GetTopContentPadding(instanceMultiDayAppt), Painter.GetTopContentPadding(instance));
			int bottomPadding = Math.Max(Painter.GetBottomContentPadding(instanceMultiDayAppt), Painter.GetBottomContentPadding(instance));
			int bottomBorderWidth = Math.Max(Painter.GetBottomBorderWidth(instanceMultiDayAppt), Painter.GetBottomBorderWidth(instance));
			int topBorderWidth = Math.Max(Painter.GetTopBorderWidth(instanceMultiDayAppt), Painter.GetTopBorderWidth(instance));
			int frameHeight = bottomBorderWidth + topBorderWidth + topPadding + bottomPadding;
			// Status space is added only when the status is not drawn vertically.
			int statusHeight = ShowAppointmentStatusVertically ? 0 : CalculateAppointmentStatusSize();
			instance.Dispose();
			instanceMultiDayAppt.Dispose();
			return frameHeight + statusHeight;
		}
		/// <summary>
		/// Content height of a laid-out view info is the height of its tallest item, or 0 if it has
		/// no items.
		/// </summary>
		internal int CalculateViewInfoContentHeight(AppointmentViewInfo viewInfo) {
			ViewInfoItemCollection items = viewInfo.Items;
			int count = items.Count;
			int contentHeight = 0;
			for(int i = 0; i < count; i++)
				contentHeight = Math.Max(contentHeight, items[i].Bounds.Height);
			return contentHeight;
		}
		/// <summary>
		/// Works the same way as the parameterless version, but reads paddings, borders and status
		/// size from this view info.
		/// </summary>
		internal int CalculateViewInfoFrameHeight(AppointmentViewInfo viewInfo) {
			int contentPadding = Painter.GetTopContentPadding(viewInfo) + Painter.GetBottomContentPadding(viewInfo);
			int frameHeight = Painter.GetBottomBorderWidth(viewInfo) + Painter.GetTopBorderWidth(viewInfo) + contentPadding;
			int statusHeight = ShowAppointmentStatusVertically ? 0 : ContentCalculator.CalculateAppointmentStatusSize(viewInfo);
			return frameHeight + statusHeight;
		}
		/// <summary>
		/// Raises the recorded maximum position in every cell the appointment spans, with both ends
		/// included. It does nothing when more buttons are hidden.
		/// </summary>
		internal void CalculatedMaxAppointmentPositionByCells(
			SchedulerViewCellContainer cellContainer, AppointmentLayoutInfo viewInfo, double position) {
			if (!ShowMoreButtons)
				return;
			for (int cellIndex = viewInfo.StartCellIndex; cellIndex <= viewInfo.EndCellIndex; cellIndex++)
				cellContainer.MaxAppointmentPositionByCells[cellIndex] = Math.Max(cellContainer.MaxAppointmentPositionByCells[cellIndex], position);
		}
		/// <summary>
		/// Adds one hidden appointment to each spanned cell. It does nothing when more buttons are
		/// hidden or the counts array is null.
		/// </summary>
		internal void CalculatedInvisibleAppointmentCountByCells(SchedulerViewCellContainer cellContainer, AppointmentLayoutInfo viewInfo) {
			if (!ShowMoreButtons || cellContainer.InvisibleAppointmentCountByCells == null)
				return;
			for (int cellIndex = viewInfo.StartCellIndex; cellIndex <= viewInfo.EndCellIndex; cellIndex++)
				CalculatedInvisibleAppointmentCountByCells(cellContainer, cellIndex);
		}
		internal void CalculatedInvisibleAppointmentCountByCells(SchedulerViewCellContainer cellContainer, int cellIndex) {
            cellContainer.InvisibleAppointmentCountByCells[cellIndex]++;
        }
        /// <summary>
        /// Returns 0 when the status is not shown. Near or Far alignment gives the vertical status
        /// line width, and any other alignment gives the horizontal line height.
        /// </summary>
        int CalculateAppointmentStatusSize() {
			if (StatusDisplayType == AppointmentStatusDisplayType.None)
				return 0;
			if (ViewInfo.AppointmentDisplayOptions.StatusAlignment == ViewInfoItemAlignment.Near || ViewInfo.AppointmentDisplayOptions.StatusAlignment == ViewInfoItemAlignment.Far)
				return Painter.VerticalStatusLineWidth;
			return Painter.HorizontalStatusLineHeight;
		}
		/// <summary>
		/// The single-thread mode reuses the cache given to the constructor. Other modes take a
		/// cache from the pool for the view's scale and DirectX setting.
		/// </summary>
		internal GraphicsCache GetActualGraphicsCache() {
			if(IsSingleThread(ViewInfo))
				return cache;
			return GraphicsCachePool.GetCache(ViewInfo.ScaleDPI, ViewInfo?.View?.Control?.DirectXProvider?.DirectXPaint, null);
		}
		bool IsSingleThread(ISupportAppointments viewInfo) {
			return viewInfo.UseAsyncMode == SchedulerAsyncMode.SingleThread;
		}
		/// <summary>
		/// Requires all four of these: the view option is on, a data storage exists, the skin
		/// enables colourization, and some label has the NoneLabel colour id.
		/// </summary>
		bool CanColorizeUnlabeledAppointments() {
			if(!ViewInfo.ColorizeUnlabeledAppointments || ViewInfo.View.Control.DataStorage == null)
				return false;
			var schedulerAppearance = SkinPainterHelper.GetSkinBooleanProperty(ViewInfo.View.Control.LookAndFeel, CYMENEX.Skins.SchedulerSkins.OptUseAppointmentColorization);
			if(!schedulerAppearance)
				return false;
			var noneLabel = ViewInfo.View.Control.DataStorage.Appointments.Labels.FirstOrDefault(l => ((AppointmentLabel)l).ColorId == SchedulerColorId.NoneLabel);
			if(noneLabel == null)
				return false;
			return true;
		}
    }
}
