/*
 * Exception whose message is the localized Msg_UnsupportedFormatException string, looked up each
 * time an instance is created.
 */
using CYMENEX.IxriVik.Localization;
using System;
using System.Text;

namespace CYMENEX.IxriVik {
    #region RichEditUnsupportedFormatException
    public class RichEditUnsupportedFormatException : Exception {
        public RichEditUnsupportedFormatException() : base(IxriVikLocalizer.GetString(IxriVikStringId.Msg_UnsupportedFormatException)) {
        }
    }
    #endregion
}
