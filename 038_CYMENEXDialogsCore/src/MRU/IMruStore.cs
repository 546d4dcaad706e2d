/*
 * Most-recently-used list: read the items, add one, then persist with Save.
 */
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.MRU
{
    internal interface IMruStore
    {
        IReadOnlyList<string> GetItems();

        void AddItem(string item);

        void Save();
    }
}
