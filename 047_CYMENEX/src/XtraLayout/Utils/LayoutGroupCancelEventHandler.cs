/*
 * Declares the event handler signature that receives a sender and LayoutGroupCancelEventArgs.
 */
using CYMENEX.Drawing;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
using CYMENEX.Printing;
namespace CYMENEX.XtraLayout.Utils {
	public delegate void LayoutGroupCancelEventHandler(object sender, LayoutGroupCancelEventArgs e);
}
