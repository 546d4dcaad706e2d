/*
 * Holds a string rank and a percent flag; SetValid takes an integer rank.
 */
namespace CYMENEX.SyvoRia.Commands {
    #region ICFUnvalidatedRank
    public interface ICFUnvalidatedRank {
        string Value { get; }
        bool IsPercent { get; }
        void SetValid(int value);
    }
    #endregion
}
