/*
 * Layout mode (Auto, Factor, Edge) and layout target (Inner, Outer) enumerations.
 */
namespace CYMENEX.SyvoRia.Model {
    #region LayoutMode
    public enum LayoutMode {
        Auto,
        Factor,
        Edge
    }
    #endregion
    #region LayoutTarget
    public enum LayoutTarget {
        Inner,
        Outer
    }
    #endregion
}
