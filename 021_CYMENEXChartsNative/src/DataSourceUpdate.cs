/*
 * Turns collection change notifications into a list of update records, each with an update type, a
 * start index and an item count. The generic base handles both INotifyCollectionChanged and
 * IBindingList style events and builds each entry through the abstract CreateChild. The
 * IBindingProvider collection supplies plain DataSourceUpdateInfoBase entries and factories for
 * single reset records. A move always becomes two entries, a Remove at the old position followed
 * by an Insert at the new one, so consumers apply entries in order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CYMENEX.Charts.Native {
    public class DataSourceUpdateInfoCollection : DataSourceUpdateInfoCollectionBase<IBindingProvider> {
        /// <summary>
        /// Builds a collection holding one Reset entry (index -1, count 1) for the given owner.
        /// </summary>
        public static DataSourceUpdateInfoCollection CreateReset(IBindingProvider owner) {
            DataSourceUpdateInfoCollection result = new DataSourceUpdateInfoCollection();
            result.AddReset(owner);
            return result;
        }
        /// <summary>
        /// Same shape as CreateReset, but the single entry is ViewportChanged.
        /// </summary>
        public static DataSourceUpdateInfoCollection CreateResetView(IBindingProvider owner) {
            DataSourceUpdateInfoCollection result = new DataSourceUpdateInfoCollection();
            result.AddResetView(owner);
            return result;
        }
        public DataSourceUpdateInfoCollection(IBindingProvider sender, NotifyCollectionChangedEventArgs args) :
            base(sender, args) {
        }
        public DataSourceUpdateInfoCollection(IBindingProvider sender, ListChangedEventArgs args) :
            base(sender, args) {
        }
        public DataSourceUpdateInfoCollection(IBindingProvider sender, ChartDataSourceUpdateType dataSourceUpdateType, int index, int count)
            : base(sender, dataSourceUpdateType, index, count) {
        }
        public DataSourceUpdateInfoCollection() { }
        protected override DataSourceUpdateInfoBase<IBindingProvider> CreateChild(IBindingProvider sender, ChartDataSourceUpdateType type, int index, int count) {
            return new DataSourceUpdateInfoBase<IBindingProvider>(sender, type, index, count);
        }
    }

    public abstract class DataSourceUpdateInfoCollectionBase<TSender> : List<DataSourceUpdateInfoBase<TSender>> {
        protected abstract DataSourceUpdateInfoBase<TSender> CreateChild(TSender sender, ChartDataSourceUpdateType type, int index, int count);
        protected DataSourceUpdateInfoCollectionBase(TSender sender, NotifyCollectionChangedEventArgs args) {
            switch(args.Action) {
                case NotifyCollectionChangedAction.Add:
                    AddChild(sender, ChartDataSourceUpdateType.Insert, args.NewStartingIndex, args.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // A Remove without a known old index cannot be applied by position, so it
                    // becomes a full reset.
                    if(args.OldStartingIndex >= 0) {
                        AddChild(sender, ChartDataSourceUpdateType.Remove, args.OldStartingIndex, args.OldItems.Count);
                        break;
                    }
                    AddReset(sender);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // A replacement is recorded as an in-place change over the new items, using
                    // the new starting index.
                    AddChild(sender,ChartDataSourceUpdateType.ItemChanged, args.NewStartingIndex, args.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Move:
                    AddChild(sender, ChartDataSourceUpdateType.Remove, args.OldStartingIndex, args.OldItems.Count);
                    AddChild(sender, ChartDataSourceUpdateType.Insert, args.NewStartingIndex, args.NewItems.Count);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    AddReset(sender);
                    break;
            }
        }
        protected DataSourceUpdateInfoCollectionBase(TSender sender, ListChangedEventArgs args) {
            switch(args.ListChangedType) {
                case ListChangedType.ItemAdded:
                    AddChild(sender, ChartDataSourceUpdateType.Insert, args.NewIndex, 1);
                    break;
                case ListChangedType.ItemDeleted:
                    // For ItemDeleted the list reports the removed position in NewIndex, so that
                    // index is used.
                    AddChild(sender, ChartDataSourceUpdateType.Remove, args.NewIndex, 1);
                    break;
                case ListChangedType.ItemChanged:
                    AddChild(sender, ChartDataSourceUpdateType.ItemChanged, args.NewIndex, 1);
                    break;
                case ListChangedType.ItemMoved:
                    AddChild(sender, ChartDataSourceUpdateType.Remove, args.OldIndex, 1);
                    AddChild(sender, ChartDataSourceUpdateType.Insert, args.NewIndex, 1);
                    break;
                // Reset and any other list change type, such as property descriptor changes,
                // become a full reset.
                default:
                    AddReset(sender);
                break;
            }
        }
        protected DataSourceUpdateInfoCollectionBase(TSender sender, ChartDataSourceUpdateType dataSourceUpdateType, int index, int count) {
            AddChild(sender, dataSourceUpdateType, index, count);
        }
        protected DataSourceUpdateInfoCollectionBase() { }
        protected void AddChild(TSender sender, ChartDataSourceUpdateType type, int index, int count) {
            DataSourceUpdateInfoBase<TSender> res = CreateChild(sender, type, index, count);
            Add(res);
        }
        public void AddReset(TSender sender) {
            // Index -1 marks an entry that does not refer to a position in the list.
            AddChild(sender, ChartDataSourceUpdateType.Reset, -1, 1);
        }
        public void AddResetView(TSender sender) {
            AddChild(sender, ChartDataSourceUpdateType.ViewportChanged, -1, 1);
        }
        /// <summary>
        /// True only when every entry has the given type; an empty collection returns true. For a
        /// move's Remove and Insert pair, this is false for Insert.
        /// </summary>
        public bool IsUpdatesTypeOf(ChartDataSourceUpdateType type) {
            foreach(DataSourceUpdateInfoBase<TSender> update in this) {
                if(update.Type != type)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// True when at least one entry has the given type; an empty collection returns false. For
        /// a move's pair, this is true for Insert.
        /// </summary>
        public bool IsExistUpdateTypeOf(ChartDataSourceUpdateType type) {
            foreach(DataSourceUpdateInfoBase<TSender> update in this) {
                if(update.Type == type)
                    return true;
            }
            return false;
        }
    }
}
