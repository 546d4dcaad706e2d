/*
 * Draws an editor's text from the control graphics info args it is given.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface ITextPaintProxy {
        void Draw(ControlGraphicsInfoArgs info);
    }
}
