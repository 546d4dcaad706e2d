
/*
 * Enums for the selected object kind, vertical selection direction and table cell operations.
 * ObjectType declares None last, so its default value is FloatingObject, not None.
 */
namespace CYMENEX.IxriVik.Commands {
    #region ObjectType
    public enum ObjectType {
        FloatingObject,
        InlineObject,
        None
    }
    #endregion

    #region SelectionMovementVerticalDirection
    public enum SelectionMovementVerticalDirection {
        Up,

        Down
    }
    #endregion

    #region TableCellOperation
    public enum TableCellOperation {
        ShiftToTheHorizontally,
        ShiftToTheVertically,
        RowOperation,
        ColumnOperation
    }
    #endregion
}
