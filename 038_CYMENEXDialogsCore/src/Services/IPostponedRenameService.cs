/*
 * Holds new-item info per shell item until it is fetched, removed or cleared.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Services
{
    internal interface IPostponedRenameService : IDisposable
    {
        void Put(ShellItem item, NewItemInfo info);

        NewItemInfo Get(ShellItem item);

        void Remove(ShellItem item);

        void Clear();
    }
}
