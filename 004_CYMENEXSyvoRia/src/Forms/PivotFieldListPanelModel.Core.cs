/*
 * Defines drag operations, target boxes and missing-item limits for the pivot field list panel.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.Forms {
    #region PivotFieldListPanelOperationType
    public enum PivotFieldListPanelOperationType {
        NotAllowed,
        Move,
        Remove
    }
    #endregion

    #region PivotFieldListPanelBoxType
    /// <summary>
    /// None is 0, so an unset box value means no box rather than Fields.
    /// </summary>
    public enum PivotFieldListPanelBoxType {
        None,
        Fields,
        Filters,
        Columns,
        Rows,
        Values
    }
    #endregion

    #region MissingItemsLimit
    public enum MissingItemsLimit {
        Automatic,
        None,
        Max
    }
    #endregion
}
