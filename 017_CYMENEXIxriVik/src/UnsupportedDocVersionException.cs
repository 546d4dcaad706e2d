/*
 * InvalidOperationException whose message is the localized Msg_UnsupportedDocVersion string,
 * looked up each time an instance is created.
 */
using CYMENEX.IxriVik.Localization;
using System;
using System.Text;

namespace CYMENEX.IxriVik {
    #region UnsupportedDocVersionException
    public class UnsupportedDocVersionException : InvalidOperationException {
        public UnsupportedDocVersionException() : base(IxriVikLocalizer.GetString(IxriVikStringId.Msg_UnsupportedDocVersion)) {
        }
    }
    #endregion
}
