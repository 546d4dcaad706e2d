/*
 * An R-tree node: a cell rectangle whose bounds grow to cover each child added, with a parent link
 * and an ordered child list. In a leaf the children are the stored entries, read as Entry<T>; an
 * internal node holds further nodes, so enumeration and value collection recurse down to the
 * leaves. RelationshipWithRegion classifies a query rectangle against the node's bounds.
 * FullIntegrityCheck walks the subtree and collects text for broken parent links and non-positive
 * sizes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using CYMENEX.SyvoRia.Model;


namespace CYMENEX.SyvoRia.Utils.Trees {
	#region Node
	///<summary>
	/// Represents base class for RTree nodes
	/// </summary>
	///
	public class Node : Rectangle, IEnumerable<Node> {
		#region fields
		readonly bool isLeaf;
		readonly List<Node> children;
		Node parent;
		#endregion

		///<summary>Constructor</summary>
		public Node(int columnIndex, int rowIndex, int width, int height, bool isLeaf) :
			base(columnIndex, rowIndex, width, height) {
			// This overload leaves the child list null; the Add methods and enumeration need the
			// list that the overload taking minChildrenNumber creates.
			this.isLeaf = isLeaf;
		}
		///<summary>Constructor for nodes that have children</summary>
		///<param name="columnIndex">leftmost column of the node</param>
		///<param name="rowIndex">topmost row of the node</param>
		///<param name="width">node width</param>
		///<param name="height">node height</param>
		///<param name="isLeaf">true if node is a leaf</param>
		///<param name="minChildrenNumber">min number of the children in the node</param>
		public Node(int columnIndex, int rowIndex, int width, int height, bool isLeaf, int minChildrenNumber) : this(columnIndex, rowIndex, width, height, isLeaf) {
			children = new List<Node>(minChildrenNumber);
		}
		/// <summary>
		/// Clone constructor. Takes over the given children
		/// </summary>
		public Node(Node node, List<Node> children, bool isLeaf) : base(node.ColumnIndex, node.RowIndex, node.Width, node.Height) {
			// The given children are copied into a new list and each is pointed at this node,
			// while the bounds and parent come from the source node instead of being recomputed.
			this.isLeaf = isLeaf;
			this.children = new List<Node>(children);
			foreach(Node child in this.children)
				child.Parent = this;
			parent = node.Parent;
		}

		#region Properties
		[SuppressMessage("Microsoft.Design", "CA1006")]
		protected internal List<Node> Children { get { return children; } }
		public bool	 IsLeaf { get { return isLeaf; } }
		public Node	 Parent {
			get { return parent; }
			set { parent = value; }
		}
		#endregion

		#region Methods
		protected internal void AddFirstChild(Node newChild) {
			// The first child's bounds replace the node's own, so the rectangle given to the
			// constructor never widens the union.
			ChangeCoordinate(newChild);
			Children.Add(newChild);
			newChild.Parent = this;
		}
		protected internal void AddNotFirstChild(Node newChild) {
			ChangeCoordinate(Rectangle.Union(this, newChild));
			Children.Add(newChild);
			newChild.Parent = this;
		}
		protected internal void AddFirstChilds(List<Node> newChilds) {
			// Batches follow the same rule: bounds start from the first new child and grow by
			// union with each of the others.
			ChangeCoordinate(newChilds[0]);
			newChilds[0].Parent = this;
			for (int i = 1; i < newChilds.Count; i++) {
				ChangeCoordinate(Rectangle.Union(this, newChilds[i]));
				newChilds[i].Parent = this;
			}
			
			Children.AddRange(newChilds);
		}
		protected internal void AddNotFirstChilds(List<Node> newChilds) {
			for (int i = 0; i < newChilds.Count; i++) {
				ChangeCoordinate(Rectangle.Union(this, newChilds[i]));
				newChilds[i].Parent = this;
			}
			Children.AddRange(newChilds);
		}
		public void AddChild(Node newChild) {
			if (Children.Count == 0)
				AddFirstChild(newChild);
			else
				AddNotFirstChild(newChild);
		}
		public void AddChilds(List<Node> newChilds) {
			// An empty list leaves both bounds and children unchanged.
			if (newChilds.Count == 0) {}
			else if (Children.Count == 0) {
				AddFirstChilds(newChilds);
			}
			else {
				AddNotFirstChilds(newChilds);
			}
		}

		#region GetEnumerator
		public IEnumerator<Node> GetEnumerator() {
			// A leaf yields its children, which are the entries, and an internal node recurses, so
			// any node enumerates every entry beneath it depth-first in child order.
			if (isLeaf)
				foreach (Node el in Children)
					yield return el;
			else
				foreach (Node el in Children)
					foreach (Node tel in el)
						yield return tel;

		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		public IntersectionCheckResult RelationshipWithRegion(Rectangle region) {
			// Checks run in order: exact match, region covers node (IsInside), node covers region
			// (Contains), disjoint (None), otherwise Intersect. Example for a node spanning
			// columns and rows 2..4: region 0..9 by 0..9 is IsInside, cell 3,3 is Contains,
			// columns 5..6 is None, and columns 3..6 with rows 0..9 is Intersect.
			RegionBounds nodeBounds = new RegionBounds(this);
			if (region.ColumnIndex == nodeBounds.Left && region.LastColumnIndex == nodeBounds.Right &&
				region.RowIndex == nodeBounds.Top && region.LastRowIndex == nodeBounds.Bottom)
				return IntersectionCheckResult.Match;

			if (region.ColumnIndex <= nodeBounds.Left && region.LastColumnIndex >= nodeBounds.Right &&
				region.RowIndex <= nodeBounds.Top && region.LastRowIndex >= nodeBounds.Bottom) {
					// A covered node whose left bound equals Int32.MaxValue − 1 is reported as
					// None instead of IsInside.
					if (nodeBounds.Left == Int32.MaxValue - 1)
						return IntersectionCheckResult.None;
					else
						return IntersectionCheckResult.IsInside;
				}

			if (region.ColumnIndex >= nodeBounds.Left && region.LastColumnIndex <= nodeBounds.Right &&
				region.RowIndex >= nodeBounds.Top && region.LastRowIndex <= nodeBounds.Bottom)
				return IntersectionCheckResult.Contains;

			if (region.ColumnIndex > nodeBounds.Right || region.LastColumnIndex < nodeBounds.Left ||
				region.RowIndex > nodeBounds.Bottom || region.LastRowIndex < nodeBounds.Top)
				return IntersectionCheckResult.None;
			return IntersectionCheckResult.Intersect;
		}
		public ValueWithRegionList<T> GetAllValuesWithRegions<T>() {
			ValueWithRegionList<T> result = new ValueWithRegionList<T>();
			GetAllValuesWithRegions(result);
			return result;
		}

		/// <summary>
		/// Leaf children are read as Entry&lt;T&gt;, and each value is reported as IsInside along
		/// with its own entry's bounds.
		/// </summary>
		void GetAllValuesWithRegions<T>(ValueWithRegionList<T> result) {
			if (IsLeaf)
				foreach (Node node in Children) {
					Entry<T> entry = node as Entry<T>;
					result.Add(new ValueWithRegion<T>(entry.Value, new RegionBounds(entry), 
						IntersectionCheckResult.IsInside));
				}
			else
				foreach (Node child in Children)
					child.GetAllValuesWithRegions(result);
		}

		#region GetAllValuesWithRegionsEnumerable
		/// <summary>
		/// Lazy counterpart of GetAllValuesWithRegions, yielding the same items in the same order.
		/// </summary>
		internal IEnumerable<ValueWithRegion<T>> GetAllValuesWithRegionsEnumerable<T>() {
			if (IsLeaf)
				foreach (Node node in Children) {
					Entry<T> entry = node as Entry<T>;
					yield return new ValueWithRegion<T>(entry.Value, new RegionBounds(entry), 
						IntersectionCheckResult.IsInside);
				}
			else
				foreach (Node child in Children) {
					foreach (ValueWithRegion<T> wrappedValue in child.GetAllValuesWithRegionsEnumerable<T>())
						yield return wrappedValue;
				}

		}
		#endregion

		#region GetAllEntriesEnumerable
		/// <summary>
		/// Any leaf child that is not an Entry&lt;T&gt; comes out as null from the as cast.
		/// </summary>
		internal IEnumerable<Entry<T>> GetAllEntriesEnumerable<T>() {
			if (isLeaf)
				foreach (Node entry in children)
					yield return entry as Entry<T>;
			else
				foreach (Node child in children) {
					foreach (Entry<T> grandChild in child.GetAllEntriesEnumerable<T>())
						yield return grandChild;
				}
		}
		#endregion
		public virtual List<string> FullIntegrityCheck(CheckIntegrityFlags checkFlags) {
			// Parent-link errors for children and the children's own messages are added as they
			// are found. This node's own problems are gathered into one message, prefixed with the
			// node type name and appended last.
			List<string> errorMessages = new List<string>(1);
			StringBuilder error = new StringBuilder();
			if (parent == null)
				error.Append("has null Parent ");
			if (Height <= 0)
				error.Append("has negative or zero Height ");
			if (Width <= 0)
				error.Append("has negative or zero Width ");
			if (children == null)
				error.Append("has null Children ");
			else {
				foreach (Node child in children) {
					if (!ReferenceEquals(child.Parent, this))
						errorMessages.Add("NodeRTree2D has child, whose Parent isn't the node.");
					errorMessages.AddRange(child.FullIntegrityCheck(checkFlags));
				}
			}
			if (error.Length > 0) {
				error.Insert(0, "NodeRTree2D ");
				errorMessages.Add(error.ToString());
			}
			return errorMessages;
		}
		public override string ToString() {
			string range = GetRange();
			if (isLeaf)
				return "Leaf, Area: " + range;
			else
				return "Node, Area: " + range + ", Child count:" + children.Count;
		}
		protected string GetRange() {
			// Formats the bounds as the top-left and bottom-right cell positions joined by a
			// colon, using CellPosition's string form.
			var topLeft = new CellPosition(ColumnIndex, RowIndex);
			var bottomRight = new CellPosition(LastColumnIndex, LastRowIndex);
			var range = topLeft + ":" + bottomRight;
			return range;

		}
		#endregion // Methods
	}
	#endregion // Node
}
