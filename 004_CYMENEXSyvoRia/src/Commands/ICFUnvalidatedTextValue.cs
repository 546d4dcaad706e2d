/*
 * Exposes one read-only text string through Value.
 */
namespace CYMENEX.SyvoRia.Commands {
    #region ICFUnvalidatedTextValue
    public interface ICFUnvalidatedTextValue {
        string Value { get; }
    }
    #endregion
}
