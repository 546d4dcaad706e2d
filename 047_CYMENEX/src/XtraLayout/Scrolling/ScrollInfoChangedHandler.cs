/*
 * Internal parameterless callback for scroll-info change notices, usable only inside this
 * assembly.
 */
using CYMENEX.Drawing;
using CYMENEX.XtraEditors;
namespace CYMENEX.XtraLayout.Scrolling {
	internal delegate void ScrollInfoChangedHandler();
}
