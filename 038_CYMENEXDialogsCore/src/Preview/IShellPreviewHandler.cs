/*
 * Preview handler steps: Load a file with its shell item, which returns a bool, Show it on a
 * surface, then Unload.
 */
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Preview
{
    public interface IShellPreviewHandler
    {
        bool Load(string file, ShellItem shellItem);

        void Unload();

        void Show(IShellPreviewSurface surface);
    }
}
