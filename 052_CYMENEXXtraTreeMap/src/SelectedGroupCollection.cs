/*
 * Keeps the list of selected group paths and reports changes made through Add, Insert, Remove and
 * Clear to a selection controller. Every path passed in is flattened into a GroupPath list.
 * Lookups, removals and duplicate checks build a fresh GroupPath and rely on its overridden Equals
 * to match stored ones. The internal AddInternal and ClearInternal change the list without
 * notifying the controller.
 */
namespace CYMENEX.XtraTreeMap
{
    public class SelectedGroupCollection : System.Collections.Generic.IList<System.Collections.Generic.IEnumerable<object>>
    {
        readonly CYMENEX.XtraTreeMap.Native.SelectionController selectionController;
        readonly System.Collections.Generic.List<SelectedGroupCollection.GroupPath> innerList = new System.Collections.Generic.List<SelectedGroupCollection.GroupPath>();
        public int Count { get { return innerList.Count; } }
        public System.Collections.Generic.IEnumerable<object> this[int index]
        {
            get { return innerList[index]; }
            // The setter wraps the value in a new GroupPath and raises no notification.
            set { innerList[index] = new GroupPath(value); }
        }
        internal SelectedGroupCollection(CYMENEX.XtraTreeMap.Native.SelectionController selectionController)
        {
            this.selectionController = selectionController;
        }
        void AddCore(System.Collections.IEnumerable values)
        {
            GroupPath path = AddInternalCore(values);
            // A null path means an equal path was already stored, so nothing is added and no Add
            // notification goes out.
            if (path != null)
                selectionController.OnSelectedGroupChanged(new CYMENEX.Utils.CollectionChangedEventArgs<System.Collections.Generic.IList<object>>(CYMENEX.Utils.CollectionChangedAction.Add, path));
        }
        bool RemoveCore(System.Collections.IEnumerable values)
        {
            GroupPath path = new GroupPath(values);
            // List.Remove uses GroupPath.Equals, so a newly built path removes the first stored
            // path that matches it; the Remove notification carries the newly built path.
            bool removed = innerList.Remove(path);
            if (removed)
                selectionController.OnSelectedGroupChanged(new CYMENEX.Utils.CollectionChangedEventArgs<System.Collections.Generic.IList<object>>(CYMENEX.Utils.CollectionChangedAction.Remove, path));
            return removed;
        }
        SelectedGroupCollection.GroupPath AddInternalCore(System.Collections.IEnumerable values)
        {
            GroupPath path = new GroupPath(values);
            if (innerList.Contains(path))
                return null;
            innerList.Add(path);
            return path;
        }
        /// <summary>
        /// Empties the list without notifying the controller, unlike Clear.
        /// </summary>
        internal void ClearInternal()
        {
            innerList.Clear();
        }
        /// <summary>
        /// Adds a path, skipping one equal to a stored path, without notifying the controller.
        /// </summary>
        internal void AddInternal(System.Collections.IEnumerable values)
        {
            AddInternalCore(values);
        }
        public void Add(params object[] groupPath)
        {
            AddCore(groupPath);
        }
        public void Add(System.Collections.Generic.IEnumerable<object> groupPath)
        {
            AddCore(groupPath);
        }
        public void Clear()
        {
            ClearInternal();
            // Clear reports a single EndBatchUpdate action with no item rather than one Remove per
            // path.
            selectionController.OnSelectedGroupChanged(new CYMENEX.Utils.CollectionChangedEventArgs<System.Collections.Generic.IList<object>>(CYMENEX.Utils.CollectionChangedAction.EndBatchUpdate, null));
        }
        public int IndexOf(System.Collections.Generic.IEnumerable<object> groupPath)
        {
            return innerList.IndexOf(new GroupPath(groupPath));
        }
        public int IndexOf(params object[] groupPath)
        {
            return innerList.IndexOf(new GroupPath(groupPath));
        }
        public void Insert(int index, System.Collections.Generic.IEnumerable<object> groupPath)
        {
            GroupPath path = new GroupPath(groupPath);
            innerList.Insert(index, path);
            selectionController.OnSelectedGroupChanged(new CYMENEX.Utils.CollectionChangedEventArgs<System.Collections.Generic.IList<object>>(CYMENEX.Utils.CollectionChangedAction.Add, path));
        }
        public void Insert(int index, params object[] groupPath)
        {
            GroupPath path = new GroupPath(groupPath);
            innerList.Insert(index, path);
            selectionController.OnSelectedGroupChanged(new CYMENEX.Utils.CollectionChangedEventArgs<System.Collections.Generic.IList<object>>(CYMENEX.Utils.CollectionChangedAction.Add, path));
        }
        /// <summary>
        /// Looks up the path at index and removes it by value through RemoveCore, so the controller
        /// gets a Remove notification.
        /// </summary>
        public void RemoveAt(int index)
        {
            RemoveCore(this[index]);
        }
        public bool Contains(System.Collections.Generic.IEnumerable<object> groupPath)
        {
            return innerList.Contains(new GroupPath(groupPath));
        }
        public bool Contains(params object[] groupPath)
        {
            return innerList.Contains(new GroupPath(groupPath));
        }
        public void CopyTo(System.Collections.Generic.IEnumerable<object>[] array, int arrayIndex)
        {
            // Copies the stored GroupPath lists themselves into the array.
            System.Array.Copy(innerList.ToArray(), 0, array, arrayIndex, innerList.Count);
        }
        public bool IsReadOnly { get { return false; } }
        public bool Remove(System.Collections.Generic.IEnumerable<object> groupPath)
        {
            return RemoveCore(groupPath);
        }
        public bool Remove(params object[] groupPath)
        {
            return RemoveCore(groupPath);
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return innerList.GetEnumerator();
        }
        System.Collections.Generic.IEnumerator<System.Collections.Generic.IEnumerable<object>> System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>>.GetEnumerator()
        {
            return ((System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<object>>)innerList).GetEnumerator();
        }
        /// <summary>
        /// Flat list of group values used as the stored form of a selected path.
        /// </summary>
        class GroupPath : System.Collections.Generic.List<object>
        {
            public GroupPath(System.Collections.IEnumerable values)
            {
                foreach (object value in values)
                {
                    // Each value contributes the items of an IEnumerable<object> value, the full
                    // path of a GroupInfo value, or else the value itself. A string is not an
                    // IEnumerable<object> because char is a value type, so it is added whole.
                    // Example: a GroupInfo whose path is [A, B] followed by "x" gives [A, B, x].
                    System.Collections.Generic.IEnumerable<object> nestedValues = value as System.Collections.Generic.IEnumerable<object>;
                    GroupInfo group = value as GroupInfo;
                    if (nestedValues != null)
                        AddRange(nestedValues);
                    else if (group != null)
                        AddRange(group.GroupPath);
                    else
                        Add(value);
                }
            }
            public override bool Equals(object obj)
            {
                GroupPath other = obj as GroupPath;
                if (other == null)
                    return false;
                // Paths are equal when their counts match and every value of the other is found in
                // this one, so order doesn't matter: [A, B] equals [B, A].
                if (Count != other.Count)
                    return false;
                foreach (object value in other)
                {
                    if (!Contains(value))
                        return false;
                }
                return true;
            }
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
}
