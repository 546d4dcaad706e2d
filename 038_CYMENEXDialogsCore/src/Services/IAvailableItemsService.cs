/*
 * Returns the sub-items of a shell item.
 */
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Services
{
    internal interface IAvailableItemsService
    {
        IEnumerable<ShellItem> SubItems(ShellItem obj);
    }
}
