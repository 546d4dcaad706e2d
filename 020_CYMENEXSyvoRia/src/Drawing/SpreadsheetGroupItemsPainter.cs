/*
 * Group-items painters for five paint styles: flat, ultra-flat, 3D, Office 2003 and Windows XP.
 * Each one only forwards the spreadsheet control to SpreadsheetGroupItemsPainter and overrides
 * nothing, so they all draw exactly as the base does. They differ only as separate types that code
 * can choose by style.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Layout;

namespace CYMENEX.SyvoRia.Drawing {
	public class SpreadsheetGroupItemsFlatPainter : SpreadsheetGroupItemsPainter {
        public SpreadsheetGroupItemsFlatPainter(CYMENEX.SyvoRia.SpreadsheetControl control) : base(control) {
        }
	}

    public class SpreadsheetGroupItemsUltraFlatPainter : SpreadsheetGroupItemsPainter {
        public SpreadsheetGroupItemsUltraFlatPainter(CYMENEX.SyvoRia.SpreadsheetControl control) : base(control) {
        }
    }

    public class SpreadsheetGroupItemsStyle3DPainter : SpreadsheetGroupItemsPainter {
        public SpreadsheetGroupItemsStyle3DPainter(CYMENEX.SyvoRia.SpreadsheetControl control) : base(control) {
        }
    }

    public class SpreadsheetGroupItemsOffice2003Painter : SpreadsheetGroupItemsPainter {
        public SpreadsheetGroupItemsOffice2003Painter(CYMENEX.SyvoRia.SpreadsheetControl control) : base(control) {
        }
    }

    public class SpreadsheetGroupItemsWindowsXPPainter : SpreadsheetGroupItemsPainter {
        public SpreadsheetGroupItemsWindowsXPPainter(CYMENEX.SyvoRia.SpreadsheetControl control) : base(control) {
        }
    }
}
