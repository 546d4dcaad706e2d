/*
 * Reports whether a control is active and processes Windows Forms key data, returning a bool.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Base.Controls.Old
{
    internal interface IControlKeyProcess
    {
        bool IsControlActive();
        bool ProcessKey(Keys keyData);
    }
}
