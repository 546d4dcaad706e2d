
namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Where a line is placed: default, top, center, bottom, left or right.
    /// </summary>
    public enum LineLocation { Default, Top, Center, Bottom, Left, Right }
}
