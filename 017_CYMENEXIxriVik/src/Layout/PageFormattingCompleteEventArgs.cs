/*
 * Carries a page whose formatting has finished and whether the whole document's formatting is
 * complete too; the constructor rejects a null page through Guard.ArgumentNotNull, so Page is
 * never null.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Layout {
    #region PageFormattingCompleteEventArgs
    public class PageFormattingCompleteEventArgs : EventArgs {
        readonly Page page;
        readonly bool documentFormattingComplete;
        public PageFormattingCompleteEventArgs(Page page, bool documentFormattingComplete) {
            Guard.ArgumentNotNull(page, "page");
            this.page = page;
            this.documentFormattingComplete = documentFormattingComplete;
        }
        #region Properties
        public Page Page { get { return page; } }
        public bool DocumentFormattingComplete { get { return documentFormattingComplete; } }
        #endregion
    }
    #endregion
}
