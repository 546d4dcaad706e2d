/*
 * Event data that asks a handler for an image, which it returns in Image, along with flags
 * describing why the image is requested.
 */
using System;
using System.Drawing;

namespace CYMENEX.XtraEditors.Controls {
    public class GetImageEventArgs : EventArgs {
        public GetImageEventArgs(bool isNext, bool isPrev, bool isStartUp, bool currentImageUpdated) {
            Image = null;
            IsNext = isNext;
            IsPrev = isPrev;
            IsStartUp = isStartUp;
            CurrentImageUpdated = currentImageUpdated;
        }

        /// <summary>
        /// Asks for the first or last image: the chained constructor clears the other four flags
        /// and leaves Image null before IsFirst and IsLast are set.
        /// </summary>
        public GetImageEventArgs(bool isFirst, bool isLast) : this(false, false, false, false) {
            IsFirst = isFirst;
            IsLast = isLast;
        }
        public Image Image { get; set; }
        public bool IsNext { get; set; }
        public bool IsPrev { get; set; }
        public bool IsFirst { get; set; }
        public bool IsLast { get; set; }
        public bool IsStartUp { get; set; }
        public bool CurrentImageUpdated { get; set; }
    }
}
