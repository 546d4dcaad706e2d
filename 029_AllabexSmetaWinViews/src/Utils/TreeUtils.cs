/*
 * Extension methods on UltraTree that invert the checked state of every node and that find or
 * activate nodes whose Tag holds an INode<TreeItem>. Lookups match on NodeLink, on Link, or on
 * NodeLink together with SelfLink. Each lookup first tests the first root node directly, then
 * calls the core TreeUtils.Find starting from that node. They return null when the tree is null or
 * empty, or when the start node's Tag is not an INode<TreeItem>.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;
using Allabex.Core.Tree;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.DomainObjects.Items;

namespace Allabex.Smeta.WinViews.Utils
{
    public static class TreeUtils
    {
        #region Инвертирование отметки узлов

        /// <summary>
        /// Each root node and, through InvertCheckStateAllChild, every descendant is flipped. Only
        /// Checked becomes Unchecked, so both Unchecked and Indeterminate become Checked.
        /// </summary>
        public static void InvertCheckStateAll(this UltraTree tree)
        {
            foreach (var node in tree.Nodes)
            {
                node.CheckedState = node.CheckedState == System.Windows.Forms.CheckState.Checked ? System.Windows.Forms.CheckState.Unchecked : System.Windows.Forms.CheckState.Checked;

                InvertCheckStateAllChild(node);
            }
        }

        public static void InvertCheckStateAllChild(this UltraTreeNode node)
        {
            foreach (var childNode in node.Nodes)
            {
                childNode.CheckedState = childNode.CheckedState == System.Windows.Forms.CheckState.Checked ? System.Windows.Forms.CheckState.Unchecked : System.Windows.Forms.CheckState.Checked;

                InvertCheckStateAllChild(childNode);
            }
        }

        #endregion

        /// <summary>
        /// Matches on NodeLink, because the one-argument GetNodeByLink passes searchByLink = false.
        /// Returns true only when a node was found and activated.
        /// </summary>
        public static bool ActivateNodeByLink(this UltraTree tree, int link)
        {
            var node = tree.GetNodeByLink(link);
            if (node != null)
                tree.ActivateNode(node, true);

            return node != null;
        }

        /// <summary>
        /// Requires both NodeLink == link and SelfLink == linkSelf.
        /// </summary>
        public static bool ActivateNodeByLink(this UltraTree tree, int link, int linkSelf)
        {
            var node = tree.GetNodeByLink(link, linkSelf);
            if (node != null)
                tree.ActivateNode(node, true);

            return node != null;
        }

        public static UltraTreeNode GetNodeByLink(this UltraTree tree, int link)
        {
            return GetNodeByLink(tree, link, false);
        }

        /// <summary>
        /// searchByLink = true compares Data.Link, and false compares Data.NodeLink. Object.Equals
        /// boxes the values, so it returns true only when the runtime types match as well as the
        /// values.
        /// </summary>
        public static UltraTreeNode GetNodeByLink(this UltraTree tree, int link, bool searchByLink)
        {
            if (tree == null || tree.Nodes.Count == 0)
                return null;

            if (tree.Nodes[0].Tag is INode<TreeItem>
                && ((searchByLink && System.Object.Equals(((INode<TreeItem>)tree.Nodes[0].Tag).Data.Link, link))
                    || (!searchByLink && System.Object.Equals(((INode<TreeItem>)tree.Nodes[0].Tag).Data.NodeLink, link))))
                return tree.Nodes[0];

            return FindByLink(tree.Nodes[0], link, searchByLink);
        }

        public static UltraTreeNode FindByLink(this UltraTreeNode startNode, int link, bool searchByLink)
        {
            // If the start node's Tag is not an INode<TreeItem>, null is returned without
            // searching.
            if (startNode.Tag is INode<TreeItem>)
            {
                if (searchByLink)
                {
                    return Core.WinViews.Utils.TreeUtils.Find(startNode, link, (node, link2) => System.Object.Equals(((INode<TreeItem>)node.Tag).Data.Link, link2));
                }
                else
                {
                    return Core.WinViews.Utils.TreeUtils.Find(startNode, link, (node, link2) => System.Object.Equals(((INode<TreeItem>)node.Tag).Data.NodeLink, link2));
                }
            }
            return null;
        }

        /// <summary>
        /// Same flow as the searchByLink overload, except that both NodeLink and SelfLink must
        /// match.
        /// </summary>
        public static UltraTreeNode GetNodeByLink(this UltraTree tree, int link, int linkSelf)
        {
            if (tree == null || tree.Nodes.Count == 0)
                return null;

            if (tree.Nodes[0].Tag is INode<TreeItem>
                && System.Object.Equals(((INode<TreeItem>)tree.Nodes[0].Tag).Data.NodeLink, link)
                && System.Object.Equals(((INode<TreeItem>)tree.Nodes[0].Tag).Data.SelfLink, linkSelf))
                return tree.Nodes[0];

            return FindByLink(tree.Nodes[0], link, linkSelf);
        }

        public static UltraTreeNode FindByLink(this UltraTreeNode startNode, int link, int linkSelf)
        {
            if (startNode.Tag is INode<TreeItem>)
            {
                // link reaches the predicate through Find as link2, while linkSelf is captured
                // directly by the lambda.
                return Core.WinViews.Utils.TreeUtils.Find(startNode, link, (node, link2) => System.Object.Equals(((INode<TreeItem>)node.Tag).Data.NodeLink, link2) && System.Object.Equals(((INode<TreeItem>)node.Tag).Data.SelfLink, linkSelf));
            }
            return null;
        }
    }
}
