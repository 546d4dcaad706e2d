/*
 * Connects drag-and-drop handling to caller-supplied callbacks; Initialize registers them and
 * Uninitialize detaches them.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.Dialogs.Core.DragDrop
{
    public interface IDragDropHandler
    {
        /// <summary>
        /// The enter, over and drop callbacks share one signature: data object, target info, key
        /// modifiers, mouse buttons and two effect sets go in, one effect comes out. The leave
        /// callback takes nothing.
        /// </summary>
        void Initialize(Func<IDataObject, ShellDragDropTargetInfo, KeyboardModifiers, MouseButtons, ShellDragDropEffects, ShellDragDropEffects, ShellDragDropEffects> dragEnterAction, Action dragLeaveAction, Func<IDataObject, ShellDragDropTargetInfo, KeyboardModifiers, MouseButtons, ShellDragDropEffects, ShellDragDropEffects, ShellDragDropEffects> dragOverAction, Func<IDataObject, ShellDragDropTargetInfo, KeyboardModifiers, MouseButtons, ShellDragDropEffects, ShellDragDropEffects, ShellDragDropEffects> dragDropAction);

        void Uninitialize();
    }
}
