/*
 * Drag-and-drop coordinator: DragEnter, DragOver and DragDrop return an effect, DragLeave takes no
 * data, and DoDragDrop starts a drag of shell items.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.Services
{
    internal interface IDragDropManagerService
    {
        ShellDragDropEffects DragEnter(ShellDragEventArgs e);

        ShellDragDropEffects DragOver(ShellDragEventArgs e);

        /// <summary>
        /// The optional callback takes two strings and returns a bool; it defaults to null.
        /// </summary>
        ShellDragDropEffects DragDrop(ShellDragEventArgs e, Func<string, string, bool> showDragDropConfirmationDialog = null);

        void DragLeave();

        /// <summary>
        /// converter maps the drag's data object to the one that is used.
        /// </summary>
        void DoDragDrop(ShellDragDropEffects effects, IWindowPresenterProvider windowProviderService, POINT startLocation, ShellItem[] dragItems, Func<IDataObject, IDataObject> converter);
    }
}
