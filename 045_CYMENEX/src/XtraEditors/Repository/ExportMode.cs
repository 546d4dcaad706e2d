/*
 * Selects what is exported: the default, the display text, or the value.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Repository
{
    public enum ExportMode
    {
        Default,
        DisplayText,
        Value
    }
}
