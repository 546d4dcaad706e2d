using System;

namespace Infragistics.Win.UltraWinTree.Printing
{
    /// <summary>
	/// Delegate for the event that occurs when a tree is initialized.
    /// </summary>
    public delegate void InitializeTreeEventHandler(object sender, InitializeTreeEventArgs e);
}
