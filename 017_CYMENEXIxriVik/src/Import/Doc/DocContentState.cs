/*
 * Doc content states, numbered implicitly by position from MainDocument at 0 to Final at 9.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Native;

namespace CYMENEX.IxriVik.Import.Doc {
    #region DocContentState
    public enum DocContentState {
        MainDocument,
        Footnotes,
        HeadersFootersStory,
        HeadersFootersEnd,
        Macro,
        Comments,
        Endnotes,
        TextBoxes,
        HeaderTextBoxes,
        Final
    }
    #endregion
}
