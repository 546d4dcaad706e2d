/*
 * Declares the filter value kinds and a delegate that maps a DateTime to an integer grouping part.
 */
using System;

namespace CYMENEX.SyvoRia.Forms {
    #region FilterValueType
    public enum FilterValueType {
        Numeric,
        Text,
        Boolean,
        Error
    }
    #endregion

    #region GetDateGroupingSubValue
    public delegate int GetDateGroupingSubValue(DateTime value);
    #endregion
}
