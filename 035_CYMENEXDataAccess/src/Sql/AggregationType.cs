/*
 * Aggregate function kinds; None comes first, so it is the default value.
 */
namespace CYMENEX.DataAccess.Sql {
    public enum AggregationType {
        None,
        Count,
        Max,
        Min,
        Avg,
        Sum,
        CountDistinct,
        AvgDistinct,
        SumDistinct
    }
}
