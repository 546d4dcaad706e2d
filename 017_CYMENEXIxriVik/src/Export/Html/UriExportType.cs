using System;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Export.Html {
    #region UriExportType
    /// <summary>
    /// Relative has the value 0, so an unset field means relative references.
    /// </summary>
    [ComVisible(true)]
    public enum UriExportType {
        /// <summary>
        /// Generate relative (to the current directory) Uri reference for the
        /// exporting Document
        /// </summary>
        Relative,
        /// <summary>
        /// Generate absolute Uri reference for the exporting Document
        /// </summary>
        Absolute
    }
    #endregion
}
