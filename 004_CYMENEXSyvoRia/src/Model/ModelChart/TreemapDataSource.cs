/*
 * Flattens the sunburst hierarchy into treemap rows. A SunburstDataSource is built over the same
 * references, and each leaf becomes one TreemapDataItem whose Group is the label of its top-level
 * ancestor. The list is rebuilt on construction and on OnDataChanged, after which listeners get a
 * Reset notification. As a binding list it is read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    /// <summary>
    /// One flat row read by the treemap adapter; PointIndex and Color are copied from the sunburst
    /// leaf.
    /// </summary>
    public class TreemapDataItem {
        public string Group { get; set; }
        public string Argument { get; set; }
        public double? Value { get; set; }
        public int? Color { get; set; }
        public int PointIndex { get; set; }
    }
    public class TreemapDataSource : List<TreemapDataItem>, IChartDataSource {

        #region consts
        const string nbsp = "\u00A0";
        #endregion

        public TreemapDataSource(IDataReference arguments, IDataReference values, IDataReference colors) {
            Guard.ArgumentNotNull(arguments, "arguments");
            Guard.ArgumentNotNull(values, "values");

            this.Arguments = arguments;
            this.Values = values;
            this.Colors = colors;

            UpdateData();
        }

        #region Properties

        public IChartBase Parent { get; set; }
        public IDataReference ArgumentData { get { return Arguments; } }
       
        #endregion

        #region Public methods and events

        public event ListChangedEventHandler ListChanged;

        public void Dispose() {
            Arguments?.Dispose();
            Arguments = null;
            Values?.Dispose();
            Values = null;
            Colors?.Dispose();
            Colors = null;
        }

        public void OnDataChanged() {
            Arguments?.OnContentVersionChanged();
            Values?.OnContentVersionChanged();
            UpdateData();
        }

        public bool AllowNew { get { return false; } }
        public bool AllowEdit { get { return false; } }
        public bool AllowRemove { get { return false; } }
        public bool SupportsChangeNotification { get { return true; } }
        public bool SupportsSearching { get { return false; } }
        public bool SupportsSorting { get { return false; } }
        public bool IsSorted { get { return false; } }
        public PropertyDescriptor SortProperty { get { throw new NotSupportedException(); } }
        public ListSortDirection SortDirection { get { throw new NotSupportedException(); } }
        public object AddNew() { throw new NotSupportedException(); }
        public void AddIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        public int Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
        public void RemoveIndex(PropertyDescriptor property) { throw new NotSupportedException(); }
        public void RemoveSort() { throw new NotSupportedException(); }

        #endregion

        #region Private data

        IDataReference Arguments { get; set; }
        IDataReference Values { get; set; }
        IDataReference Colors { get; set; }

        /// <summary>
        /// A fresh SunburstDataSource is built over the same references on each rebuild. Only its
        /// leaves are copied, so the sums rolled up into parent items never reach the treemap.
        /// </summary>
        void UpdateData() {
            Clear();

            SunburstDataSource sunburstDataSource = new SunburstDataSource(Arguments, Values, Colors);
            
            foreach(SunburstDataItem item in sunburstDataSource) {

                // A top-level item without children forms a group of its own. E.g. roots A
                // (children x, y) and B (no children) give the rows (A,x), (A,y) and (B,B).
                string group = item.Argument;
                if (item.Children == null)
                    AddTreeMapItem(group, item);


                else
                    UpdateDataCore(group, item.Children);
            }
            ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
        }
        /// <summary>
        /// Recurses to any depth while keeping the top-level group label, so a grandchild under A/x
        /// is grouped under A. Only a null Children list marks a leaf; an item with an empty list
        /// adds no rows.
        /// </summary>
        void UpdateDataCore(string group, List<SunburstDataItem> dataItems) {
            foreach (SunburstDataItem item in dataItems) {

                if (item.Children == null)
                    AddTreeMapItem(group, item);
                else
                    UpdateDataCore(group, item.Children);
            }
        }
        void AddTreeMapItem(string group, SunburstDataItem dataItem) {
            TreemapDataItem item = new TreemapDataItem() {
                Group = group,
                Argument = dataItem.Argument,
                Value = dataItem.Value,
                PointIndex = dataItem.PointIndex,
                Color = dataItem.Color
            };
            Add(item);
        }
        #endregion
    }
}
