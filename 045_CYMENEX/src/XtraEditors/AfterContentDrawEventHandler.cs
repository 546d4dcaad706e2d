/*
 * Delegate signature for handlers run after content drawing, with AfterContentDrawEventArgs.
 */
using CYMENEX.Accessibility;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors {
	public delegate void AfterContentDrawEventHandler(object sender, AfterContentDrawEventArgs e);
}
