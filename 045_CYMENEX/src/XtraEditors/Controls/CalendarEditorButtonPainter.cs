/*
 * Paints calendar buttons with the skin's calendar button element. When the active skin lacks that
 * element, it falls back to the base editor button element for the given kind.
 */
using CYMENEX.Utils;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.Controls {
    public class CalendarEditorButtonPainter : SkinEditorButtonPainter {
        public CalendarEditorButtonPainter(ISkinProvider provider) : base(provider) {
            SkinElement el = EditorsSkins.GetSkin(Provider)[GetSkinElementName()];
            // Without the element, info is left as the base constructor set it.
            if(el != null) info = new SkinElementInfo(el);
        }
        protected virtual string GetSkinElementName() { return EditorsSkins.SkinCalendarButton; }
        protected override SkinElement GetSkinElement(EditorButtonObjectInfoArgs e, ButtonPredefines kind) {
            SkinElement el = EditorsSkins.GetSkin(Provider)[GetSkinElementName()];
            if(el != null)
                return el;
            return base.GetSkinElement(e, kind);
        }
    }
}
