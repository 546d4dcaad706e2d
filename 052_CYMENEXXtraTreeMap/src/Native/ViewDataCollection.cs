/*
 * An ordered list of tree map view data belonging to one parent node. It subscribes to each added
 * item's SelectionChanged and counts the selected children, marking the parent selected exactly
 * when every child is. Because the parent's setter raises its own event, the change can climb
 * through its own collection. Clear unsubscribes before emptying.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace CYMENEX.XtraTreeMap.Native
{
    public class ViewDataCollection : IEnumerable<TreeMapItemViewData>
    {
        readonly TreeMapItemViewData parent;
        int selectedNodeCount;

        IEnumerator IEnumerable.GetEnumerator()
        {
            return viewDataCollection.GetEnumerator();
        }
        public int Count => viewDataCollection.Count;
        readonly List<TreeMapItemViewData> viewDataCollection = new List<TreeMapItemViewData>();
        public TreeMapItemViewData this[int index]
        {
            get { return viewDataCollection[index]; }
            set { viewDataCollection[index] = value; }
        }

        public ViewDataCollection(TreeMapItemViewData parent)
        {
            this.parent = parent;
        }
        void OnSelectionChanged(object sender, EventArgs e)
        {
            // With three children and two selected, selecting the third brings the count to 3,
            // which equals Count, so the parent becomes selected.
            selectedNodeCount += ((TreeMapItemViewData)sender).IsSelected ? 1 : -1;
            if (parent != null)
            {
                parent.IsSelected = Count == selectedNodeCount;
            }
        }

        public void Add(TreeMapItemViewData viewData)
        {
            viewDataCollection.Add(viewData);
            if (viewData.IsSelected)
            {
                selectedNodeCount++;
            }
            else if (parent != null)
            {
                // Adding an unselected child means not every child is selected any more, so the
                // parent is deselected.
                parent.IsSelected = false;
            }
            viewData.SelectionChanged += OnSelectionChanged;
        }

        public void Clear()
        {
            foreach (var item in viewDataCollection)
            {
                item.SelectionChanged -= OnSelectionChanged;
            }
            viewDataCollection.Clear();
            selectedNodeCount = 0;
        }
        public IEnumerator<TreeMapItemViewData> GetEnumerator()
        {
            return viewDataCollection.GetEnumerator();
        }
    }
}
