/*
 * Selects how a time editor is presented: spin buttons or a touch UI style.
 */
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Mask;
namespace CYMENEX.XtraEditors.Repository
{
    public enum TimeEditStyle
    {
        SpinButtons,
        TouchUI
    }
}
