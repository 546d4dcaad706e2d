/*
 * Two move kinds, Inside and Outside; Inside is zero, the default value.
 */
using CYMENEX.Drawing;
using System.Drawing.Text;
using CYMENEX.XtraLayout;
namespace CYMENEX.XtraLayout.Utils {
	public enum MoveType {
		Inside,
		Outside
	}
}
