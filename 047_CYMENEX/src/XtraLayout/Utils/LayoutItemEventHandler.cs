/*
 * Declares the event handler signature receiving a sender and LayoutItemEventArgs.
 */
using CYMENEX.Drawing;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
using CYMENEX.Printing;
namespace CYMENEX.XtraLayout.Utils {
	public delegate void LayoutItemEventHandler(object sender, LayoutItemEventArgs e);
}
