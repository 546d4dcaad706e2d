/*
 * Current location, settable as a shell item or as a path string.
 */
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Services
{
    internal interface INavigationProviderService
    {
        ShellItem CurrentItem { get; set;  }

        string CurrentPath { get; set; }
    }
}
