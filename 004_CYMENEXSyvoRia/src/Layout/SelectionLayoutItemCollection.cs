/*
 * An ordered list of ISelectionLayoutItem entries that adds nothing beyond List's own members.
 */
#region #1
namespace CYMENEX.SyvoRia.Layout {
    #region #2
    using System.Collections.Generic;
    using CYMENEX.Export.Xl;
    #endregion #2
    public class SelectionLayoutItemCollection : List<ISelectionLayoutItem> {
    }
}
#endregion #1
