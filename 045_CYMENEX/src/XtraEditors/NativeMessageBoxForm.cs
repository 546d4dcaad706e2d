/*
 * Message box form whose window class also sets the no-close class style.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
	public class NativeMessageBoxForm : XtraMessageBoxForm {
		private const int CP_NOCLOSE_BUTTON = 0x200;

		protected override CreateParams CreateParams {
			get {
				var myCp = base.CreateParams;
				// ORs the bit in, so the class styles that base sets stay in place.
				myCp.ClassStyle |= CP_NOCLOSE_BUTTON;
				return myCp;
			}
		}
	}
}
