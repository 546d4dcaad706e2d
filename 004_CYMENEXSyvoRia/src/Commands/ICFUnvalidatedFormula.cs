/*
 * Exposes a formula as a single read-only string Value.
 */
namespace CYMENEX.SyvoRia.Commands {
    #region ICFUnvalidatedFormula
    public interface ICFUnvalidatedFormula {
        string Value { get; }
    }
    #endregion
}
