/*
 * Four visibility settings; Always is zero, so an unset field defaults to it.
 */
using CYMENEX.Drawing;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
namespace CYMENEX.XtraLayout.Utils {
	public enum LayoutVisibility {
		Always,
		Never,
		OnlyInCustomization,
		OnlyInRuntime
	}
}
