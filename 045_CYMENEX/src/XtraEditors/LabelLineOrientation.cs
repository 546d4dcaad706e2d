
namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Label line orientations: default, horizontal or vertical.
    /// </summary>
    public enum LabelLineOrientation { Default, Horizontal, Vertical}
}
