/*
 * Declares the event handler delegate that receives a BaseButtonEventArgs.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraBars.Docking2010 {
	public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);
}
