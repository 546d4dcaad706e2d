/*
 * Builds shell items from a path, a Guid or a special folder, or a ghost item from a path.
 */
using System;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Services
{
    internal interface IItemFactoryService
    {
        ShellItem CreateItem(string path);

        ShellItem CreateGhostItem(string path);

        ShellItem CreateItem(Guid g);

        ShellItem CreateItem(Environment.SpecialFolder folder);
    }
}
