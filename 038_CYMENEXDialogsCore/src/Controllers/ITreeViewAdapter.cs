/*
 * Tree view adapter: expands and collapses an item's node and reports both through events. It
 * moves focus between nested levels and says whether a node is drawn expanded.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public interface ITreeViewAdapter : IBaseItemsViewAdapter
    {
        void ExpandNode(object item);

        void CollapseNode(object item);

        event EventHandler<NodeActionEventArgs> NodeExpanded;

        event EventHandler<NodeActionEventArgs> NodeCollapsed;

        void UpdateFocusedItem(object item);

        bool QueryExpandedVisual(object item);

        void FocusNextLevelNode();

        void FocusPrevLevelNode();
    }
}
