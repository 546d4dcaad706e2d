/*
 * Draws a single filter element only when the overridable CanDrawElement check passes, then hands
 * off to the subclass's DrawContent, so subclasses add visibility rules by overriding the check
 * rather than Draw. CalcState gives the visual state, Normal here, which derived classes refine.
 */
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Frames;
using CYMENEX.Utils;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class BaseFilterElementViewInfo : FilterLabelInfoTextViewInfo {
        public BaseFilterElementViewInfo(FilterLabelInfoViewInfo viewInfo, LabelInfoText infoText, int width, Point location) : base(viewInfo, infoText, width, location) { }
        public override void Draw(GraphicsCache cache, Font font, Color foreColor, StringFormat format) {
            if(!CanDrawElement()) {
                return;
            }
            DrawContent(cache, font, foreColor, format);
        }
        protected abstract void DrawContent(GraphicsCache cache, Font font, Color foreColor, StringFormat format);

        protected virtual bool CanDrawElement() {
            // An element on a break is never drawn; overrides combine with this result instead of
            // replacing it.
            return !IsBreak;
        }
        protected internal virtual ObjectState CalcState() {
            return ObjectState.Normal;
        }
    }
}
