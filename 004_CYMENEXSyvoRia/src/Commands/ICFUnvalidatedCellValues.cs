/*
 * Exposes up to two string values; HasSecond flags whether Second is present.
 */
namespace CYMENEX.SyvoRia.Commands {
    #region ICFUnvalidatedCellValues
    public interface ICFUnvalidatedCellValues {
        string First { get; }
        string Second { get; }
        bool HasSecond { get; }
    }
    #endregion
}
