using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
	/// <summary>
	/// Represents the collection of nodes of BreadCrumbEdit.
	/// </summary>
	[ListBindable(false)]
	[Editor("CYMENEX.XtraEditors.Design.BredCrumbNodeCollectionEditor,CYMENEX.XtraEditors.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
	public class BreadCrumbNodeCollection : CollectionBase, IEnumerable<BreadCrumbNode>
	{
		/// <summary>
		/// Sentinel for "no position"; int.MinValue can never clash with a valid index or with the
		/// -1 returned by IndexOf.
		/// </summary>
		public static int NoneIndex = int.MinValue;

		private BreadCrumbNode owner;
		private RepositoryItemBreadCrumbEdit properties;
		private int lockUpdate;
		private bool supressChecking;
		private bool supressEvents;


		/// <summary>
		/// Initializes a new instance of the <see cref="BreadCrumbNodeCollection"/> class.
		/// </summary>
		public BreadCrumbNodeCollection() : this((BreadCrumbNode)null) { }
		/// <summary>
		/// Initializes a new instance of the <see cref="BreadCrumbNodeCollection"/> class with the specified owner.
		/// </summary>
		/// <param name="owner">An <see cref="BreadCrumbNode"/> representing an owner of the <see cref="BreadCrumbNodeCollection"/>.</param>
		public BreadCrumbNodeCollection(BreadCrumbNode owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Root collection held by the repository item: owner stays null, so AllowSort is false at
		/// this level, but SortIfRequired still reaches the children.
		/// </summary>
		public BreadCrumbNodeCollection(RepositoryItemBreadCrumbEdit properties)
		{
			this.properties = properties;
		}

		/// <summary>
		/// Locks updating of the collection.
		/// </summary>
		public virtual void BeginUpdate() { lockUpdate++; }

		/// <summary>
		/// Unlocks updating of the collection.
		/// </summary>
		public virtual void EndUpdate() { EndUpdate(true); }

		/// <summary>
		/// Unlocks updating of the collection, with an optional call to raise the OnChanged method.
		/// </summary>
		/// <param name="raiseChanged">Optionally calls the raise OnChanged method</param>
		public virtual void EndUpdate(bool raiseChanged)
		{
			// Each call must pair with one BeginUpdate; the counter is not clamped, and OnChanged
			// stays silent while it is nonzero. Only the outermost EndUpdate can raise Reset.
			if (--lockUpdate == 0) {
				if (raiseChanged)
					OnChanged(BreadCrumbNodeChangeType.Reset, CollectionChangeAction.Refresh, null, null);
			}
		}

		/// <summary>
		/// Occurs after the collection has been changed.
		/// </summary>
		public event CollectionChangeEventHandler CollectionChanged;

		/// <summary>
		/// Gets the node at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the node to get.</param>
		public virtual BreadCrumbNode this[int index]
		{
			get { return this.List[index] as BreadCrumbNode; }
		}


		/// <summary>
		/// Adds the specified editors to the collection.
		/// </summary>
		/// <param name="node">An <see cref="BreadCrumbNode"/> representing node to add.</param>
		public virtual void Add(BreadCrumbNode node)
		{
			// FastCopy sets supressChecking to skip this check. Otherwise CanAddNode can drop the
			// node silently, with no exception.
			if (!supressChecking && !CanAddNode(node))
			{
				return;
			}

			this.List.Add(node);
		}

		protected virtual bool CanAddNode(BreadCrumbNode node)
		{
			var properties = GetProperties();

			if (properties == null || properties.IsDesignMode)
			{
				return true;
			}

			// Value duplicates are rejected only while children are being queried, and only among
			// direct children, so a populate handler that adds the same value twice gets one node.
			if (properties.InQueryChildren)
			{
				if (IsExists(node.GetValue(), false))
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Adds the editors of the specified collection to the collection.
		/// </summary>
		/// <param name="nodes">A collection of <see cref="BreadCrumbNode"/> objects representing node.</param>
		public virtual void AddRange(IEnumerable nodes)
		{
			// Batching turns one NodeAdded per node into a single Reset. The finally keeps the
			// counter balanced if the cast in the loop throws on a non-node element.
			BeginUpdate();
			try
			{
				foreach (BreadCrumbNode node in nodes)
				{
					Add(node);
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// Adds the editors of the specified collection to the collection.
		/// </summary>
		/// <param name="nodes">An array of <see cref="BreadCrumbNode"/> objects representing node.</param>
		public virtual void AddRange(BreadCrumbNode[] nodes)
		{
			AddRange((IEnumerable)nodes);
		}

		/// <summary>
		/// Works on InnerList, so no change events fire and the positions stored by SetPos keep
		/// their old values.
		/// </summary>
		internal void Reverse()
		{
			this.InnerList.Reverse();
		}

		internal void FastCopy(BreadCrumbNodeCollection source)
		{
			supressChecking = true;
			try
			{
				AddRange((IEnumerable)source);
			}
			finally
			{
				supressChecking = false;
			}
		}


		/// <summary>
		/// Removes the specified editor from the collection.
		/// </summary>
		/// <param name="node">An <see cref="BreadCrumbNode"/> representing node.</param>
		public virtual void Remove(BreadCrumbNode node)
		{
			if (Contains(node))
			{
				this.List.Remove(node);
			}
		}

		/// <summary>
		/// Inserts the specified editor into the collection at the specified index.
		/// </summary>
		/// <param name="position">The zero-based index where the node should be inserted.</param>
		/// <param name="node">An <see cref="BreadCrumbNode"/> representing node to insert to the collection.</param>
		public virtual void Insert(int position, BreadCrumbNode node)
		{
			// A node already present (null matches null, otherwise Equals decides) is ignored
			// without error.
			if (Contains(node)) return;
			this.List.Insert(position, node);
		}

		/// <summary>
		/// Determines whether the collection contains a node with the specified Value property.
		/// </summary>
		/// <param name="value">The value to locate in the collection.</param>
		/// <param name="recursive">true to search this collection and all sub-collections; otherwise, false.</param>
		/// <returns>true if the collection contains a node with the specified Value property; otherwise, false.</returns>
		protected internal bool IsExists(string value, bool recursive)
		{
			// A null or empty value never counts as existing, so nodes without a value are never
			// rejected as duplicates.
			if (string.IsNullOrEmpty(value))
			{
				return false;
			}

			return FindNode(value, recursive) != null;
		}

		/// <summary>
		/// Returns a node with the specified Value property.
		/// </summary>
		/// <param name="value">The value to locate in the collection.</param>
		/// <param name="recursive">true to search this collection and all sub-collections; otherwise, false.</param>
		/// <returns></returns>
		public virtual BreadCrumbNode FindNode(string value, bool recursive)
		{
			IEnumerable list = List;
			// In recursive mode the search runs over a depth-first, parent-before-children list,
			// and the first match wins.
			if (recursive ) list = GetAllNodes();

			foreach (BreadCrumbNode node in list)
			{
				if (BreadCrumbEdit.IsStringEquals(GetProperties(), node.GetValue(), value))
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Performs additional custom processes before inserting a new editor into the collection.
		/// </summary>
		/// <param name="position">The zero-based index at which to insert value.</param>
		/// <param name="value">The new value of the object to insert into the collection.</param>
		protected override void OnInsert(int position, object value)
		{
			if (!(value is BreadCrumbNode)) return;
			base.OnInsert(position, value);
		}

		protected virtual bool AllowSetParent
		{
			get { return true; }
		}

		/// <summary>
		/// Performs additional custom processes after inserting a new editor into the collection.
		/// </summary>
		/// <param name="position">The zero-based index at which to insert value.</param>
		/// <param name="value">The new value of the object to insert into the collection.</param>
		protected override void OnInsertComplete(int position, object value)
		{
			// Parent, position and properties are set before OnChanged, so handlers see an
			// attached node. Position is the insert index; nodes shifted after it are not
			// renumbered.
			base.OnInsertComplete(position, value);
			if (AllowSetParent)
			{
				BreadCrumbNode node = value as BreadCrumbNode;
				node.SetParent(owner);
				node.SetPos(position);
				if (this.properties != null)
				{
					node.SetProperties(this.properties);
				}
			}
			OnChanged(BreadCrumbNodeChangeType.NodeAdded, CollectionChangeAction.Add, value as BreadCrumbNode, null);
		}

		/// <summary>
		/// Removes all objects from the collection.
		/// </summary>
		protected override void OnClear()
		{
			// Removes from the end so indices still to visit don't shift. Each RemoveAt goes
			// through OnRemoveComplete to detach its node, and the batch lock folds the
			// NodeDeleted events into one Reset.
			if (Count == 0) return;
			BeginUpdate();
			try
			{
				for (int i = Count - 1; i >= 0; i--)
				{
					RemoveAt(i);
				}
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// Performs additional custom processes after removing an editor from the collection.
		/// </summary>
		/// <param name="position">The zero-based index at which the value can be found.</param>
		/// <param name="value">The value of the object to remove from the collection.</param>
		protected override void OnRemoveComplete(int position, object value)
		{
			base.OnRemoveComplete(position, value);
			// While supressEvents is set, removed nodes are neither detached nor reported.
			// Clear(BreadCrumbNodeCollection) detaches them instead.
			if (this.supressEvents) return;
			if (AllowSetParent)
			{
				BreadCrumbNode node = value as BreadCrumbNode;
				node.ResetParent();
				node.ResetPos();
				node.ResetProperties();
			}
			OnChanged(BreadCrumbNodeChangeType.NodeDeleted, CollectionChangeAction.Remove, value as BreadCrumbNode, null);
		}

		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			OnChanged(BreadCrumbNodeChangeType.Reset, CollectionChangeAction.Refresh, null, null);
		}

		/// <summary>
		/// Performs additional custom processes after setting a value in the collection.
		/// </summary>
		/// <param name="index">The zero-based index at which oldValue can be found.</param>
		/// <param name="oldValue">The value to replace with newValue.</param>
		/// <param name="newValue">The new value of the object at index.</param>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			OnChanged(BreadCrumbNodeChangeType.NodeChanged, CollectionChangeAction.Refresh, newValue as BreadCrumbNode, oldValue as BreadCrumbNode);
		}


		/// <summary>
		/// Determines whether the collection contains a node with the specified value.
		/// </summary>
		/// <param name="node">The value to locate in the collection.</param>
		/// <returns>true if the collection contains a node with the specified value; otherwise, false.</returns>
		public virtual bool Contains(BreadCrumbNode node)
		{
			return ContainsNodeCore(node, this);
		}
		/// <summary>
		/// Determines whether the collection contains a node with the specified value.
		/// </summary>
		/// <param name="node">The value to locate in the collection.</param>
		/// <param name="recursive">true to search this collection and all sub-collections; otherwise, false.</param>
		/// <returns></returns>
		public virtual bool Contains(BreadCrumbNode node, bool recursive)
		{
			return Contains(node, this, recursive);
		}
		protected bool Contains(BreadCrumbNode node, BreadCrumbNodeCollection nodes, bool recursive)
		{
			if (ContainsNodeCore(node, nodes)) return true;
			if (!recursive) return false;
			foreach (BreadCrumbNode item in nodes)
			{
				if (Contains(node, item.ChildNodes, recursive))
				{
					return true;
				}
			}
			return false;
		}
		static bool ContainsNodeCore(BreadCrumbNode node, BreadCrumbNodeCollection nodes)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				BreadCrumbNode curNode = nodes[i];
				// Null matches null; otherwise node.Equals decides, so overriding Equals on nodes
				// changes what counts as contained.
				if ((node == null && curNode == null) || (curNode != null && curNode.Equals(node)))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Determines the index of a specific item in the collection.
		/// </summary>
		/// <param name="node">The value to locate in the collection.</param>
		/// <returns>The index of value if found in the collection; otherwise, -1.</returns>
		public virtual int IndexOf(BreadCrumbNode node)
		{
			return this.List.IndexOf(node);
		}

		public bool InRange(int index)
		{
			return index >= 0 && index < Count;
		}

		/// <summary>
		/// Walks backwards so RemoveAt does not shift indices still to visit, and persistent nodes
		/// survive. Example: [A, B(persistent), C] with startIndex 0 leaves [B]. An empty
		/// collection throws for any index.
		/// </summary>
		public void RemoveStartAt(int startIndex)
		{
			if (!InRange(startIndex))
			{
				throw new ArgumentOutOfRangeException("startIndex");
			}

			for (int i = Count - 1; i >= startIndex; i--)
			{
				if (!this[i].Persistent)
				{
					RemoveAt(i);
				}
			}
		}

		public BreadCrumbNode FirstNode
		{
			get
			{
				return Count > 0 ? this[0] : null;
			}
		}

		public BreadCrumbNode LastNode
		{
			get
			{
				return Count > 0 ? this[Count - 1] : null;
			}
		}

		protected internal IList<BreadCrumbNode> GetAllNodes()
		{
			List<BreadCrumbNode> nodes = new List<BreadCrumbNode>();
			GetNodesCore(this, nodes);
			return nodes;
		}

		protected internal void GetNodesCore(BreadCrumbNodeCollection nodes, List<BreadCrumbNode> list)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				BreadCrumbNode node = nodes[i];
				list.Add(node);
				GetNodesCore(node.ChildNodes, list);
			}
		}


		/// <summary>
		/// Returns whether all nodes contained in this collection are persistent, and thus will be preserved on path change.
		/// </summary>
		protected internal bool ArePersistent()
		{
			// An empty collection reports false, not a vacuous true.
			if (Count == 0) return false;
			foreach (BreadCrumbNode node in this)
			{
				if (node.Persistent == false) return false;
			}
			return true;
		}


		/// <summary>
		/// Returns a list of all persistent root nodes contained in this collection.
		/// </summary>
		protected internal IList<BreadCrumbNode> GetPersistentNodeList()
		{
			List<BreadCrumbNode> list = new List<BreadCrumbNode>();
			foreach (BreadCrumbNode node in this)
			{
				if (node.Persistent)
				{
					list.Add(node);
				}
			}
			return list;
		}

		/// <summary>
		/// Descends one level per value: values[0] among these nodes, values[1] among that node's
		/// children, and so on. It stops at the first miss, or at a persistent node when those are
		/// excluded. Example: {"a","x"}, where "a" has no child "x", yields [a].
		/// </summary>
		protected internal IList<BreadCrumbNode> GetNodesByValues(string[] values, bool includePersistent)
		{
			List<BreadCrumbNode> list = new List<BreadCrumbNode>();
			BreadCrumbNodeCollection nodes = this;
			for (int i = 0; i < values.Length; i++)
			{
				BreadCrumbNode node = nodes.FindNode(values[i], false);
				if (node == null) break;
				if (node.Persistent && !includePersistent) break;
				list.Add(node);
				nodes = node.ChildNodes;
			}
			return list;
		}


		internal ReadOnlyCollection<BreadCrumbNode> GetNodes(bool includePersistent = true)
		{
			List<BreadCrumbNode> list = new List<BreadCrumbNode>();
			foreach (BreadCrumbNode node in (IEnumerable)List)
			{
				if (node.Persistent && !includePersistent)
				{
					continue;
				}

				list.Add(node);
			}
			return new ReadOnlyCollection<BreadCrumbNode>(list);
		}

		protected internal bool HasPersistentNodes
		{
			get
			{
				return this.Any(x => x.Persistent == true);
			}
		}

		protected virtual void OnChanged(BreadCrumbNodeChangeType changeType, CollectionChangeAction action, BreadCrumbNode node, BreadCrumbNode oldNode)
		{
			// Sorting runs before the event so handlers see the final order. DoSort uses InnerList
			// and raises nothing, so it cannot re-enter here.
			if (lockUpdate != 0 || supressEvents) return;

			var properties = GetProperties();

			if (properties != null)
			{
				SortIfRequired();
				properties.RaiseNodeChanged(new BreadCrumbNodeChangedEventArgs(changeType, node, oldNode));
			}

			if (CollectionChanged != null)
			{
				CollectionChanged(this, new CollectionChangeEventArgs(action, node));
			}
		}

		protected internal void SortIfRequired()
		{
			if (AllowSort())
			{
				DoSort();
			}

			// Children are visited even when this level may not sort, because the root collection
			// never sorts itself.
			for (int i = 0; i < Count; i++)
			{
				this[i].ChildNodes.SortIfRequired();
			}
		}

		protected bool AllowSort()
		{
			if (owner == null) return false;

			var properties = GetProperties();

			if (properties == null || properties.IsDesignMode)
			{
				return false;
			}

			return properties.SortNodesByCaption && Count > 1;
		}

		protected void DoSort()
		{
			// Sorts by Caption, not by value, with ordinal comparison. ArrayList.Sort is not
			// stable, so nodes with equal captions may swap.
			IComparer comparer = new BreadCrumbNodeComparer(GetProperties().CaseSensitiveSearch);
			this.InnerList.Sort(comparer);
		}

		protected RepositoryItemBreadCrumbEdit GetProperties()
		{
			// Root collections carry properties directly. Child collections borrow their owner's,
			// which is null until the owner node is attached.
			RepositoryItemBreadCrumbEdit props = properties;
			if (props == null && owner != null) props = owner.Properties;
			return props;
		}


		// implement sorting
		protected class BreadCrumbNodeComparer : IComparer
		{
			readonly StringComparer comparer;

			public BreadCrumbNodeComparer(bool caseSensitive)
			{
				comparer = caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase;
			}

			int IComparer.Compare(object x, object y)
			{
				string xValue = ((BreadCrumbNode)x).Caption;
				string yValue = ((BreadCrumbNode)y).Caption;
				return comparer.Compare(xValue, yValue);
			}
		}


		public bool IsEmpty
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get
			{
				return Count == 0;
			}
		}

		internal void Clear(bool supressEvents)
		{
			// Events stay suppressed for the whole teardown, so no Reset or NodeDeleted is raised.
			// The nodes are detached here rather than in OnRemoveComplete.
			this.supressEvents = true;
			try
			{
				foreach (BreadCrumbNode node in this)
				{
					Clear(this);
				}
				Clear();
			}
			finally
			{
				this.supressEvents = false;
			}
		}

		internal void Clear(BreadCrumbNodeCollection col)
		{
			// Depth-first: descendants are cleared before each node's own child list is emptied
			// and the node is detached.
			for (int i = 0; i < col.Count; i++)
			{
				BreadCrumbNode node = col[i];
				Clear(node.ChildNodes);
				node.ChildNodes.Clear();
				node.ResetProperties();
				node.ResetParent();
			}
		}

		IEnumerator<BreadCrumbNode> IEnumerable<BreadCrumbNode>.GetEnumerator()
		{
			foreach (BreadCrumbNode node in List)
			{
				yield return node;
			}
		}
	}
}
