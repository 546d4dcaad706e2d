/*
 * Comparison operators with explicit values that do not follow declaration order: Less is 3,
 * LessOrEqual 4, and GreaterOrEqual 5.
 */
namespace CYMENEX.DataAccess.Sql {
    public enum ConditionType {
        Equal = 0,
        NotEqual = 1,
        Greater = 2,
        GreaterOrEqual = 5,
        Less = 3,
        LessOrEqual = 4
    }
}
