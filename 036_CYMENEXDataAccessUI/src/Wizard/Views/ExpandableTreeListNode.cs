/*
 * Tree node that reports children whenever its bound record carries the Expand action, showing an
 * expander before any children exist; otherwise the base flag decides.
 */
using CYMENEX.DataAccess.Wizard.Presenters;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Nodes;

namespace CYMENEX.DataAccess.UI.Wizard.Views
{
	class ExpandableTreeListNode : TreeListNode
	{
		public ExpandableTreeListNode(int id, TreeListNodes owner) : base(id, owner)
		{
		}

		public override bool HasChildren {
			get => HasExpandAction
					? true
					: base.HasChildren;
			set
			{
				// Assignments are ignored while the Expand action is set, so clearing the flag
				// cannot hide the expander.
				if(this.HasExpandAction)
					return;
				base.HasChildren = value;
			}
		}

		MultiQueryItem DataItem => (MultiQueryItem)TreeList?.GetDataRecordByNode(this);

		/// <summary>
		/// False when the node has no tree list or record.
		/// </summary>
		bool HasExpandAction => DataItem?.Actions.HasFlag(MultiQueryItemActions.Expand) == true;
	}
}
