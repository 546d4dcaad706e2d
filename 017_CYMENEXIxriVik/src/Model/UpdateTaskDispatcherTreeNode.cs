/*
 * Holds fields in a tree whose root carries no field. AddChild links parent and child and keeps
 * insertion order. To detach an inner node, MoveChildrenUp first hands its children to its parent,
 * then Remove, which checks for a non-root leaf, unlinks it.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Model {
	using System;
	using System.Collections.Generic;
	#region UpdateTaskDispatcherTreeNode
	public class UpdateTaskDispatcherTreeNode {
		readonly Field field;
		UpdateTaskDispatcherTreeNode parent;
		readonly List<UpdateTaskDispatcherTreeNode> children;
		readonly FieldLocation fieldLocation;
		public UpdateTaskDispatcherTreeNode(Field field, FieldLocation fieldLocation) {
			this.field = field;
			this.parent = null;
			this.children = new List<UpdateTaskDispatcherTreeNode>(0);
			this.fieldLocation = fieldLocation;
		}
		public Field Field { get { return this.field; } }
		public UpdateTaskDispatcherTreeNode Parent { get { return this.parent; } }
		public bool IsLeaf { get { return this.children.Count == 0; } }
		public virtual bool IsRoot { get { return false; } }
		public CYMENEX.IxriVik.Model.FieldLocation FieldLocation { get { return this.fieldLocation; } }
		public UpdateTaskDispatcherTreeNode AddChild(Field childField, FieldLocation fieldLocation) {
			UpdateTaskDispatcherTreeNode node = new UpdateTaskDispatcherTreeNode(childField, fieldLocation);
			node.parent = this;
			this.children.Add(node);
			return node;
		}
		public void Remove() {
			if (this.IsRoot || !this.IsLeaf)
				Exceptions.ThrowInvalidOperationException(String.Empty);
			this.parent.children.Remove(this);
		}
		/// <summary>
		/// Visits depth-first, each node before its children, in insertion order: a root holding A
		/// (with child A1) and B yields root, A, A1, B.
		/// </summary>
		public void ForEach(Action<UpdateTaskDispatcherTreeNode> action) {
			action(this);
			foreach (UpdateTaskDispatcherTreeNode item in this.children)
				item.ForEach(action);
		}
		/// <summary>
		/// Children are appended after the parent's existing children, and clearing the list leaves
		/// this node a leaf.
		/// </summary>
		public void MoveChildrenUp() {
			foreach (UpdateTaskDispatcherTreeNode child in this.children) {
				child.parent = this.parent;
				this.parent.children.Add(child);
			}
			this.children.Clear();
		}
	}
	#endregion
	#region UpdateTaskDispatcherTree
	class UpdateTaskDispatcherTree : UpdateTaskDispatcherTreeNode {
		/// <summary>
		/// The root has no field, and IsRoot returning true makes Remove reject it.
		/// </summary>
		public UpdateTaskDispatcherTree() : base(null, CYMENEX.IxriVik.Model.FieldLocation.NoMatter) { }
		public override bool IsRoot { get { return true; } }
	}
	#endregion
}
