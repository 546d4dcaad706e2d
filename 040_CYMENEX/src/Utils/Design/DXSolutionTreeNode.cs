/*
 * Tree node that adds an enabled flag and an indeterminate (partly checked) flag to the standard
 * checked state. Each setter ignores a value equal to the current one and otherwise stores it and
 * calls a virtual hook, so subclasses react only to real changes.
 */
using System.Windows.Forms;

namespace CYMENEX.Utils.Design{
	public class DXSolutionTreeNode : TreeNode {
		bool enabled;
		bool isIndeterminate;
		
		public DXSolutionTreeNode(string text) : base(text) {
			SettingInitialState();
		}

		public bool Enabled {
			get { return enabled; }
			set {
				if(Enabled == value) return;
				enabled = value;
				OnEnabledChanged();
			}
		}

		public bool IsIndeterminate {
			get { return isIndeterminate; }
			set {
				if(IsIndeterminate == value) return;
				isIndeterminate = value;
				OnIndeterminateChanged(value);
			}
		}

		protected virtual void OnEnabledChanged() {
		}

		protected virtual void OnIndeterminateChanged(bool value) {
		}	

		/// <summary>
		/// Called from the constructor. It writes the fields directly, so neither change hook fires
		/// for the starting values.
		/// </summary>
		protected virtual void SettingInitialState() {
			enabled = true; isIndeterminate = false;
		}

		/// <summary>
		/// Yields null both for a root node and for a node whose parent is a plain TreeNode.
		/// </summary>
		public new DXSolutionTreeNode Parent {
			get { return base.Parent as DXSolutionTreeNode; }
		}	
	}
}
