/*
 * Event data with two flags a handler can set, Handled and ClearErrors, both false by default.
 */
using System;

namespace CYMENEX.IxriVik {
    #region SpellingErrorLimitExceededEventArgs
    public class SpellingErrorLimitExceededEventArgs : EventArgs {
        public bool Handled { get; set; }
        public bool ClearErrors { get; set; }
    }
    #endregion
}
