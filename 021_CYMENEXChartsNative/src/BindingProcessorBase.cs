/*
 * Turns data-source change notices into chart point updates. QueryUpdate either applies notices at
 * once through RefreshData, or parks them per sender in the chart's DataSourceUpdateCache and
 * invalidates measure. RefreshData hands that cache to UpdateBindingAsync, which runs each
 * sender's list through SimplifyUpdates and lets the provider's own BindingProcessor apply it via
 * ProcessUpdates, which calls the derived ProcessUpdate once per notice. The chart's cache is
 * shared state: both entry points fill it, and only a processed batch clears it. The protected
 * Notify* helpers report point changes to ElementHelper, and CreateBindingProcedure picks the
 * procedure that reads a series' data.
 */
using CYMENEX.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public abstract class BindingProcessorBase : IBindingProcessorBase {
        /// <summary>
        /// Limit on the total number of cached notices, summed over all senders. Above it,
        /// QueryUpdate replaces every sender's queue with one Reset notice. Example: two senders
        /// holding 60000 and 40001 notices give 100001, so both queues become a single Reset.
        /// </summary>
        public const int maxUpdatesInQueue = 100000;
        /// <summary>
        /// Applies one notice. ProcessUpdates reads the result as three flags: data changed, series
        /// count changed, and stop processing the rest of the list.
        /// </summary>
        public abstract Tuple<bool, bool, bool> ProcessUpdate(DataSourceUpdateInfoBase<IBindingProvider> update);
        /// <summary>
        /// Receives the ChartUpdate objects built by the Notify* helpers; while it is null, those
        /// helpers send nothing.
        /// </summary>
        protected IUpdateHelper ElementHelper { get; set; }
        /// <summary>
        /// When true, ProcessUpdates gives up on the first notice that reports no change.
        /// QueryUpdate also keeps queuing for a chart without a parent instead of applying at once.
        /// </summary>
        protected virtual bool ShouldBreakUpdates { get { return false; } }
        /// <summary>
        /// Returns the sender's queue in the cache and adds an empty one on first use, so notices
        /// from one sender always collect in a single collection.
        /// </summary>
        DataSourceUpdateInfoCollection GetUpdatesCache(Dictionary<IBindingProvider, DataSourceUpdateInfoCollection> cache, IBindingProvider sender) {
            DataSourceUpdateInfoCollection result;
            if(!cache.TryGetValue(sender, out result)) {
                result = new DataSourceUpdateInfoCollection();
                cache.Add(sender, result);
            }
            return result;
        }
        /// <summary>
        /// Applies every queued notice for a chart. With no diagram it returns false and leaves the
        /// cache untouched. The providers run between BeginUpdateData and EndUpdateData, and
        /// EndUpdateData is told to do a full refresh when any sender was reduced to a lone Reset
        /// or a series count changed. The cache is cleared after the providers have run, and
        /// OnDataWasChanged and the bound-data event fire only when something changed.
        /// </summary>
        bool UpdateBindingAsync(Dictionary<IBindingProvider, DataSourceUpdateInfoCollection> updates, IChartWithData chart) {
            ISeriesTemplateContainer diagram = chart.Diagram;
            bool result = false;
            if(diagram == null)
                return result;
            ISeriesTemplate seriesTemplate = diagram.SeriesTemplate;
            if(seriesTemplate != null) {
                // Runs before any notice is applied, even when the cache turns out to be empty.
                seriesTemplate.ResetDataSourceScale();
                seriesTemplate.UpdateDataFilters();
            }
            bool seriesCountChanged = false;
            bool providersReset = false;
            Dictionary<IBindingProvider, DataSourceUpdateInfoCollection> updatesMap = new Dictionary<IBindingProvider, DataSourceUpdateInfoCollection>();
            foreach(IBindingProvider provider in updates.Keys) {
                // Each sender's notices are reduced against its current item count. A sender whose
                // list collapses to a single Reset marks the whole update as reset.
                DataSourceUpdateInfoCollection cache = SimplifyUpdates(updates[provider], provider.ExistItemsCount);
                if(!providersReset && cache.Count == 1 && cache[0].Type == ChartDataSourceUpdateType.Reset)
                    providersReset = true;
                updatesMap.Add(provider, cache);
            }
            if(updatesMap.Count > 0) {
                chart.ViewController.BeginUpdateData();
                var res = ProcessBindingUpdates(updatesMap, seriesCountChanged);
                result |= res.Item1;
                seriesCountChanged |= res.Item2;
                updates.Clear();
                if(result) {
                    chart.Diagram.OnDataWasChanged();
                }
                chart.ViewController.EndUpdateData(providersReset || seriesCountChanged);
                if(result) {
                    chart.RaiseBoundDataChangedEvent();
                }
            }
            return result;
        }
        /// <summary>
        /// Lets each provider's own BindingProcessor apply its list and ORs the flags together. The
        /// incoming seriesCountChanged is overwritten with false, so the returned second flag
        /// reflects only these providers.
        /// </summary>
        private static Tuple<bool, bool> ProcessBindingUpdates(Dictionary<IBindingProvider, DataSourceUpdateInfoCollection> updates, bool seriesCountChanged) {
            bool result = false;
            seriesCountChanged = false;
            foreach(IBindingProvider provider in updates.Keys) {
                var updRes = provider.BindingProcessor.ProcessUpdates(updates[provider], false);
                result |= updRes.Item1;
                seriesCountChanged |= updRes.Item2;

            }
            return new Tuple<bool, bool>(result, seriesCountChanged);
        }
        /// <summary>
        /// True only for exactly two notices, one Remove and one Insert, in either order.
        /// </summary>
        protected bool IsInsertAndRemoveUpdate(DataSourceUpdateInfoCollection updates) {
            return updates.Count == 2 && ((updates[0].Type == ChartDataSourceUpdateType.Remove && updates[1].Type == ChartDataSourceUpdateType.Insert) ||
                    updates[0].Type == ChartDataSourceUpdateType.Insert && updates[1].Type == ChartDataSourceUpdateType.Remove);
        }
        /// <summary>
        /// Builds the procedure that reads a series' data from a snapshot of its data adapter. A
        /// resampling procedure is used when the series supports resampling, allows it and does not
        /// need 2D resampling; otherwise the procedure is a simple one.
        /// </summary>
        protected SeriesBindingProcedure CreateBindingProcedure(ISeries series) {
            IResamplingSupportSeries resSupportSeries = series as IResamplingSupportSeries;
            SeriesDataAdapterSnapshot dataAdapterSnapshot = new SeriesDataAdapterSnapshot(series);
            if(AllowUseResamplingBindingProcedure(resSupportSeries)) {
                RefinedSeries refinedSeries = resSupportSeries.GetRefinedSeries();
                List<AxisScaleTypeMap> argumentMaps = refinedSeries?.GetArgumentScaleMaps();
                // Argument maps may not exist until the series is initialized, so ForceInitialize
                // is called once and the lookup is repeated. If the maps are still missing, the
                // delegates below fall back to plain numeric conversion.
                if(argumentMaps == null || refinedSeries == null) {
                    resSupportSeries.ForceInitialize();
                    refinedSeries = resSupportSeries.GetRefinedSeries();
                    argumentMaps = refinedSeries?.GetArgumentScaleMaps();
                }
                // Converts refined doubles back to native arguments with the first argument map;
                // without maps, the double itself is returned.
                Func<double, IComparable> toGeometricDelegate = delegate (double argument) {
                    return argumentMaps == null ? (IComparable)argument : (IComparable)argumentMaps[0].RefinedToNative(argument);
                };
                Func<IComparable, double> toRefinedDelegate = delegate (IComparable argument) {
                    return argumentMaps == null ? argument is DateTime ? 0.0 : Convert.ToDouble(argument) : argumentMaps[0].NativeToRefined(argument);
                };
                ResamplingSeriesBindingProcedure procedure = new ResamplingSeriesBindingProcedure(dataAdapterSnapshot, resSupportSeries.ResamplerData, toRefinedDelegate, toGeometricDelegate);
                procedure.MaximumAllowedPointCount = resSupportSeries.MaximumPointCount;
                return procedure;
            }
            return new SimpleSeriesBindingProcedure(dataAdapterSnapshot);
        }
        protected static bool AllowUseResamplingBindingProcedure(IResamplingSupportSeries irss) {
            return irss != null && irss.AllowResample && !irss.Require2dResampling;
        }
        /// <summary>
        /// Reduces a sender's notices to a shorter equivalent list or to a single Reset.
        /// Consecutive notices of one type merge into a batch when the next index continues the
        /// batch, so Insert(3,2) then Insert(5,1) gives Insert(3,3). For removes, a notice that
        /// repeats the batch start also merges, so Remove(4,1) twice gives Remove(4,2). Repeated
        /// one-point changes of the same index keep only the last. The list must hold at least one
        /// notice, since the final step reads the batch started by the first.
        /// </summary>
        public static DataSourceUpdateInfoCollection SimplifyUpdates(DataSourceUpdateInfoCollectionBase<IBindingProvider> updates, int existItemsCount) {
            bool resetUpdate = false;
            DataSourceUpdateInfoCollection result = new DataSourceUpdateInfoCollection();
            // Smallest Insert index seen so far; -1 until the first Insert.
            int lastInsertUpdateIndex = -1;
            // Largest Remove index seen before any Insert at a lower index. This is a data index,
            // unlike lastRemoveIndex, which is a position in result used by SimplifyUpdate.
            int lastRemoveUpdateIndex = -1;
            int firstBatchUpdateIndex = -1;
            int batchDataCount = 0;
            // Total count of all Insert and Remove notices, compared below with half the existing
            // items.
            int updDataCount = 0;
            int lastRemoveIndex = -1;
            bool isSinglePointChangedBatch = true;
            DataSourceUpdateInfoBase<IBindingProvider> firstBatchUpdate = null;
            // Starts a new batch at update. A batch counts as a single-point change only while it
            // is an ItemChanged with Count 1 at one index.
            Action<DataSourceUpdateInfoBase<IBindingProvider>, int> initFirstBatchUpdate = delegate (DataSourceUpdateInfoBase<IBindingProvider> update, int index) {
                firstBatchUpdate = update;
                firstBatchUpdateIndex = index;
                batchDataCount = firstBatchUpdate.Count;
                isSinglePointChangedBatch = firstBatchUpdate.Type == ChartDataSourceUpdateType.ItemChanged && firstBatchUpdate.Count == 1;
            };
            for(int i = 0; i < updates.Count; i++) {
                switch(updates[i].Type) {
                    case ChartDataSourceUpdateType.Insert:
                        if(lastInsertUpdateIndex < 0)
                            lastInsertUpdateIndex = updates[i].Index;
                        else
                            lastInsertUpdateIndex = Math.Min(lastInsertUpdateIndex, updates[i].Index);
                        updDataCount += updates[i].Count;
                        // An earlier Remove past the lowest insert position makes the order
                        // matter, so everything is reset. Example: Remove(8,1) then Insert(2,1)
                        // gives 8 > 2, which is a reset.
                        resetUpdate = lastRemoveUpdateIndex > lastInsertUpdateIndex;
                        break;
                    // A Remove beyond the lowest insert position forces a reset, e.g. Insert(2,1)
                    // then Remove(5,1). A Remove at or below that position only updates the
                    // largest tracked remove index.
                    case ChartDataSourceUpdateType.Remove:
                        if(lastInsertUpdateIndex >= 0 && updates[i].Index > lastInsertUpdateIndex)
                            resetUpdate = true;
                        else
                            lastRemoveUpdateIndex = Math.Max(lastRemoveUpdateIndex, updates[i].Index);
                        updDataCount += updates[i].Count;
                        break;
                    case ChartDataSourceUpdateType.Reset:
                        resetUpdate = true;
                        break;
                    case ChartDataSourceUpdateType.ItemChanged:
                        // A later change to another index, or of several points, ends the
                        // single-point case, and the batch falls through to ordinary merging.
                        if(firstBatchUpdate != null && (firstBatchUpdate.Index != updates[i].Index || updates[i].Count > 1))
                            isSinglePointChangedBatch = false;
                        break;
                }
                // Resets when inserts and removes touch more than half the items, using integer
                // division. With 10 items, 6 changed points give 6 > 5; with 1 item, any Insert or
                // Remove resets.
                if(updDataCount > existItemsCount / 2)
                    resetUpdate = true;
                if(resetUpdate)
                    break;
                if(firstBatchUpdate == null) {
                    initFirstBatchUpdate(updates[i], i);
                    continue;
                }
                // A single-point change batch absorbs further changes of that point without
                // growing. When another type arrives, only the last of those changes, the previous
                // notice, is kept.
                if(firstBatchUpdate.Type == ChartDataSourceUpdateType.ItemChanged & isSinglePointChangedBatch) {
                    if(updates[i].Type != firstBatchUpdate.Type) {
                        result.Add(updates[i - 1]);
                        initFirstBatchUpdate(updates[i], i);
                    }
                    continue;
                }
                // A new batch starts on a type change, or when the index neither continues the
                // batch nor, for removes, repeats its start. The finished batch is flushed with
                // the number of notices it spans.
                if(updates[i].Type != firstBatchUpdate.Type ||
                    (updates[i].Index != firstBatchUpdate.Index + batchDataCount &&
              (firstBatchUpdate.Type != ChartDataSourceUpdateType.Remove || updates[i].Index != firstBatchUpdate.Index))) {
                    SimplifyUpdate(result, i - firstBatchUpdateIndex, batchDataCount, firstBatchUpdate, ref lastRemoveIndex);
                    initFirstBatchUpdate(updates[i], i);
                }
                else {
                    batchDataCount += updates[i].Count;
                }
            }
            // The Reset is attributed to the first notice's sender, and any batches already
            // flushed are dropped.
            if(resetUpdate) {
                result.Clear();
                result.AddReset(updates[0].Sender);
            }
            else {
                if(firstBatchUpdate.Type == ChartDataSourceUpdateType.ItemChanged & isSinglePointChangedBatch)
                    result.Add(updates[updates.Count - 1]);
                else
                    SimplifyUpdate(result, updates.Count - firstBatchUpdateIndex, batchDataCount, firstBatchUpdate, ref lastRemoveIndex);
            }
            return result;
        }

        /// <summary>
        /// Removes are placed after earlier removes but before all other merged notices, so they
        /// run first. Non-remove entries with a larger index are shifted down by the removed count. Example: a
        /// list holding Insert(10,2), plus Remove(4,3), gives Remove(4,3), Insert(7,2). The shift
        /// changes Index on the stored objects, which for one-notice batches are the caller's own
        /// notices.
        /// </summary>
        private static void SimplifyUpdate(DataSourceUpdateInfoCollection simplifyed, int updatesDelta, int batchDataCount, DataSourceUpdateInfoBase<IBindingProvider> firstBatchUpdate, ref int lastRemoveUpdateIndex) {
            var update = updatesDelta == 1 ? firstBatchUpdate : new DataSourceUpdateInfoBase<IBindingProvider>(firstBatchUpdate.Sender, firstBatchUpdate.Type, firstBatchUpdate.Index, batchDataCount);
            if(update.Type == ChartDataSourceUpdateType.Remove) {
                //shift updates that will be applied after remove up
                for(int i = lastRemoveUpdateIndex + 1; i < simplifyed.Count; i++) {
                    DataSourceUpdateInfoBase<IBindingProvider> upd = simplifyed[i];
                    if(upd.Index > update.Index)
                        upd.Index -= update.Count;
                }
            }
            if(update.Type == ChartDataSourceUpdateType.Remove) {
                // The ref argument is a position in the result list, so removes keep their arrival
                // order at its front, each placed after the previous one.
                simplifyed.Insert(++lastRemoveUpdateIndex, update);
            }
            else
                simplifyed.Add(update);
        }
        /// <summary>
        /// The Notify* helpers wrap a point-collection change for the series in a ChartUpdate and
        /// hand it to ElementHelper. Only the inserted or removed points and their start index are
        /// passed, with null and -1 for an unused side.
        /// </summary>
        protected void NotifyPointInsert(ISeries series, IDataPoint boundPoint, int index) {
            ChartUpdate chartUpdate = new ChartUpdate(new SeriesPointCollectionUpdateInfo(this, ChartCollectionOperation.InsertItem, series, null, -1, boundPoint, index));
            ElementHelper?.Update(series, chartUpdate);
        }
        protected void NotifyPointsChanged(ISeries series, ICollection<IDataPoint> removedPoints, ICollection<IDataPoint> insertedPoints, int index) {
            ChartUpdate chartUpdate = new ChartUpdate(new SeriesPointCollectionBatchUpdateInfo(this, ChartCollectionOperation.UpdateItem, series, removedPoints, index, insertedPoints, index));
            ElementHelper?.Update(series, chartUpdate);
        }
        protected void NotifyPointsClear(ISeries series) {
            ChartUpdate chartUpdate = new ChartUpdate(new SeriesPointCollectionBatchUpdateInfo(this,
                ChartCollectionOperation.Reset, series, null, -1, null, -1));
            ElementHelper?.Update(series, chartUpdate);
        }
        protected void NotifyPointsInsert(ISeries series, ICollection<IDataPoint> insertedPoints, int index) {
            ChartUpdate chartUpdate = new ChartUpdate(new SeriesPointCollectionBatchUpdateInfo(this,
                ChartCollectionOperation.InsertItem, series, null, -1, insertedPoints, index));
            ElementHelper?.Update(series, chartUpdate);
        }
        protected void NotifyPointsRemove(ISeries series, ICollection<IDataPoint> removedPoints, int index) {
            ChartUpdate chartUpdate = new ChartUpdate(new SeriesPointCollectionBatchUpdateInfo(this,
                ChartCollectionOperation.RemoveItem, series, removedPoints, index, null, -1));
            ElementHelper?.Update(series, chartUpdate);
        }
        /// <summary>
        /// Applies notices in order. With ShouldBreakUpdates, the first notice that reports no
        /// change ends the call with false and drops the results gathered so far. A notice whose
        /// third flag is set still has its flags merged, but the notices after it are skipped.
        /// </summary>
        public virtual Tuple<bool, bool> ProcessUpdates(DataSourceUpdateInfoCollection updates, bool seriesCountChanged) {
            bool result = false;
            foreach(DataSourceUpdateInfoBase<IBindingProvider> update in updates) {
                var processed = ProcessUpdate(update);

                if(ShouldBreakUpdates && !processed.Item1)
                    return new Tuple<bool, bool>(false, seriesCountChanged);

                result |= processed.Item1;
                seriesCountChanged |= processed.Item2;
                if(processed.Item3)
                    break;
            }
            return new Tuple<bool, bool>(result, seriesCountChanged);
        }
        /// <summary>
        /// Without a chart, notices are grouped by sender and applied directly, bypassing
        /// SimplifyUpdates and the cache. With a chart, they join the cache and the whole cache is
        /// applied, including notices queued earlier.
        /// </summary>
        public bool RefreshData(DataSourceUpdateInfoCollectionBase<IBindingProvider> updates, IChartWithData chart) {
            if(chart == null) {
                Dictionary<IBindingProvider, DataSourceUpdateInfoCollection> sourceData = new Dictionary<IBindingProvider, DataSourceUpdateInfoCollection>();
                foreach(DataSourceUpdateInfoBase<IBindingProvider> item in updates) {
                    if(!sourceData.ContainsKey(item.Sender))
                        sourceData.Add(item.Sender, new DataSourceUpdateInfoCollection());
                    sourceData[item.Sender].Add(item);
                }
                return ProcessBindingUpdates(sourceData, false).Item1;
            }
            else {
                if(updates != null && updates.Count > 0) {
                    foreach(DataSourceUpdateInfoBase<IBindingProvider> item in updates) {
                        DataSourceUpdateInfoCollection data = GetUpdatesCache(chart.DataSourceUpdateCache, item.Sender);
                        data.Add(item);
                    }
                }
                return UpdateBindingAsync(chart.DataSourceUpdateCache, chart);
            }
        }
        /// <summary>
        /// Applies notices at once when there is no chart, when a parentless chart does not use
        /// ShouldBreakUpdates, or when the chart is neither loading nor measured yet. Otherwise it
        /// queues them and invalidates the chart's measure.
        /// </summary>
        public void QueryUpdate(DataSourceUpdateInfoCollectionBase<IBindingProvider> updates, IChartWithData chart) {
            if(chart == null || (chart.Parent == null && !ShouldBreakUpdates) || (!chart.Loading && !chart.WasMeasured))
                RefreshData(updates, chart);
            else {
                foreach(DataSourceUpdateInfoBase<IBindingProvider> item in updates) {
                    DataSourceUpdateInfoCollection data = GetUpdatesCache(chart.DataSourceUpdateCache, item.Sender);
                    data.Add(item);
                }
                int cacheSize = 0;
                foreach(var item in chart.DataSourceUpdateCache.Keys)
                    cacheSize += chart.DataSourceUpdateCache[item].Count;
                // Past the limit, every sender's queue collapses to one Reset, so the queue cannot
                // keep growing.
                if(cacheSize > maxUpdatesInQueue) {
                    foreach(var item in chart.DataSourceUpdateCache.Keys) {
                        DataSourceUpdateInfoCollection collection = chart.DataSourceUpdateCache[item];
                        collection.Clear();
                        collection.AddReset(item);
                    }
                }
                chart.InvalidateMeasure();
            }
        }
    }
}
