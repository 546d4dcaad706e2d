/*
 * Three-state volatility flag; Unknown is the zero and default value.
 */
namespace CYMENEX.SyvoRia.Model {
    public enum IsExpressionVolatile {
        Unknown,
        No,
        Yes
    };
}
