/*
 * Selects a track bar's automatic sizing: the default, the standard size, or sizing to its
 * content.
 */
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using CYMENEX.Utils.Design;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Repository
{
    public enum TrackBarAutoSizeMode
    {
        Default,
        Standard,
        Content
    }
}
