using System;

namespace Infragistics.Win.UltraWinTree.Printing
{
    /// <summary>
    /// Event data of ErrorEventHandler; nothing reads a member of it.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
    }
}
