/*
 * Checkbox tree that keeps each parent's checkbox in step with its children. After a check changes
 * through the control, the state is recomputed upward from the node's parent: all children checked
 * gives checked, none gives unchecked, and a mix gives indeterminate. Disabled nodes refuse check
 * changes. Clicking an indeterminate node checks it and its whole branch. The updateState flag
 * blocks re-entry while the upward walk sets Checked on ancestors.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Skins;

namespace CYMENEX.Utils.Design {
	[ToolboxItem(false)]
	public class DXSolutionTreeView : DXTreeView {
		public DXSolutionTreeView() {
			this.AllowSkinning = true; 
			this.CheckBoxes = true;
		}
		

		/// <summary>
		/// True only while UpdateNodeState is walking up. AfterCheck events raised by that walk
		/// must not start another walk.
		/// </summary>
		bool updateState;
		/// <summary>
		/// Sets descendants only, not the node itself. Each child's Checked change raises
		/// AfterCheck, which re-evaluates the parents.
		/// </summary>
		public void CheckBranch(TreeNode node, bool check) {
			if(updateState) return;
			BeginUpdate();
			try {
				EnumChildren(node, (n) => { n.Checked = check; });
			}
			finally {
				EndUpdate();
			}
		}

		public void SelectFirstNode() {
			if(Nodes.Count > 0)
				SelectedNode = Nodes[0];
		}
		/// <summary>
		/// Depth-first pre-order: each child is handled before its own children, and the starting
		/// node is never passed to the handler.
		/// </summary>
		protected virtual void EnumChildren(TreeNode node, Action<TreeNode> handler) {
			foreach(TreeNode n in node.Nodes) {
				handler(n);
				EnumChildren(n, handler);
			}
		}

		protected override bool ShouldDrawCheck(TreeNode node) {
			return this.CheckBoxes;
		}

		/// <summary>
		/// For a disabled node the change is cancelled. For an indeterminate node the toggle is
		/// cancelled and replaced by DoClickOnIndeterminateNode. Only other nodes reach the base
		/// handler.
		/// </summary>
		protected override void OnBeforeCheck(TreeViewCancelEventArgs e) {
			DXSolutionTreeNode node = e.Node as DXSolutionTreeNode;
			if(node != null) {
				if(!node.Enabled) {
					e.Cancel = true;
					return;
				}
				if(node.IsIndeterminate) {
					DoClickOnIndeterminateNode(node);
					e.Cancel = true; return;
				}
			}
			base.OnBeforeCheck(e);
		}

		protected virtual void DoClickOnIndeterminateNode(DXSolutionTreeNode node) {
			node.IsIndeterminate = false; node.Checked = true;
			CheckBranch(node, true);
		} 

		/// <summary>
		/// Base runs first, so AfterCheck subscribers see the node before its ancestors are
		/// recomputed.
		/// </summary>
		protected override void OnAfterCheck(TreeViewEventArgs e) {
			base.OnAfterCheck(e);
			UpdateNodeState(e.Node);
		}

		public void UpdateStates() {
			BeginUpdate();
			try {
				DoUpdateStates();
			}
			finally {
				EndUpdate();
			}
		}

		/// <summary>
		/// Every leaf walks up to the root, so ancestors shared by several leaves are recomputed
		/// once per leaf.
		/// </summary>
		protected virtual void DoUpdateStates() {
			foreach(TreeNode node in GetLeafs()) {
				UpdateNodeState(node);
			}
		}

		/// <summary>
		/// Top-level nodes are never collected, even when childless, because EnumChildren skips its
		/// starting node.
		/// </summary>
		protected IEnumerable<TreeNode> GetLeafs() {
			List<TreeNode> leafs = new List<TreeNode>();
			foreach(TreeNode node in Nodes) {
				EnumChildren(node, (n) => {
					if(n.Nodes.Count == 0) leafs.Add(n);
				});
			}
			return leafs;
		}

		/// <summary>
		/// Skipped for plain TreeNodes and root nodes, which have no solution parent to recompute.
		/// </summary>
		protected virtual void UpdateNodeState(TreeNode treeNode) {
			if(updateState) return; 
			DXSolutionTreeNode node = treeNode as DXSolutionTreeNode;
			if(node == null || node.Parent == null) return;
			updateState = true;
			BeginUpdate();
			try {
				DoUpdateNodeState(node.Parent);
			}
			finally {
				updateState = false;
				EndUpdate();
			}
		}
		protected virtual void DoUpdateNodeState(DXSolutionTreeNode node) {
			int checkedCount = 0, uncheckedCount = 0;
			foreach(TreeNode child in node.Nodes) {
				DXSolutionTreeNode solutionChild = child as DXSolutionTreeNode;
				// Stopping at the first indeterminate child leaves the counts short of the child
				// total, which forces this node to indeterminate. Example: children [checked,
				// indeterminate, unchecked] stop with checked=1, unchecked=0, count=3.
				if(solutionChild != null && solutionChild.IsIndeterminate) break;
				if(child.Checked) checkedCount++;
				else uncheckedCount++;
			}
			int count = node.Nodes.Count;
			// Example: 3 children with 2 checked and 1 unchecked gives indeterminate; 3 checked
			// gives not indeterminate and Checked=true.
			node.IsIndeterminate = (checkedCount != count) && (uncheckedCount != count);
			if(!node.IsIndeterminate) node.Checked = (checkedCount == count);
			// The recursion climbs to the root, so a change on a deep leaf can change every
			// ancestor.
			if(node.Parent != null) DoUpdateNodeState(node.Parent);
		}

		/// <summary>
		/// Indeterminate nodes use fixed image index 8 of the checkbox skin element; all other
		/// nodes use the base choice.
		/// </summary>
		protected override int CalcCheckBoxElementImageIndex(TreeNode node, SkinElementInfo elementInfo) {
			DXSolutionTreeNode solutionNode = node as DXSolutionTreeNode;
			if(solutionNode != null && solutionNode.IsIndeterminate)
				return 8;
			return base.CalcCheckBoxElementImageIndex(node, elementInfo);
		}
	}

}
