using System;

namespace Infragistics.Win.UltraWinTree.Printing
{
    /// <summary>
    /// Event data of InitializeTreeEventHandler; nothing reads a member of it.
    /// </summary>
    public class InitializeTreeEventArgs : EventArgs
    {
    }
}
