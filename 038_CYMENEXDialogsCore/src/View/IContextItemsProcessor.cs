/*
 * Prepares work items for the current context using caller-supplied filter and text functions.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Filtering;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.SystemLayer;

namespace CYMENEX.Dialogs.Core.View
{
    public interface IContextItemsProcessor
    {
        /// <summary>
        /// converter turns an item into text; filter takes item–text pairs plus a string sequence
        /// and returns pairs.
        /// </summary>
        CurrentContextPreparedInfo<TItem> Process<TItem>(TItem[] workItems, Func<IEnumerable<Tuple<TItem, string>>, IEnumerable<string>, IEnumerable<Tuple<TItem, string>>> filter, Func<TItem, string> converter);
    }
}
