/*
 * Lets a panel control's window creation parameters pass through
 * RightToLeftHelper.PatchCreateParams, with the control itself, before its handle is created.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using System.ComponentModel;
using CYMENEX.IxriVik.Native;


namespace CYMENEX.IxriVik.Forms
{
    [ToolboxItem(false)]
    public class RichEditPanel : CYMENEX.XtraEditors.PanelControl
    {
        protected override CreateParams CreateParams
        {
            get { return RightToLeftHelper.PatchCreateParams(base.CreateParams, this); }
        }
    }
}
