/*
 * Numbering scopes for a list: restart numbering, modify the current list, continue the previous
 * list, or apply to selected text.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
    #region NumberingListApplyScope
    public enum NumberingListApplyScope {
        RestartNumbering,
        ModifyCurrentList,
        ContinuePreviousList,
        ToSelectedText
    }
    #endregion
}
