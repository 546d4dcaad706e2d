/*
 * Event data in which a handler reports whether a next or previous image exists; CanGetImage
 * starts false.
 */
using System;

namespace CYMENEX.XtraEditors.Controls {
    public class CanGetNextPrevImageEventArgs : EventArgs {
        public CanGetNextPrevImageEventArgs(bool isNext) {
            CanGetImage = false;
            IsNext = isNext;
        }
        public bool CanGetImage { get; set; }
        public bool IsNext { get; set; }
    }
}
