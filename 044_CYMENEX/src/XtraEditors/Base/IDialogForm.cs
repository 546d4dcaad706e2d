/*
 * A disposable dialog form shown with settings and an owner window, which returns a
 * DialogResultInfo.
 */
using CYMENEX.XtraDialogs.Internal;

using System;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Base
{
    public interface IDialogForm : IDisposable
    {
        DialogResultInfo ShowDialog(BaseDialogSettings settings, IWin32Window owner);
    }
}
