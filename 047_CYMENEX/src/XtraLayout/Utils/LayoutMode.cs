/*
 * Enumerates three layout modes; Regular is zero, so it is the default value.
 */
using CYMENEX.Drawing;
using System.Windows.Forms.Layout;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
namespace CYMENEX.XtraLayout.Utils {
	public enum LayoutMode {
		Regular,
		Flow,
		Table
	}
}
