/*
 * A check button that ignores right-button releases and passes only other mouse-button releases on
 * to the base CheckButton.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;

namespace CYMENEX.SyvoRia.Forms.Design
{
    [DXToolboxItemAttribute(false)]
    public class CheckIconButton : CheckButton
    {
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;
            base.OnMouseUp(e);
        }
    }
}
