/*
 * Tri-state arrow visibility: default, true or false.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors {
	public enum ShowArrows { Default, True, False }
}
