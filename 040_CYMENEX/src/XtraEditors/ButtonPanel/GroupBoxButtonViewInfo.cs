/*
 * Positions group box buttons by stepping the offset back by the button's size. This happens for
 * right-to-left horizontal layout, and for vertical layout when laying out from the left or
 * right-to-left.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ButtonPanel {
	public class GroupBoxButtonViewInfo : BaseButtonInfo {
		public GroupBoxButtonViewInfo(IBaseButton button, bool verticalRotated = false)
			: base(button, verticalRotated) {
		}

		protected override Point UpdateOffset(Point offset, Size buttonSize, bool isHorizontal, bool calcIsLeft) {
			if(isHorizontal && ButtonOwner != null && ButtonOwner.RightToLeft) {
				// For example, offset X 100 and width 20 give X 80.
				offset.X -= buttonSize.Width;
			}
			if(!isHorizontal) {
				if(calcIsLeft || (ButtonOwner != null && ButtonOwner.RightToLeft)) offset.Y -= buttonSize.Height;
			}
			return offset;
		}
	}
}
