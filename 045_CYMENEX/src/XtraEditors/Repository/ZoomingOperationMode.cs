/*
 * Chooses the zoom gesture: the default, the mouse wheel, or the mouse wheel with Control held.
 */
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Helpers;
namespace CYMENEX.XtraEditors.Repository
{
    public enum ZoomingOperationMode
    {
        Default,
        MouseWheel,
        ControlMouseWheel
    }
}
