/*
 * Computes preliminary appointment layouts for a scheduler view, one
 * AppointmentLayoutInfoCollection per cell container. CalculatePreliminaryLayout filters the
 * containers, then lays them out one by one or hands each to the view's thread manager, depending
 * on the async mode. For each container, appointments are fetched per interval resource,
 * optionally grouped and sorted through the control's custom events, laid out by an
 * AppointmentLayoutInfoCalculator, and flattened into one collection. Each result's Signal is set
 * when its work ends. PreliminaryLayoutResult is marked calculated after the last container
 * finishes, and in threaded mode only when the work was not cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Internal {
	abstract class AppointmentPreliminaryLayoutCalculator {
		SchedulerViewInfoBase viewInfo;
		public AppointmentPreliminaryLayoutCalculator(SchedulerViewInfoBase viewInfo) {
			Guard.ArgumentNotNull(viewInfo, "viewInfo");
			this.viewInfo = viewInfo;
		}
		protected SchedulerViewInfoBase ViewInfo { get { return viewInfo; } }
		protected virtual AppointmentSnapToCellsMode AppointmentsSnapToCells { get { return ViewInfo.AppointmentDisplayOptions.SnapToCellsMode; } }
		protected virtual bool StretchAppointments { get { return false; } }
		protected virtual SchedulerAsyncMode UseAsyncMode { get { return ViewInfo.UseAsyncMode; } }
		/// <summary>
		/// Skips containers that have no cells or that a subclass can reuse. It also skips
		/// containers whose resource category (matched by Id), or resource when there is no
		/// category (matched with ==), already has a layout for the same interval in
		/// PreliminaryLayoutResult. The returned list therefore holds only newly computed layouts.
		/// </summary>
		public List<AppointmentLayoutInfoCollection> CalculatePreliminaryLayout() {
			SchedulerViewCellContainerCollection containersAll = GetCellContainers();
			SchedulerViewCellContainerCollection containers = new SchedulerViewCellContainerCollection();
			foreach (SchedulerViewCellContainer cellContainer in containersAll) {
				if (cellContainer.Cells.Count > 0 
					&& !CanReusePrevContainerCalculation(cellContainer)) {
					if (cellContainer.ResourceCategory != null) {
						if (ViewInfo.PreliminaryLayoutResult.AppointmentLayoutInfoCollections.Find(par => par.ResourceCategory.Id == cellContainer.ResourceCategory.Id && par.Interval.Equals(cellContainer.Interval)) != null) continue;
					} else {
						if (ViewInfo.PreliminaryLayoutResult.AppointmentLayoutInfoCollections.Find(par => par.Resource == cellContainer.Resource && par.Interval.Equals(cellContainer.Interval)) != null) continue;
					}
					containers.Add(cellContainer);
				}
			}
			// Every mode other than Sequential takes the threaded path.
			if(UseAsyncMode != SchedulerAsyncMode.Sequential)
				return CalculatePreliminaryLayoutCoreParallel(containers);
			else
				return CalculatePreliminaryLayoutCoreSequential(containers);
			
		}
		protected virtual SchedulerViewCellContainerCollection GetCellContainers() {
			return ViewInfo.PreliminaryLayoutResult.CellContainers;
		}
		protected virtual bool CanReusePrevContainerCalculation(SchedulerViewCellContainer container) {
			return false;
		}
		/// <summary>
		/// Each container is computed on the calling thread, so its Signal is set at once.
		/// Completion is then marked with an empty token, whether or not the view was cancelled.
		/// </summary>
		List<AppointmentLayoutInfoCollection> CalculatePreliminaryLayoutCoreSequential(SchedulerViewCellContainerCollection cellContainers) {
			List<AppointmentLayoutInfoCollection> results = new List<AppointmentLayoutInfoCollection>();
			foreach (SchedulerViewCellContainer cellContainer in cellContainers) {
				AppointmentLayoutInfoCollection layout = new AppointmentLayoutInfoCollection(cellContainer.Interval, cellContainer.Resource, cellContainer.ResourceCategory);
				AppointmentLayoutInfoCollection calculated = CalculateAppointmentLayoutInfoCollection(cellContainer);
				layout.AddRange(calculated);
				layout.MaxPosition += calculated.MaxPosition;
				layout.Signal.Set();
				results.Add(layout);
			}
			AfterPreliminaryLayoutCalculation(System.Threading.CancellationToken.None);
			return results;
		}
		/// <summary>
		/// Result collections are added in container order before their work starts, so callers get
		/// the whole list at once and must wait on each Signal before reading its contents. Only
		/// Asynchronous mode waits for all threads here before returning.
		/// </summary>
		List<AppointmentLayoutInfoCollection> CalculatePreliminaryLayoutCoreParallel(SchedulerViewCellContainerCollection cellContainers) {
			List<AppointmentLayoutInfoCollection> results = new List<AppointmentLayoutInfoCollection>();
			Native.IViewAsyncAccessor viewInfo = ViewInfo;
			if (viewInfo == null) return results;
			int calculatedPreparedAppointmentsCount = 0;
			int preparedAppointmentsToCalculateCount = cellContainers.Count;
			object lastCalculationLockObject = new object();
			foreach (SchedulerViewCellContainer cellContainer in cellContainers) {
				AppointmentLayoutInfoCollection layout = new AppointmentLayoutInfoCollection(cellContainer.Interval, cellContainer.Resource, cellContainer.ResourceCategory);
				results.Add(layout);
				viewInfo.View.ThreadManager.Run<AppointmentLayoutInfoCollection>((iRes) => {
					try {
						// Signal is reset when the work begins and set in finally, so a waiter is
						// released even after cancellation or an exception.
						iRes.Signal.Reset();
						AppointmentLayoutInfoCollection calculated = CalculateAppointmentLayoutInfoCollection(cellContainer);
						iRes.AddRange(calculated);
						iRes.MaxPosition += calculated.MaxPosition;
						// A cancelled run invalidates the preliminary layout and returns before
						// counting. The counter then never reaches the total, so this run never
						// sets Calculated.
						if (ViewInfo.CancellationToken.IsCancellationRequested) {
							ViewInfo.InvalidatePreliminaryLayout();
							return;
						}
						bool shouldAfterPreliminaryLayoutCalculation = false;
						// All worker threads share this counter, and the lock lets exactly one of
						// them see the final increment, for example the third of three containers.
						// Only that thread marks the result calculated.
						lock (lastCalculationLockObject) {
							shouldAfterPreliminaryLayoutCalculation = ++calculatedPreparedAppointmentsCount == preparedAppointmentsToCalculateCount
								&& !ViewInfo.CancellationToken.IsCancellationRequested;
						}
						if (shouldAfterPreliminaryLayoutCalculation) {
							AfterPreliminaryLayoutCalculation(ViewInfo.CancellationToken.Token);
						}
					} catch (System.Exception ex) {
						if (ViewInfo.CancellationToken.IsCancellationRequested)
							return;
						else
							throw new System.Exception(ex.Message, ex);
					} finally {
						iRes.Signal.Set();
					}
				}, layout);
			}
			// With no containers no worker runs, so completion is marked here directly unless the
			// view was cancelled.
			if (preparedAppointmentsToCalculateCount == 0 && !ViewInfo.CancellationToken.IsCancellationRequested) {
				AfterPreliminaryLayoutCalculation(ViewInfo.CancellationToken.Token);
			}
			if (NeedWaitForAllThreads())
				viewInfo.View.ThreadManager.WaitForAllThreads();
			return results;
		}
		protected virtual bool NeedWaitForAllThreads() {
			return UseAsyncMode == SchedulerAsyncMode.Asynchronous;
		}
		/// <summary>
		/// Appointments are gathered per interval resource, and each batch receives the previous
		/// interval's end as prevEnd, with DateTime.MinValue for the first. A cancelled token
		/// yields an empty collection instead of a layout.
		/// </summary>
		protected virtual AppointmentLayoutInfoCollection CalculateAppointmentLayoutInfoCollection(SchedulerViewCellContainer cellContainer) {
			CellContainerLayoutInfo appointmentLayoutInfoCollection = CreateCellContainerLayoutInfo(cellContainer);
			AppointmentLayoutInfoCalculator appointmentLayoutInfoCalculator = CreateAppointmentLayoutInfoCalculator(appointmentLayoutInfoCollection);
			AppointmentLayoutInfoCollection appointmentsBoundIntervals = new AppointmentLayoutInfoCollection();
			DateTime prevEnd = DateTime.MinValue;
			foreach(IntervalObject intervalResource in cellContainer.IntervalResources) {
				AppointmentLayoutInfoCollection calculationResult = appointmentLayoutInfoCalculator.CreateAppointmentLayoutInfoCollection(
					GetAppointments(intervalResource, ViewInfo.CancellationToken.Token), prevEnd);
				appointmentsBoundIntervals.AddRange(calculationResult);
				prevEnd = intervalResource.Interval.End;
			}
			if (ViewInfo.CancellationToken.IsCancellationRequested) {
				return new AppointmentLayoutInfoCollection();
			}
			return CalculateAppointmentLayout(appointmentsBoundIntervals, appointmentLayoutInfoCollection);
		}
		protected virtual CellContainerLayoutInfo CreateCellContainerLayoutInfo(SchedulerViewCellContainer cellContainer) {
			return new CellContainerLayoutInfo(cellContainer) {
				Token = ViewInfo.CancellationToken.Token,
				TimeZoneHelper = ViewInfo.TimeZoneHelper,
				AppointmentSnapToCells = AppointmentsSnapToCells
			};
		}
		/// <summary>
		/// When the control asks for custom grouping, one event-args object is refilled and raised
		/// for each appointment, and appointments are bucketed by GroupKey, with groups in
		/// ascending key order. For example, keys 2, 0, 2 for a, b, c give groups {b} then {a, c}.
		/// Otherwise one group holds everything.
		/// </summary>
		protected virtual AppointmentLayoutInfoCollection CalculateAppointmentLayout(AppointmentLayoutInfoCollection appointmentLayoutInfoCollection, CellContainerLayoutInfo cellContainerLayoutInfo) {
			IList<AppointmentLayoutInfoCollection> collection = new List<AppointmentLayoutInfoCollection>();
			ISupportCustomAppointmentLayout sca = ViewInfo.View.Control as ISupportCustomAppointmentLayout;
			if(sca != null && sca.ShouldRaiseCustomAppointmentGroup()) {
				IDictionary<object, AppointmentLayoutInfoCollection> dictionary = new Dictionary<object, AppointmentLayoutInfoCollection>();
				CustomAppointmentGroupEventArgs e = new CustomAppointmentGroupEventArgs(null);
				foreach(IAppointmentLayoutInfo aInfo in appointmentLayoutInfoCollection) {
					e.SetValues(aInfo);
					sca.RaiseCustomAppointmentGroup(e);
					int key = e.GroupKey;
					if(!dictionary.ContainsKey(key)) dictionary.Add(key, new AppointmentLayoutInfoCollection());
					dictionary[key].Add(aInfo);
				}
				dictionary.OrderBy(x => x.Key).ToList().ForEach(x => collection.Add(x.Value));
			} else {
				collection.Add(appointmentLayoutInfoCollection);
			}
			// Custom sorting orders appointments within each group only, never across groups.
			if(sca != null && sca.ShouldRaiseCustomAppointmentSort()) {
				CustomAppointmentComparer comparer = new CustomAppointmentComparer(sca);
				foreach(AppointmentLayoutInfoCollection c in collection) {
					c.Sort(comparer);
				}
			}
			// A fresh calculator lays out all groups together. The groups are then concatenated in
			// order and their MaxPosition values summed, and cancellation at either check returns
			// an empty collection.
			AppointmentLayoutInfoCalculator appointmentLayoutInfoCalculator = CreateAppointmentLayoutInfoCalculator(cellContainerLayoutInfo);
			appointmentLayoutInfoCalculator.CalculateLayout(collection, StretchAppointments);
			AppointmentLayoutInfoCollection filledAppointmentLayoutInfoc = new AppointmentLayoutInfoCollection();
			if(ViewInfo.CancellationToken.IsCancellationRequested) {
				return filledAppointmentLayoutInfoc;
			}
			foreach(AppointmentLayoutInfoCollection collectionItem in collection) {
				if(ViewInfo.CancellationToken.IsCancellationRequested) {
					return new AppointmentLayoutInfoCollection();
				}
				filledAppointmentLayoutInfoc.AddRange(collectionItem);
				filledAppointmentLayoutInfoc.MaxPosition += collectionItem.MaxPosition;
			}
			return filledAppointmentLayoutInfoc;
		}
		internal AppointmentBaseCollection GetAppointments(IntervalObject intervalResource, System.Threading.CancellationToken token) {
			return ViewInfo.View.LayoutContext.GetAppointmentsWithEdited(intervalResource, token);
		}
		internal virtual AppointmentLayoutInfoCalculator CreateAppointmentLayoutInfoCalculator(CellContainerLayoutInfo appointmentLayoutInfo) {
			// A null View passes a null view type to the calculator instead of failing.
			return new AppointmentLayoutInfoCalculator(appointmentLayoutInfo, ViewInfo?.View?.Type);
		}
		void AfterPreliminaryLayoutCalculation(System.Threading.CancellationToken token) {
			if (ViewInfo != null) ViewInfo.PreliminaryLayoutResult.Calculated = true;
		}
	}
}
