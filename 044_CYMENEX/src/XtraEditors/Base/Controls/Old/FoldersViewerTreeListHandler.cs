/*
 * Wraps a tree list handler so outside code can invoke SetControlState through the public
 * SetControlStateCore method.
 */
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Handler;

namespace CYMENEX.XtraEditors.Base.Controls.Old {
    class FoldersViewerTreeListHandler : TreeListHandler {
        public FoldersViewerTreeListHandler(TreeList treeList) : base(treeList) { }

        public void SetControlStateCore(TreeListState state) {
            SetControlState(state);
        }
    }
}
