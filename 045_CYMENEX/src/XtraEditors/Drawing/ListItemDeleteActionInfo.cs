/*
 * Action info for deleting a list item; it draws with the shared Delete painter and exposes the
 * delete-button element from the owning list box's editors skin.
 */
using CYMENEX.Skins.Utilities;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.Drawing {
    public class ListItemDeleteActionInfo : ListItemActionInfo {
        public ListItemDeleteActionInfo(BaseListBoxViewInfo.ItemInfo info) : base(info) {
        }
        public override ObjectPainter Painter {
            get {
                return ListItemActionPainter.Delete;
            }
        }
        public SkinElement SkinElement {
            get {
                // Returns null when the item info or its owning control is absent, so callers must
                // handle a missing element.
                if(info == null || info.ListBoxControl == null) return null;
                return GetSkinElement(info.ListBoxControl);
            }
        }
        protected virtual SkinElement GetSkinElement(BaseListBoxControl listBoxControl) {
            return EditorsSkins.GetSkin(listBoxControl.LookAndFeel)[EditorsSkins.SkinDeleteListBoxButton];
        }
    }
}
