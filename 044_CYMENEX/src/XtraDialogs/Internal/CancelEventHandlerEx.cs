/*
 * Handler signature taking DialogCancelEventArgs, hidden from default editor member lists.
 */
using System.ComponentModel;

namespace CYMENEX.XtraDialogs.Internal
{
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public delegate void CancelEventHandlerEx(object sender, DialogCancelEventArgs args);
}
