/*
 * Exception whose message is the localized Msg_CantPasteFormField string, looked up each time an
 * instance is created.
 */
using CYMENEX.IxriVik.Localization;
using System;
using System.Text;

namespace CYMENEX.IxriVik {
    #region FormFieldIncorrectSubDocumentException
    public class FormFieldIncorrectSubDocumentException : Exception {
        public FormFieldIncorrectSubDocumentException() : base(IxriVikLocalizer.GetString(IxriVikStringId.Msg_CantPasteFormField)) {
        }
    }
    #endregion
}
