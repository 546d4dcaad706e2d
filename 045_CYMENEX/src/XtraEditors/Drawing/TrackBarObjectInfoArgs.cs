/*
 * Carries the appearance for track bar drawing plus an optional TrackBarViewInfo, which is null
 * after the one-argument constructor.
 */
namespace CYMENEX.XtraEditors.Drawing {
    using System.Drawing.Drawing2D;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.XtraEditors.ViewInfo;

    public class TrackBarObjectInfoArgs : StyleObjectInfoArgs {
        /// <summary>
        /// Set only by the constructors; exposed read-only.
        /// </summary>
        TrackBarViewInfo viewInfo;
        public TrackBarObjectInfoArgs(AppearanceObject style) {
            SetAppearance(style);
            this.viewInfo = null;
        }
        public TrackBarObjectInfoArgs(AppearanceObject style, TrackBarViewInfo vi) {
            SetAppearance(style);
            this.viewInfo = vi;
        }
        public TrackBarViewInfo ViewInfo {
            get { return viewInfo; }
        }
    }
}
