/*
 * Measures the block's text with StringPainter once per supplied appearance and caches each result
 * keyed by that appearance. Draw and link lookup then pick the cached entry for the currently
 * active appearance, so CalcTextBestSize must have run for that appearance first. Otherwise Draw
 * falls back to plain appearance drawing and no links are found.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Text;
using CYMENEX.Drawing.Text.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Text.Internal;
using CYMENEX.XtraEditors.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CYMENEX.XtraEditors.ViewInfo {
    internal sealed class HtmlTextWorker : BaseTextWorker {
        readonly Dictionary<AppearanceObject, StringInfo> stringInfoMap;
        
        public HtmlTextWorker(StepProgressBarItemContentBlockViewInfo info, 
            Func<StepProgressBarItemContentBlockViewInfo, string> textGetter,
            Func<StepProgressBarItemContentBlockViewInfo, AppearanceObject> activeAppearanceGetter,
            Func<StepProgressBarItemContentBlockViewInfo, Rectangle> boundsGetter) : base(info, textGetter, activeAppearanceGetter, boundsGetter) {
            this.stringInfoMap = new Dictionary<AppearanceObject, StringInfo>();
        }

        public override Size CalcTextBestSize(GraphicsCache cache, int availableWidth, params AppearanceObject[] appearances) {
            // Wraps the width in a rectangle at the origin with zero height and uses the rectangle
            // overload.
            return CalcTextBestSize(cache, new Rectangle(0, 0, availableWidth, 0), appearances);
        }
        public override Size CalcTextBestSize(GraphicsCache cache, Rectangle bounds, params AppearanceObject[] appearances) {
            Size result = Size.Empty;
            string text = textGetter(info);
            // Null or empty text returns Size.Empty without touching the cache, so entries from
            // earlier measurements stay in the map.
            if (string.IsNullOrEmpty(text))
                return result;
            List<StringInfo> boundsList = new List<StringInfo>();
            foreach (var appearance in appearances) {
                Color lnkColor = BaseControlViewInfo.GetLinkColorCore(Color.Empty, info.LookAndFeel);
                var stringInfo = StringPainter.Default.Calculate(cache, appearance, appearance.GetTextOptions(), lnkColor, text, bounds, info);
                // The indexer overwrites, so a repeated appearance keeps only its last
                // measurement.
                stringInfoMap[appearance] = stringInfo;
                boundsList.Add(stringInfo);
            }
            var sizes = boundsList.Select(i => i.Bounds.Size);
            // Width and height maxima are taken independently: measurements of 100x20 and 80x30
            // give 100x30. With no appearances, Max on the empty sequence throws
            // InvalidOperationException.
            return new Size(sizes.Max(x => x.Width), sizes.Max(x => x.Height));
        }
        /// <summary>
        /// The parameter hides the field, so the getters are called with this.info, the block's
        /// view info.
        /// </summary>
        public override void Draw(ControlGraphicsInfoArgs info) {
            var appearance = activeAppearanceGetter(this.info);
            StringInfo stringInfo;
            if(stringInfoMap.TryGetValue(appearance, out stringInfo)) {
                StringPainter.Default.DrawString(info.Cache, stringInfo);
            } else {
                string text = textGetter(this.info);
                Rectangle bounds = boundsGetter(this.info);
                appearance.DrawString(info.Cache, text, bounds);
            }
        }

        /// <summary>
        /// Null when the active appearance has not been measured. Each read calls the appearance
        /// getter again.
        /// </summary>
        internal StringInfo StringInfo {
            get {
                AppearanceObject appearance = activeAppearanceGetter(info);
                StringInfo stringInfo;
                if(!stringInfoMap.TryGetValue(appearance, out stringInfo)) {
                    return null;
                }
                return stringInfo;
            }
        }
        public override StringBlock GetLinkByPoint(Point pt) {
            // Each StringInfo read repeats the getter call and dictionary lookup, so the
            // null-conditional below guards against a different result on the third read.
            if(StringInfo == null || !StringInfo.HasHyperlink) {
                return null;
            }
            return StringInfo?.GetLinkByPoint(pt);
        }
    }
}
