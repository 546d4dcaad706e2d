/*
 * Internal scope of an action: the selection or a numbering list.
 */
namespace CYMENEX.IxriVik.Forms {
    #region ActionScope
    internal enum ActionScope {
        Selection,
        NumberingList
    }
    #endregion
}
