/*
 * Carries the document model position from which formatting is reset; the position is stored
 * exactly as given, null included.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout {
    public class ResetFormattingEventArgs : EventArgs {
        readonly DocumentModelPosition pos;

        public ResetFormattingEventArgs(DocumentModelPosition pos) {
            this.pos = pos;
        }

        public DocumentModelPosition Position { get { return pos; } }
    }
}
