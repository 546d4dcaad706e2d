/*
 * View contract that raises DictionSelect to its presenter and receives BudgetHierarchyItem lists
 * back through AddNodes, together with an isChild flag.
 */
using System.Collections.Generic;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Smeta.DomainObjects.Items;
using Allabex.Smeta.Views.UI.Abstract;

#pragma warning disable 1591

namespace Allabex.Smeta.Views.UI
{
    public interface IBudgetHierarchyHistoryView : IView, IUpdateView
    {
        event ViewEventHandler<IBudgetHierarchyHistoryView, DictionSelectEventArgs> DictionSelect;

        void AddNodes(List<BudgetHierarchyItem> selectedItems, bool isChild);
    }
}
