/*
 * Internal timing for a selection update: none, default, or immediate.
 */
using System.Windows.Forms;
namespace CYMENEX.XtraEditors.TextEditController
{
    enum UpdateSelectionState
    {
        None,
        Default,
        Immediate
    }
}
