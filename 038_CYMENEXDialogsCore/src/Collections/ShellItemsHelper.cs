using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal static class ShellItemsHelper
    {
        /// <summary>
        /// Returns at once when there is nothing to dispose. Otherwise the items are disposed on a
        /// pool task that nobody awaits, so exceptions there go unobserved.
        /// </summary>
        public static void DisposeItemCollectionAsync<TItem>(this List<List<TItem>> collectionsList) where TItem : IDisposable
        {
            if (collectionsList.Count == 0 || collectionsList.Sum(x => x.Count) == 0)
            {
                return;
            }

            Task.Factory.StartNew(s =>
            {
                var cList = ((List<List<TItem>>)s);
                foreach (var list in cList)
                {
                    list.DisposeItemCollectionInThread();
                }

                CleanMemory();
            }, collectionsList);
        }

        private static void CleanMemory()
        {
        }

        public static void DisposeItemCollectionInThread<TItem>(this IReadOnlyList<TItem> collection) where TItem : IDisposable
        {
            foreach (TItem item in collection)
            {
                item.DisposeItem();
            }
        }

        public static void DisposeItem<TItem>(this TItem item) where TItem : IDisposable
        {
            item.Dispose();
        }

        /// <summary>
        /// Fire and forget: the caller neither waits for the disposal nor sees its exceptions.
        /// </summary>
        public static void DisposeInNewThread(IEnumerable<IDisposable> disposableItems)
        {
            Task.Factory.StartNew(s =>
            {
                foreach (IDisposable disposableItem in (IEnumerable<IDisposable>)s)
                {
                    disposableItem.Dispose();
                }

                CleanMemory();
            }, disposableItems);
        }
    }
}
