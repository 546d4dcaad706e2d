/*
 * Manages collections of hierarchical items and keeps each item's owner in step with the
 * collection's owner. When an item is added or changed, the item and its direct children get the
 * collection's owner. When an item is removed or cleared, their owner is set back to null. Setting
 * the collection's own Owner detaches every current item and then attaches it to the new owner.
 * The collection is also exposed as an IList of IHierarchicalItem by casting to T. Two concrete
 * subclasses fix T to tree map items and to sunburst items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.Drawing;
using CYMENEX.XtraTreeMap.Native;
using CYMENEX.TreeMap;
using System.ComponentModel.Design.Serialization;
namespace CYMENEX.XtraTreeMap
{
    [DesignerSerializer("CYMENEX.XtraTreeMap.Design.TreeMapCollectionSerializer,CYMENEX.XtraTreeMap.Design, Culture=neutral", "Microsoft.DotNet.DesignTools.Serialization.CodeDomSerializer, Microsoft.DotNet.DesignTools.Server")]
    public abstract class HierarchicalItemCollectionBase<T> : NotificationCollection<T>, IList<IHierarchicalItem>, IOwnedElement
       where T : IOwnedElement, IHierarchicalItem
    {
        /// <summary>
        /// Walks the list by index rather than by snapshot, starting at -1 so that the first
        /// MoveNext moves to index 0.
        /// </summary>
        private class HierarchicalItemEnumerator : IEnumerator<IHierarchicalItem>
        {
            readonly System.Collections.IList collection;
            int currentIndex;
            /// <summary>
            /// Reads the live list at each access, so items changed during enumeration are seen as
            /// they now are.
            /// </summary>
            public object Current => collection[currentIndex];
            IHierarchicalItem IEnumerator<IHierarchicalItem>.Current => (IHierarchicalItem)Current;
            public HierarchicalItemEnumerator(System.Collections.IList collection)
            {
                this.collection = collection;
                Reset();
            }
            public void Dispose() { }
            public void Reset() => currentIndex = -1;
            public bool MoveNext() => ++currentIndex < collection.Count;
        }
        HierarchicalElement owner;
        /// <summary>
        /// Created lazily on first use, and the same instance is reset and returned by every
        /// GetEnumerator call.
        /// </summary>
        HierarchicalItemEnumerator enumerator;
        
        protected HierarchicalItemCollectionBase() : base(DXCollectionUniquenessProviderType.ReferenceBased) { }

        /// <summary>
        /// The current items are first detached with a null owner, and then given the new owner.
        /// Passing this collection means only its direct items are touched here.
        /// </summary>
        HierarchicalElement IOwnedElement.Owner { get => owner; set { SetOwnerForChildren(this, null); owner = value; SetOwnerForChildren(this, owner); } }
        bool ICollection<IHierarchicalItem>.IsReadOnly => false;
        /// <summary>
        /// Each explicit interface member casts to T, so passing an IHierarchicalItem of another
        /// type throws InvalidCastException.
        /// </summary>
        void ICollection<IHierarchicalItem>.Add(IHierarchicalItem item) => Add((T)item);
        bool ICollection<IHierarchicalItem>.Contains(IHierarchicalItem item) => Contains((T)item);
        /// <summary>
        /// Nothing is checked beforehand: the array must have room for Count items from arrayIndex
        /// on, or indexing throws partway through after some items are already copied.
        /// </summary>
        void ICollection<IHierarchicalItem>.CopyTo(IHierarchicalItem[] array, int arrayIndex)
        {
            for (int i = 0, j = arrayIndex; i < Count; i++, j++)
                array[j] = this[i];
        }
        bool ICollection<IHierarchicalItem>.Remove(IHierarchicalItem item) => Remove((T)item);
        IHierarchicalItem IList<IHierarchicalItem>.this[int index] { get => (IHierarchicalItem)InnerList[index]; set => InnerList[index] = (T)value; }
        int IList<IHierarchicalItem>.IndexOf(IHierarchicalItem item) => InnerList.IndexOf((T)item);
        void IList<IHierarchicalItem>.Insert(int index, IHierarchicalItem item) => Insert(index, (T)item);

        IEnumerator<IHierarchicalItem> IEnumerable<IHierarchicalItem>.GetEnumerator()
        {
            if (enumerator == null)
                enumerator = new HierarchicalItemEnumerator(this);
            enumerator.Reset();
            return enumerator;
        }

        /// <summary>
        /// Sets the owner of the item and of its direct children only; deeper levels are not
        /// visited from here.
        /// </summary>
        void SetOwnerForItem(IHierarchicalItem item, HierarchicalElement owner)
        {
            ((IOwnedElement)item).Owner = owner;
            SetOwnerForChildren(item.Children, owner);
        }
        void SetOwnerForChildren(IEnumerable<IHierarchicalItem> children, HierarchicalElement owner)
        {
            foreach (IHierarchicalItem child in children)
                ((IOwnedElement)child).Owner = owner;
        }
        /// <summary>
        /// Owners are updated before the base handling runs, so later handlers see the new owner.
        /// Events with a null Element are skipped.
        /// </summary>
        protected override void OnCollectionChanged(CYMENEX.Utils.CollectionChangedEventArgs<T> e)
        {
            if (e.Element != null && (e.Action == CYMENEX.Utils.CollectionChangedAction.Remove || e.Action == CYMENEX.Utils.CollectionChangedAction.Clear))
                SetOwnerForItem((IHierarchicalItem)e.Element, null);
            if (e.Element != null && (e.Action == CYMENEX.Utils.CollectionChangedAction.Add || e.Action == CYMENEX.Utils.CollectionChangedAction.Changed))
                SetOwnerForItem((IHierarchicalItem)e.Element, owner);
            base.OnCollectionChanged(e);
        }
        /// <summary>
        /// Adds straight to InnerList and assigns no owner in this method.
        /// </summary>
        internal void AddInternal(T item)
        {
            InnerList.Add(item);
        }
        public void AddRange(params IHierarchicalItem[] items)
        {
            // The cast selects the base ICollection overload; passing the array as it is would
            // call this method again, with no end.
            AddRange((System.Collections.ICollection)items);
        }
    }
    public class TreeMapItemCollection : HierarchicalItemCollectionBase<TreeMapItem>
    {
    }
    public class SunburstItemCollection : HierarchicalItemCollectionBase<SunburstItem>
    {
    }
}
