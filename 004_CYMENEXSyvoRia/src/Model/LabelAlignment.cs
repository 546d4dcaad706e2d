/*
 * Label alignment choices; Center is the zero and default value.
 */
namespace CYMENEX.SyvoRia.Model {
    #region LabelAlignment
    public enum LabelAlignment { Center, Left, Right }
    #endregion
}
