/*
 * Text painter for memo editors: it always reports multiline layout and takes word wrapping from
 * the editor item's WordWrap setting, keeping the rest of TextBoxTextPainter's behavior.
 */
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.TextEditController
{

    public class MemoEditTextPainter : TextBoxTextPainter
    {
        public MemoEditTextPainter(MemoEditViewInfo viewInfo) : base(viewInfo)
        {
            ViewInfo = viewInfo;
        }

        MemoEditViewInfo ViewInfo { get;  }
        public override bool Multiline
        {
            get { return true; }
        }
        public override bool WordWrap
        {
            get { return ViewInfo.Item.WordWrap; }
        }
    }
}
