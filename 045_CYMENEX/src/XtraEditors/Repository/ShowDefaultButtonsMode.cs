/*
 * Chooses when the default buttons show: default, auto-show clear, change search to clear, or
 * always.
 */
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors.Repository
{
    public enum ShowDefaultButtonsMode
    {
        Default,
        AutoShowClear,
        AutoChangeSearchToClear,
        Always,
    }
}
