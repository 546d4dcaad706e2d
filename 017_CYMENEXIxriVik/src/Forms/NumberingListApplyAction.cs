/*
 * Flag bits for numbering list actions: restart, modify, continue, create or remove. None is zero,
 * and the bits combine with bitwise or.
 */
using System;

namespace CYMENEX.IxriVik.Forms {
    #region NumberingListApplyAction
    [Flags]
    public enum NumberingListApplyAction {
        None = 0x0000,
        RestartNumberingList = 0x0001,
        ModifyNumberingList = 0x0002,
        ContinuePreviousList = 0x0004,
        CreateNumberingList = 0x0008,
        RemoveNumberingList = 0x0010
    }
    #endregion
}
