/*
 * Names what a hit test on a rating control finds: nothing, the rating, or the text.
 */
using System.Security.Permissions;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design.Serialization;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Repository
{
    public enum RatingHitTest
    {
        None,
        Rating,
        Text
    }
}
