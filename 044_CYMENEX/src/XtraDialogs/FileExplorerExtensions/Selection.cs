/*
 * Wraps a possibly null list of selected shell item links in a read-only list that treats null as
 * empty. Count is 0, the indexer returns null, and enumeration yields nothing. The enumeration
 * behaviour is chosen once, in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public sealed class Selection : IReadOnlyList<ShellItemLink>
    {
        readonly IReadOnlyList<ShellItemLink> selectedItems;
        readonly IGetEnumeratorStrategy strategy;

        public Selection(IReadOnlyList<ShellItemLink> selectedItems)
        {
            this.selectedItems = selectedItems;
            // Both structs are boxed into the interface field, so GetEnumerator dispatches through
            // the interface without checking for null each time.
            this.strategy = selectedItems != null ? (IGetEnumeratorStrategy)new RealItemsGetEnumeratorStrategy(selectedItems) : new NullCollectionEnumeratorStrategy();
        }

        public int Count => this.selectedItems != null ? this.selectedItems.Count : 0;

        public ShellItemLink this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing. For example, with Count
                // 3, both index 3 and index -1 give null.
                if (index < 0 || index >= this.Count)
                    return null;
                return this.selectedItems[index];
            }
        }

        public IEnumerator<ShellItemLink> GetEnumerator() => this.strategy.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.strategy.GetEnumerator();


        interface IGetEnumeratorStrategy
        {
            IEnumerator<ShellItemLink> GetEnumerator();
        }

        struct RealItemsGetEnumeratorStrategy : IGetEnumeratorStrategy
        {
            readonly IReadOnlyList<ShellItemLink> selectedItems;

            public RealItemsGetEnumeratorStrategy(IReadOnlyList<ShellItemLink> selectedItems)
            {
                this.selectedItems = selectedItems;
            }

            public IEnumerator<ShellItemLink> GetEnumerator() => this.selectedItems.GetEnumerator();
        }

        struct NullCollectionEnumeratorStrategy : IGetEnumeratorStrategy
        {
            public IEnumerator<ShellItemLink> GetEnumerator()
            {
                // An iterator whose body only contains yield break produces an empty sequence.
                yield break;
            }
        }
    }
}
