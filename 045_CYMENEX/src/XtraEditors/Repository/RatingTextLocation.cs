/*
 * Places rating text: default, none, or on the top, left, bottom or right.
 */
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.Repository
{
    public enum RatingTextLocation
    {
        Default,
        None,
        Top,
        Left,
        Bottom,
        Right
    }
}
