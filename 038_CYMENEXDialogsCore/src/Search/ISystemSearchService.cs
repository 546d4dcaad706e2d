/*
 * Searches a scope item for text and returns the result as a shell item.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Search
{
    public interface ISystemSearchService : IDisposable
    {
        ShellItem Search(ShellItem scope, string text);
    }
}
