/*
 * Keeps BoundPoints, a list of points aligned by index with the series' data rows, in step with
 * data-source notices. Each Insert, Remove or ItemChanged edits that list, using GetBoundPoint for
 * new rows, and reports the change through the Notify* helpers. A failed step or a Reset makes
 * ProcessUpdateCore call ResetSeriesBinding and stop the rest of the list. ProcessUpdatesCore adds
 * a shortcut for continuous data before falling back to the base ProcessUpdates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Charts.Native {
    public abstract class SeriesBindingProcessorBase : BindingProcessorBase {
        protected ISeries Series { get { return SeriesBindingProvider.Series; } }
        protected abstract bool ResetSeriesBinding();
        protected abstract IDataPoint GetBoundPoint(int index);
        protected BoundPointsList BoundPoints { get; }
        protected ISeriesBindingProvider SeriesBindingProvider { get; }
        protected SeriesBindingProcessorBase(ISeriesBindingProvider seriesBindingProvider, BoundPointsList boundPoints)
            : base() {
            this.SeriesBindingProvider = seriesBindingProvider;
            this.BoundPoints = boundPoints;
        }
        /// <summary>
        /// Accepts a start index from 0 up to Count, the end included. Rows whose GetBoundPoint is
        /// null are skipped and left out of the notification. The notification is sent even when no
        /// point was added.
        /// </summary>
        bool ProcessInsert(int startIndex, int count) {
            if(startIndex < 0 || startIndex > BoundPoints.Count)
                return false;
            IList<IDataPoint> insertedPoints = new List<IDataPoint>(count);
            startIndex = startIndex < 0 ? BoundPoints.Count : startIndex;
            for(int i = 0; i < count; i++) {
                int current = startIndex + i;
                IDataPoint boundPoint = GetBoundPoint(current);
                if(boundPoint != null) {
                    BoundPoints.Insert(current, boundPoint);
                    insertedPoints.Add(boundPoint);
                }
            }
            NotifyPointsInsert(Series, insertedPoints, startIndex);
            return true;
        }
        bool ProcessItemChanged(int startIndex, int count) {
            // The whole range must already exist. A null point aborts with false; points earlier
            // in the range are already replaced, and no notification is sent.
            if(BoundPoints.Count < startIndex + count)
                return false;
            IList<IDataPoint> oldPoints = new List<IDataPoint>(count);
            IList<IDataPoint> updPoints = new List<IDataPoint>(count);
            for(int i = 0; i < count; i++) {
                int current = startIndex + i;
                IDataPoint boundPoint = GetBoundPoint(current);
                if(boundPoint == null)
                    return false;
                oldPoints.Add(BoundPoints[current]);
                updPoints.Add(boundPoint);
                BoundPoints[current] = boundPoint;
            }
            NotifyPointsChanged(Series, oldPoints, updPoints, startIndex);
            return true;
        }
        /// <summary>
        /// Removes at the same index count times, since the list shifts down after each removal.
        /// Removals past the end are skipped, so with 5 points, Remove(3,4) removes two.
        /// </summary>
        bool ProcessRemove(int startIndex, int count) {
            if(startIndex < 0)
                return false;
            IList<IDataPoint> removedPoints = new List<IDataPoint>(count);
            for(int i = 0; i < count; i++) {
                if(BoundPoints.Count <= startIndex)
                    continue;
                IDataPoint boundPoint = BoundPoints[startIndex];
                BoundPoints.RemoveAt(startIndex);
                removedPoints.Add(boundPoint);
            }
            NotifyPointsRemove(Series, removedPoints, startIndex);
            return true;
        }
        protected Tuple<bool, bool, bool> ProcessUpdateCore(DataSourceUpdateInfoBase<IBindingProvider> update) {
            bool result;
            switch(update.Type) {
                case ChartDataSourceUpdateType.Insert:
                    result = ProcessInsert(update.Index, update.Count);
                    break;
                case ChartDataSourceUpdateType.Remove:
                    result = ProcessRemove(update.Index, update.Count);
                    break;
                case ChartDataSourceUpdateType.ItemChanged:
                    result = ProcessItemChanged(update.Index, update.Count);
                    break;
                default:
                case ChartDataSourceUpdateType.Reset:
                    result = false;
                    break;
            }
            // Failure or Reset rebinds the series, and the result becomes the rebind's result. The
            // third flag then stops the remaining notices, and the series-count flag is always
            // false here.
            if(!result)
                return new Tuple<bool, bool, bool>(ResetSeriesBinding(), false, true);
            return new Tuple<bool, bool, bool>(result, false, false);
        }
        protected Tuple<bool, bool> ProcessUpdatesCore(DataSourceUpdateInfoCollection updates, bool seriesCountChanged, bool isContinuousData) {
            // On continuous data, an insert that lies after a remove is applied directly, remove
            // first, with the insert index used as given, e.g. Remove(0,1) with Insert(99,1). Only
            // the insert's result is returned, or the reset's result if the insert fails.
            if(isContinuousData && IsInsertAndRemoveUpdate(updates)) {
                DataSourceUpdateInfoBase<IBindingProvider> removeUpd = updates[0].Type == ChartDataSourceUpdateType.Remove ? updates[0] : updates[1];
                DataSourceUpdateInfoBase<IBindingProvider> insertUpd = updates[0].Type == ChartDataSourceUpdateType.Insert ? updates[0] : updates[1];
                if(insertUpd.Index > removeUpd.Index) {
                    ProcessRemove(removeUpd.Index, removeUpd.Count);
                    bool insertRes = ProcessUpdateCore(insertUpd).Item1;
                    return new Tuple<bool, bool>(insertRes, seriesCountChanged);
                }
            }
            return base.ProcessUpdates(updates, seriesCountChanged);
        }
    }
}
