/*
 * Mirrors a WinForms TreeNodeCollection with ExtendedTreeNode wrappers kept in a dictionary keyed
 * by the inner TreeNode. Each mutating method changes the inner collection first, then updates the
 * map and raises CollectionChanged. Every wrapper's child collection is subscribed by its owning
 * collection, so a change anywhere in a subtree bubbles up to the root with the original sender
 * kept. A wrapper builds its descendants' wrappers when created, so adding a node with children
 * mirrors the whole branch. Changes made directly on the TreeNodeCollection bypass both the map
 * and the events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.Utils.Design.Internal {
	public class ExtendedTreeNodeCollection : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<ExtendedTreeNode> {

		public ExtendedTreeNodeCollection(ExtendedTreeNode parent, TreeNodeCollection collection) {
			this.collection = collection;
			Parent = parent;
			map = new Dictionary<TreeNode, ExtendedTreeNode>();
		}

		public TreeNodeCollection InnerCollection { get { return collection; } }
		public ExtendedTreeNode Parent { get; private set; }

		public event EventHandler<ExtendedTreeNodeCollectionChangedEventArgs<ExtendedTreeNode>> CollectionChanged;


		/// <summary>
		/// Returns the inner collection's index. If the node is already mapped, AddNodeCore returns
		/// null and the event carries a null element.
		/// </summary>
		public int Add(TreeNode node) {
			int result = collection.Add(node);
			var enode = AddNodeCore(node);
			RaiseChanges(this, enode, TreeNodeExtensionCollectionAction.Add);
			return result;
		}
		public void Insert(int index, TreeNode node) {
			collection.Insert(index, node);
			var enode = AddNodeCore(node);
			RaiseChanges(this, enode, TreeNodeExtensionCollectionAction.Insert, index);
		}

		/// <summary>
		/// A duplicate node gets neither a new wrapper nor a second subscription, and null is
		/// returned.
		/// </summary>
		protected internal ExtendedTreeNode AddNodeCore(TreeNode node) {
			ExtendedTreeNode res = null;
			if(!map.ContainsKey(node)) {
				res = new ExtendedTreeNode(node);
				SubscribeNodeEvents(res);
				map.Add(node, res);
			}
			return res;
		}
		/// <summary>
		/// Listens to the node's own collection, which forwards changes from its nested collections,
		/// so nested changes reach this collection's listeners.
		/// </summary>
		void SubscribeNodeEvents(ExtendedTreeNode node) {
			node.Nodes.CollectionChanged += ChildNodes_CollectionChanged;
		}
		void UnSubscribeNodeEvents(ExtendedTreeNode node) {
			node.Nodes.CollectionChanged -= ChildNodes_CollectionChanged;
		}



		/// <summary>
		/// For a node not in the map, nothing is unsubscribed and the event element is null.
		/// Removing a missing key from the dictionary has no effect.
		/// </summary>
		public void Remove(TreeNode node) {
			collection.Remove(node);
			var value = RemoveCore(node);
			RaiseChanges(this, value, TreeNodeExtensionCollectionAction.Remove);
		}

		/// <summary>
		/// The node is read before removal because afterward the index no longer refers to it.
		/// </summary>
		public void RemoveAt(int index) {
			var node = collection[index];
			collection.RemoveAt(index);
			var value = RemoveCore(node);
			RaiseChanges(this, value, TreeNodeExtensionCollectionAction.RemoveAt, index);
		}

		protected ExtendedTreeNode RemoveCore(TreeNode node) {
			ExtendedTreeNode result = GetExtendedNode(node, false);
			if(result != null) UnSubscribeNodeEvents(result);
			map.Remove(node);
			return result;
		}

		/// <summary>
		/// Nested maps are emptied and their subscriptions dropped at every level. The event has a
		/// null element and no index.
		/// </summary>
		public void Clear() {
			collection.Clear();
			ClearChilds(map.Values);
			map.Clear();
			RaiseChanges(this, null, TreeNodeExtensionCollectionAction.Clear);
		}

		/// <summary>
		/// Depth first: the deepest collections are cleared before their owners.
		/// </summary>
		void ClearChilds(IEnumerable<ExtendedTreeNode> nodes) {
			foreach(var node in nodes) {
				ClearChilds(node.Nodes);
				UnSubscribeNodeEvents(node);
				node.Nodes.map.Clear();
			}
		}
		/// <summary>
		/// Keeps the nested collection as sender, so listeners at the root can tell which level
		/// changed.
		/// </summary>
		void ChildNodes_CollectionChanged(object sender, ExtendedTreeNodeCollectionChangedEventArgs<ExtendedTreeNode> e) {
			RaiseChanges(sender, e);
		}


		/// <summary>
		/// The setter ignores assignments. Nodes can change only through the methods above.
		/// </summary>
		public TreeNode this[int index] {
			get { return InnerCollection[index]; }
			set { }
		}

		void RaiseChanges(object changedCollection, ExtendedTreeNode node, TreeNodeExtensionCollectionAction action, int index = -1) {
			var e = new ExtendedTreeNodeCollectionChangedEventArgs<ExtendedTreeNode>(action, node, index);
			RaiseChanges(changedCollection, e);
		}
		void RaiseChanges(object changedCollection, ExtendedTreeNodeCollectionChangedEventArgs<ExtendedTreeNode> e) {
			if(CollectionChanged != null)
				CollectionChanged(changedCollection, e);
		}

		/// <summary>
		/// The non-generic enumerator yields raw TreeNodes in tree order. The generic one yields
		/// wrappers from the dictionary, whose order is not guaranteed to match the tree.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return collection.GetEnumerator();
		}

		IEnumerator<ExtendedTreeNode> IEnumerable<ExtendedTreeNode>.GetEnumerator() {
			return map.Values.GetEnumerator() as IEnumerator<ExtendedTreeNode>;
		}

		/// <summary>
		/// With inDeep false, only this level is searched. With true, all descendants are searched
		/// depth first. The result is null when nothing matches.
		/// </summary>
		public ExtendedTreeNode GetExtendedNode(TreeNode key, bool inDeep) {
			ExtendedTreeNode result = null;
			if(inDeep == false)
				map.TryGetValue(key, out result);
			else
				FindInDeep(key, ref result);
			return result;
		}
		void FindInDeep(TreeNode key, ref ExtendedTreeNode value) {
			FindInDeep(key, map.Values, ref value);
		}
		/// <summary>
		/// A node is checked before its children, and its children before the next sibling. The
		/// first match stops the whole search.
		/// </summary>
		bool FindInDeep(TreeNode key, IEnumerable<ExtendedTreeNode> eNodes, ref ExtendedTreeNode value) {
			bool isSuccess = false;
			foreach(var node in eNodes) {
				if(IsMatch(key, node.InnerNode)) {
					value = node;
					return true;
				}
				else {
					isSuccess = FindInDeep(key, node.Nodes, ref value);
					if(isSuccess) return true;
				}
			}
			return isSuccess;
		}
		bool IsMatch(TreeNode key, TreeNode currentValue) {
			return currentValue.Equals(key);
		}


		TreeNodeCollection collection;
		Dictionary<TreeNode, ExtendedTreeNode> map;
	}

	/// <summary>
	/// Wraps one TreeNode. Creating its child collection and wrapping each child recursively builds
	/// wrappers for the entire subtree.
	/// </summary>
	public class ExtendedTreeNode {
		public ExtendedTreeNode(TreeNode node) {
			InnerNode = node;
			nodesCore = new ExtendedTreeNodeCollection(this, node.Nodes);
			CreateChildsTree(this, node.Nodes);

		}

		void CreateChildsTree(ExtendedTreeNode parent, TreeNodeCollection nodes) {
			// Uses AddNodeCore rather than Add, so building the branch raises no events and does
			// not touch the inner collection.
			foreach(TreeNode node in nodes) {
				// The wrapper's constructor builds the deeper levels itself.
				parent.Nodes.AddNodeCore(node);
			}
		}

		public TreeNode InnerNode { get; private set; }
		public ExtendedTreeNodeCollection Nodes { get { return nodesCore; } }

		ExtendedTreeNodeCollection nodesCore;
	}
}
