/*
 * Two-valued orientation enum; Horizontal is zero and therefore the default value.
 */
using CYMENEX.Drawing;
using System.Windows.Forms.Layout;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
namespace CYMENEX.XtraLayout.Utils {
	public enum LayoutType {
		Horizontal,
		Vertical
	}
}
