using System;

namespace Infragistics.Win.UltraWinTree.Printing
{
    /// <summary>
	/// Delegate declaration that defines the error event handler method.
    /// </summary>
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
}
