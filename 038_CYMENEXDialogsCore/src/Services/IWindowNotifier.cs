/*
 * Reports a window's messages through WndProc and its destruction through Destroyed.
 */
using System;

namespace CYMENEX.Dialogs.Core.Services
{
    public interface IWindowNotifier
    {
        event EventHandler Destroyed;

        event EventHandler<WndProcEventArgs> WndProc;
    }
}
