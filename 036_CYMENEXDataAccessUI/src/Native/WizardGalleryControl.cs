/*
 * Supplies a gallery control for wizard pages whose look comes from the ReportsSkins wizard
 * elements instead of the standard gallery skin. The control creates a custom gallery. The gallery
 * creates the view info and painter. The view info creates custom group infos, which create custom
 * item infos, and the painter creates a custom item painter. Item captions, the selected caption
 * color and the popup button are taken from wizard skin elements where the skin provides them.
 * Where an element is missing, each spot keeps the base result.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraBars.Ribbon.Drawing;
using CYMENEX.XtraBars.Ribbon.Gallery;
using CYMENEX.XtraBars.Ribbon.ViewInfo;

namespace CYMENEX.DataAccess.UI.Native {
    [System.ComponentModel.ToolboxItem(false)]
    public class WizardGalleryControl : GalleryControl {
        public WizardGalleryControl()
            : base() {
        }
        /// <summary>
        /// Start of the factory chain; every nested class below is reached only through these
        /// overrides.
        /// </summary>
        protected override GalleryControlGallery CreateGallery() {
            return new WizardGalleryControlGallery(this);
        }
        class WizardGalleryControlGallery : GalleryControlGallery {
            public WizardGalleryControlGallery(GalleryControl galleryControl) : base(galleryControl) {
            }
            protected override BaseGalleryViewInfo CreateViewInfo() {
                return new WizardGalleryControlGalleryViewInfo(this);
            }
            /// <summary>
            /// Makes the base provider visible to the item painter and item view info. Both cast
            /// their gallery to this type to reach it.
            /// </summary>
            protected internal new CYMENEX.Skins.ISkinProvider Provider { get { return base.Provider; } }
            protected override GalleryControlPainter CreatePainter() {
                return new WizardGalleryPainter();
            }
        }
        class WizardGalleryControlGalleryViewInfo : GalleryControlGalleryViewInfo {
            public WizardGalleryControlGalleryViewInfo(GalleryControlGallery gallery) : base(gallery) {
            }
            /// <summary>
            /// When the skin lacks the wizard caption element, the base caption appearance is
            /// returned untouched.
            /// </summary>
            protected override CYMENEX.XtraBars.RibbonGalleryAppearances CreateDefaultAppearance() {
                CYMENEX.XtraBars.RibbonGalleryAppearances result = base.CreateDefaultAppearance();
                Skin skin = ReportsSkins.GetSkin(Provider);
                SkinElement elem = skin[ReportsSkins.SkinWizardGalleryItemCaption];
                if(elem != null) {
                    // The word wrap setting is saved now because Assign below replaces the caption
                    // appearance wholesale.
                    CYMENEX.Utils.TextOptions textOptions = result.ItemCaptionAppearance.Normal.TextOptions;
                    CYMENEX.Utils.WordWrap wordWrap = textOptions.WordWrap;
                    // Starts from black text, an empty back color and the base alignments. Apply
                    // then overwrites these with whatever the skin element defines.
                    CYMENEX.Utils.AppearanceDefault appDef = new CYMENEX.Utils.AppearanceDefault(System.Drawing.Color.Black, System.Drawing.Color.Empty, textOptions.HAlignment, textOptions.VAlignment);
                    elem.Apply(appDef);
                    result.ItemCaptionAppearance.Assign(appDef); 
                    // Puts the saved wrap mode back on all four caption states so Assign does not
                    // change wrapping.
                    result.ItemCaptionAppearance.Normal.TextOptions.WordWrap = wordWrap;
                    result.ItemCaptionAppearance.Hovered.TextOptions.WordWrap = wordWrap;
                    result.ItemCaptionAppearance.Pressed.TextOptions.WordWrap = wordWrap;
                    result.ItemCaptionAppearance.Disabled.TextOptions.WordWrap = wordWrap;
                    result.ItemCaptionAppearance.Hovered.ForeColor = elem.GetForeColor(result.ItemCaptionAppearance.Hovered, ObjectState.Hot, false);
                    result.ItemCaptionAppearance.Pressed.ForeColor = elem.GetForeColor(result.ItemCaptionAppearance.Pressed, ObjectState.Pressed, false);
                    // Cleared before the lookup, so the element is asked for a disabled color
                    // without the one Assign left behind.
                    result.ItemCaptionAppearance.Disabled.ForeColor = System.Drawing.Color.Empty;
                    result.ItemCaptionAppearance.Disabled.ForeColor = elem.GetForeColor(result.ItemCaptionAppearance.Disabled, ObjectState.Disabled, false);
                    // If the element has no disabled color either, the skin's version of the
                    // system GrayText color is used.
                    if(result.ItemCaptionAppearance.Disabled.ForeColor.IsEmpty) {
                        result.ItemCaptionAppearance.Disabled.ForeColor = skin.GetSystemColor(System.Drawing.SystemColors.GrayText);
                    }
                }
                return result;
            }
            protected override GalleryItemGroupViewInfo CreateGroupInfo(BaseGalleryViewInfo galleryInfo, XtraBars.Ribbon.GalleryItemGroup group) {
                return new WizardGalleryItemGroupViewInfo(galleryInfo, group);
            }

            /// <summary>
            /// Uses the gallery's configured group content margin as it stands instead of the base
            /// calculation.
            /// </summary>
            protected override System.Windows.Forms.Padding ActualGroupContentMargin {
                get { return Gallery.GroupContentMargin; }
            }
        }
        class WizardGalleryItemGroupViewInfo : GalleryItemGroupViewInfo {
            public WizardGalleryItemGroupViewInfo(BaseGalleryViewInfo galleryInfo, XtraBars.Ribbon.GalleryItemGroup group) : base(galleryInfo, group) {
            }
            protected override GalleryItemViewInfo CreateItemViewInfo(GalleryItemGroupViewInfo groupInfo, XtraBars.Ribbon.GalleryItem item) {
                return new WizardGalleryItemViewInfo(groupInfo, item);
            }
        }
        class WizardGalleryItemPainter : GalleryControlGalleryItemPainter {
            /// <summary>
            /// Returns null when the base has no button info. Otherwise it swaps in the wizard
            /// popup button element while keeping the base right-to-left flag, state and image
            /// index.
            /// </summary>
            public override Skins.SkinElementInfo GetButtonInfo(XtraBars.Ribbon.Gallery.BaseGallery gallery, Rectangle bounds, ObjectState state) {
                Skins.SkinElementInfo info = base.GetButtonInfo(gallery, bounds, state);
                if(info == null) return null;
                Skins.SkinElement elem = ReportsSkins.GetSkin(((WizardGalleryControlGallery)gallery).Provider)[ReportsSkins.SkinWizardGalleryPopupButton];
                if(elem != null) {
                    Skins.SkinElementInfo eInfo = new Skins.SkinElementInfo(elem, bounds) { RightToLeft = info.RightToLeft };
                    eInfo.State = info.State;
                    eInfo.ImageIndex = info.ImageIndex;
                    return eInfo;
                }
                return info;
            }
            protected override string GetButtonSkinName() {
                return ReportsSkins.SkinWizardGalleryPopupButton;
            }
        }
        class WizardGalleryItemViewInfo : GalleryItemViewInfo {
            public WizardGalleryItemViewInfo(GalleryItemGroupViewInfo groupInfo, XtraBars.Ribbon.GalleryItem item) : base(groupInfo, item) {
            }
            /// <summary>
            /// Selected captions use the wizard caption element's Selected color, or the base color
            /// when the element is missing.
            /// </summary>
            protected override Color ItemCaptionSelectedForeColor {
                get {
                    Skins.SkinElement elem = ReportsSkins.GetSkin(((WizardGalleryControlGallery)Gallery).Provider)[ReportsSkins.SkinWizardGalleryItemCaption];
                    if(elem == null) return base.ItemCaptionSelectedForeColor;
                    return elem.GetForeColor(ObjectState.Selected, false);
                }
            }
            /// <summary>
            /// A selected item loses its Hot flag, so hovering over it does not change how it
            /// looks. For example, Selected|Hot becomes Selected, while Hot alone is returned
            /// unchanged.
            /// </summary>
            public override ObjectState CalcState() {
                ObjectState state = base.CalcState();
                if((state & ObjectState.Selected) != 0)
                    return state & (ObjectState)(~(int)ObjectState.Hot);
                return state;
            }
        }
        class WizardGalleryPainter : GalleryControlGalleryPainter {
            protected override GalleryItemPainter CreateItemPainter() {
                return new WizardGalleryItemPainter();
            }
        }
    }
}
