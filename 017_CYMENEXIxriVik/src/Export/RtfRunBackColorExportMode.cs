using System;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export {
    #region RtfRunBackColorExportMode
    [Flags]
    [ComVisible(true)]
    public enum RtfRunBackColorExportMode {
        /// <summary>
        /// Default sets no bit, so testing it against Highlight or Chcbpat is always false. Both is
        /// the value 3.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Exports only Cell shading, but neglects Run shading (Highlighting). 
        /// </summary>
        Chcbpat = 0x0001,
        /// <summary>
        /// Exports only Run shading (Highlighting), but neglects Cell shading. 
        /// </summary>
        Highlight = 0x0002,
        /// <summary>
        /// Exports both Highlighting and Cell shading. 
        /// </summary>
        Both = Highlight | Chcbpat
    }
    #endregion
}
