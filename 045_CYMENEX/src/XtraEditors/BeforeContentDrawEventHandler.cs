/*
 * Delegate signature for handlers run before content drawing, with BeforeContentDrawEventArgs.
 */
using CYMENEX.Accessibility;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors {
	public delegate void BeforeContentDrawEventHandler(object sender, BeforeContentDrawEventArgs e);
}
