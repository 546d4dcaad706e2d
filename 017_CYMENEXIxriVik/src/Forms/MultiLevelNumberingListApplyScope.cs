/*
 * Where a multi-level numbering list is applied: the whole list, the whole document, or the
 * selected text only.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
   #region MultiLevelNumberingListApplyScope
    public enum MultiLevelNumberingListApplyScope {
        WholeList,
        WholeDocument,
        ToSelectedText
    }
    #endregion
}
