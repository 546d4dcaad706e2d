/*
 * Defines the actions that describe changes to series collections and to point collections.
 * SeriesCollectionAction describes a series change with indices that stay settable. The point
 * actions share a base that holds the series. One replaces a point at an index. The other records
 * inserts, removals and clears, using -1 for the unused index, with factory methods filling the
 * matching fields.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    class SeriesCollectionAction : ISeriesUpdateAction {
        int index;
        int oldIndex;
        readonly ISeries series;
        readonly CollectionActionType updateType;

        /// <summary>
        /// Unlike the other fields, both indices can be reassigned after construction.
        /// </summary>
        public int Index { get { return index; } set { index = value; } }
        public int OldIndex { get { return oldIndex; } set { oldIndex = value; } }
        public ISeries Series { get { return series; } }
        public CollectionActionType UpdateType { get { return updateType; } }

        /// <summary>
        /// The explicit implementation exposes the ISeries through the interface's
        /// ISeriesBase-typed property.
        /// </summary>
        ISeriesBase ISeriesUpdateAction.Series { get { return Series; } }

        public SeriesCollectionAction(CollectionActionType updateType) {
            this.updateType = updateType;
        }
        public SeriesCollectionAction(ISeries series, CollectionActionType updateType) : this(updateType) {
            this.series = series;
        }
        public SeriesCollectionAction(int index, ISeries series, CollectionActionType updateType) : this(series, updateType) {
            this.index = index;
        }
        /// <summary>
        /// Only the indices are set, so Series stays null for this form.
        /// </summary>
        public SeriesCollectionAction(int oldIndex, int newIndex, CollectionActionType updateType) : this(updateType) {
            this.index = newIndex;
            this.oldIndex = oldIndex;
        }
    }

    class SeriesPointsCollectionActionBase : ISeriesUpdateAction {
        readonly ISeries series;

        public ISeries Series { get { return series; } }

        ISeriesBase ISeriesUpdateAction.Series { get { return Series; } }

        public SeriesPointsCollectionActionBase(ISeries series) {
            this.series = series;
        }
    }

    class SeriesPointCollectionReplacePointAction : SeriesPointsCollectionActionBase {
        readonly int index;
        readonly IDataPoint seriesPoint;

        public int Index { get { return index; } }
        public IDataPoint SeriesPoint { get { return seriesPoint; } }

        public SeriesPointCollectionReplacePointAction(ISeries series, int index, IDataPoint seriesPoint) : base(series) {
            this.index = index;
            this.seriesPoint = seriesPoint;
        }
    }
    class SeriesPointsCollectionAction : SeriesPointsCollectionActionBase {
        readonly int newIndex;
        readonly int oldIndex;
        readonly ICollection<IDataPoint> newItem;
        readonly ICollection<IDataPoint> oldItem;
        readonly CollectionActionType updateType;

        /// <summary>
        /// NewIndex holds the position and OldIndex is -1; the full constructor copies the items
        /// into a new list.
        /// </summary>
        public static SeriesPointsCollectionAction CreateInsertInfo(ISeries series, ICollection<IDataPoint> item, int index) {
            return new SeriesPointsCollectionAction(series, index, -1, item, null, CollectionActionType.InsertInCollection);
        }
        /// <summary>
        /// Mirrors insert: OldIndex holds the position and NewIndex is -1, and the removed items
        /// keep the caller's collection reference.
        /// </summary>
        public static SeriesPointsCollectionAction CreateRemoveInfo(ISeries series, ICollection<IDataPoint> item, int index) {
            return new SeriesPointsCollectionAction(series, -1, index, null, item, CollectionActionType.RemoveFromCollection);
        }
        /// <summary>
        /// Sets no index, so both read 0 rather than -1, and both item collections are null.
        /// </summary>
        public static SeriesPointsCollectionAction CreateCleanInfo(ISeries series) {
            return new SeriesPointsCollectionAction(series, CollectionActionType.CleanCollection);
        }

        public int NewIndex { get { return newIndex; } }
        public int OldIndex { get { return oldIndex; } }
        public ICollection<IDataPoint> NewItem { get { return newItem; } }
        public ICollection<IDataPoint> OldItem { get { return oldItem; } }
        public CollectionActionType UpdateType { get { return updateType; } }

        public SeriesPointsCollectionAction(ISeries series, CollectionActionType updateType) : base(series) {
            this.updateType = updateType;
        }
        public SeriesPointsCollectionAction(ISeries series, int newIndex, int oldIndex, CollectionActionType updateType)
            : this(series, updateType) {
            this.newIndex = newIndex;
            this.oldIndex = oldIndex;
        }
        public SeriesPointsCollectionAction(ISeries series, int newIndex, int oldIndex, ICollection<IDataPoint> newItem, ICollection<IDataPoint> oldItem, CollectionActionType updateType)
            : this(series, newIndex, oldIndex, updateType) {
            // newItem is copied into a fresh List, so later changes to the caller's collection do
            // not reach it, while oldItem keeps the caller's reference; a null newItem stays null.
            this.newItem = newItem != null ? new List<IDataPoint>(newItem) : null;
            this.oldItem = oldItem;
        }
    }
}
