/*
 * Holds the state that a check-box painter needs for one check glyph: the check state, the check
 * style, three optional pictures and centered glyph alignment. The base constructor builds the
 * args object through the overridden factory, so every value set here lands on a
 * CheckObjectInfoArgs.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class CheckObjectViewInfo : StyleObjectViewInfo {
        public CheckObjectViewInfo(bool enabled, CheckState checkState, CheckStyles checkStyle, Image pictureChecked, Image pictureUnchecked, Image pictureGrayed) : base(enabled) {
            InfoArgs.CheckState = checkState;
            InfoArgs.CheckStyle = checkStyle;
            InfoArgs.PictureChecked = pictureChecked;
            InfoArgs.PictureUnchecked = pictureUnchecked;
            InfoArgs.PictureGrayed = pictureGrayed;
            InfoArgs.GlyphAlignment = HorzAlignment.Center;
            // Built-in check images are attached only when the painter reports that these settings
            // need them; otherwise DefaultImages stays null.
            InfoArgs.DefaultImages = CheckObjectPainter.RequireDefaultImages(InfoArgs) ? BaseCheckedListBoxControl.DefaultCheckImages : null;
        }
        /// <summary>
        /// The cast holds because the factory below is the one the base constructor calls, so the
        /// base args are always a CheckObjectInfoArgs.
        /// </summary>
        public new CheckObjectInfoArgs InfoArgs { get { return (CheckObjectInfoArgs)base.InfoArgs; } }
        protected override StyleObjectInfoArgs CreateStyleObjectInfoArgs() {
            return new CheckObjectInfoArgs((AppearanceObject)null);
        }
    }
}
