using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Rtf {
    #region ExportFinalParagraphMark
    /// <summary>
    /// SelectedOnly has the value 2. The plain-text enum of this name stops at Never.
    /// </summary>
    [ComVisible(true)]
    public enum ExportFinalParagraphMark {
        Always,

        Never,

        /// <summary>
        /// The final paragraph mark is exported only if the final paragraph itself is selected.
        /// </summary>
        SelectedOnly
    }
    #endregion
}
