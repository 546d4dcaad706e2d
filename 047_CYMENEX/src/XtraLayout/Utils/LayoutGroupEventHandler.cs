/*
 * Declares the event handler signature receiving a sender and LayoutGroupEventArgs.
 */
using CYMENEX.Drawing;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
using CYMENEX.Printing;
namespace CYMENEX.XtraLayout.Utils {
	public delegate void LayoutGroupEventHandler(object sender, LayoutGroupEventArgs e);
}
