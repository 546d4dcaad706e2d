/*
 * Key-processing contract whose ProcessKey also receives caller-supplied info of type TInfo.
 */
using System.Windows.Forms;

namespace CYMENEX.XtraEditors
{
    internal interface IControlKeyProcess<TInfo>
    {
        bool IsControlActive();
        bool ProcessKey(TInfo info, Keys keyData);
    }
}
