/*
 * Comment painters for three look-and-feel styles, all built on SpreadsheetCommentPainter with the
 * spreadsheet control. The Office 2003 and Windows XP variants only forward the control. The skin
 * variant also keeps the UserLookAndFeel it is given and exposes it through LookAndFeel; the value
 * is stored as passed, with no null check.
 */
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Drawing.ToolTip;
using CYMENEX.Printing.Export.Pdf;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Layout;
using CYMENEX.SyvoRia.Formats;
using CYMENEX.SyvoRia.Native;
using CYMENEX.SyvoRia.Windows.Winforms.Forms;

namespace CYMENEX.SyvoRia.Drawing {
    public class SpreadsheetCommentOffice2003Painter : SpreadsheetCommentPainter {
        public SpreadsheetCommentOffice2003Painter(CYMENEX.SyvoRia.SpreadsheetControl control) : base(control) {
        }
    }

    public class SpreadsheetCommentWindowsXPPainter : SpreadsheetCommentPainter {
        public SpreadsheetCommentWindowsXPPainter(CYMENEX.SyvoRia.SpreadsheetControl control) : base(control) {
        }
    }

    public class SpreadsheetCommentSkinPainter : SpreadsheetCommentPainter {
        private readonly UserLookAndFeel lookAndFeel;
        public SpreadsheetCommentSkinPainter(CYMENEX.SyvoRia.SpreadsheetControl control, UserLookAndFeel lookAndFeel) : base(control) {
            this.lookAndFeel = lookAndFeel;
        }
        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
    }
}
