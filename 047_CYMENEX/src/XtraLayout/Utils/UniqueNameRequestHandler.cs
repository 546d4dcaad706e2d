/*
 * Declares the event handler signature receiving a sender and UniqueNameRequestArgs.
 */
using CYMENEX.Drawing;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
using CYMENEX.Printing;
namespace CYMENEX.XtraLayout.Utils {
	public delegate void UniqueNameRequestHandler(object sender, UniqueNameRequestArgs e);
}
