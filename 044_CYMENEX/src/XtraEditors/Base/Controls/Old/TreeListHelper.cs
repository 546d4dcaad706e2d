/*
 * Builds unbound tree list nodes for shell folders and disposes node trees. FillNodes appends one
 * node per folder that passes every filter, under the given parent, and returns the created nodes;
 * DisposeNodesRecursive frees whole subtrees.
 */
using CYMENEX.Dialogs.Core.Base.Helpers.Old;
using CYMENEX.Dialogs.Core.Items.Old;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Nodes;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraEditors.Base.Controls.Old {
    static class TreeListHelper {
        public static IEnumerable<TreeListNode> FillNodes(TreeList treeList, IEnumerable<IShellObjectFolder> folders, int parentNodeIndex, IEnumerable<IFilterInfo> filters) {
            treeList.BeginUnboundLoad();
            var nodes = new List<TreeListNode>();
            // A null or empty filter sequence adds every folder unfiltered.
            var isFiltering = filters != null && filters.Any();
            foreach(var folder in !isFiltering ? folders : folders.Where(folder => filters.All(filter => filter.Match(folder)))) {
                var node = CreateNodeCore(treeList, folder, parentNodeIndex);
                nodes.Add(node);
                // Lets the tree offer expansion before any subfolder nodes exist.
                node.HasChildren = folder.HasSubFolders;
            }
            treeList.EndUnboundLoad();
            return nodes;
        }

        static TreeListNode CreateNodeCore(TreeList treeList, IShellObjectFolder folder, int parentId) {
            // The tag keeps the folder object with the node.
            return treeList.AppendNode(new object[] { folder.DisplayText }, parentId, new TreeListNodeTagInfo(folder, false));
        }

        public static void DisposeNodesRecursive(TreeListNodes nodes) {
            foreach(TreeListNode node in nodes) {
                // Descendants are disposed before their parent node.
                DisposeNodesRecursive(node.Nodes);
                node.Dispose();
            }
        }
    }
}
