/*
 * Chooses the painter that draws check boxes and radio buttons for a look-and-feel style, and
 * implements the skin-based painter. CheckPainterHelper keeps one painter per non-skin style in a
 * per-thread array that is built on first use. Skin requests instead get a new
 * SkinCheckObjectPainter tied to a skin provider. That painter looks up the checkbox or radio skin
 * element from the provider, reads glyph, text and in-place indents from the element's properties,
 * and maps the object state and check value to a frame in the element's image.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Controls;
using System;
using System.Windows.Forms;
namespace CYMENEX.Utils.Drawing {
    public class CheckPainterHelper {
        /// <summary>
        /// Being thread-static, each thread starts with a null array, which is why the array is
        /// created lazily in the getter and not by a field initializer.
        /// </summary>
        [ThreadStatic]
        static CheckObjectPainter[] painters;
        static CheckObjectPainter[] Painters {
            get {
                if(painters == null)
                    CreatePainters();
                return painters;
            }
        }
        static void CreatePainters() {
            // The array gets one slot per enum value and is indexed by (int)style, so this relies
            // on the enum values running from zero without gaps.
            painters = new CheckObjectPainter[Enum.GetValues(typeof(ActiveLookAndFeelStyle)).Length];
            painters[(int)ActiveLookAndFeelStyle.WindowsXP] = new WindowsXPCheckObjectPainter();
            painters[(int)ActiveLookAndFeelStyle.Office2003] = new Office2003CheckObjectPainter();
            painters[(int)ActiveLookAndFeelStyle.Style3D] = new CheckObjectPainter();
            painters[(int)ActiveLookAndFeelStyle.Flat] = new FlatCheckObjectPainter();
            // Flat and UltraFlat share a painter type but get separate instances.
            painters[(int)ActiveLookAndFeelStyle.UltraFlat] = new FlatCheckObjectPainter();
            // This provider-less slot is never returned by GetPainter, because both overloads
            // build a new skin painter for the Skin style.
            painters[(int)ActiveLookAndFeelStyle.Skin] = new SkinCheckObjectPainter(null); 
        }
        public static CheckObjectPainter GetPainter(ActiveLookAndFeelStyle style) {
            // Each Skin request creates a new painter bound to the default look and feel, so skin
            // painters are never shared between callers.
            if(style == ActiveLookAndFeelStyle.Skin) return new SkinCheckObjectPainter(UserLookAndFeel.Default);
            return Painters[(int)style];
        }
        public static CheckObjectPainter GetPainter(UserLookAndFeel lookAndFeel) {
            ActiveLookAndFeelStyle style = lookAndFeel.ActiveStyle;
            // The painter uses the passed object's ActiveLookAndFeel, so a control-specific skin
            // takes effect instead of the default one.
            if(style == ActiveLookAndFeelStyle.Skin) return new SkinCheckObjectPainter(lookAndFeel.ActiveLookAndFeel);
            return Painters[(int)style];
        }
    }
    public class SkinCheckObjectPainter : CheckObjectPainter {
        private ISkinProvider provider;
        public SkinCheckObjectPainter(ISkinProvider provider) {
            this.provider = provider;
        }
        public ISkinProvider Provider { get { return provider; } }
        protected override void DrawStandardCheck(BaseCheckObjectInfoArgs e) {
            SkinElementPainter.Default.DrawObject(GetInfo(e));
        }
        protected override bool IsAllowDrawShadedCaption { get { return false; } }
        protected override int GetGlyphIndent(CheckObjectInfoArgs e) {
            SkinElement el = GetSkinElement(e);
            if(el == null) return 0;
            // The property is read inside a scope created with the cache's scale factor, which is
            // null when there is no cache. The scope is disposed before the value is returned.
            using(SafeForcedSkinElementDpiChange ctx = SafeForcedSkinElementDpiChange.Create(el, e.Cache?.ScaleFactor, false)) {
                // A missing Indent property yields 0.
                return el.Properties.GetScaledInteger("Indent", 0, el.ActualInfo.GetCompactScaleFactor());
            }
        }
        protected override int GetInplaceModeVerticalIndent(BaseCheckObjectInfoArgs e) {
            return GetInplaceModeIndentCore(e, EditorsSkins.OptCheckEditInplaceModeVertIndent);
        }
        protected override int GetInplaceModeHorizontalIndent(BaseCheckObjectInfoArgs e) {
            return GetInplaceModeIndentCore(e, EditorsSkins.OptCheckEditInplaceModeHorzIndent);
        }
        int GetInplaceModeIndentCore(BaseCheckObjectInfoArgs e, string name) {
            var args = e as CheckObjectInfoArgs;
            // In-place indents are 0 unless ApplyInplaceOffset is set. Unlike the glyph and text
            // indents, this value is read with GetInteger and not scaled.
            if(!args.ApplyInplaceOffset) return 0;
            var el = GetSkinElement(args);
            if(el == null) return 0;
            using(SafeForcedSkinElementDpiChange ctx = SafeForcedSkinElementDpiChange.Create(el, e.Cache?.ScaleFactor, false)) {
                return el.Properties.GetInteger(name, 0);
            }
        }
        protected override int GetTextToGlyphIndent(BaseCheckObjectInfoArgs e) {
            var args = e as CheckObjectInfoArgs;
            if(args == null) return base.GetTextToGlyphIndent(e);
            SkinElement element = GetSkinElement(args);
            if(element != null) {
                using(SafeForcedSkinElementDpiChange ctx = SafeForcedSkinElementDpiChange.Create(element, e.Cache?.ScaleFactor, false)) {
                    // The default of -1 lets a missing, zero or negative TextIndent fall through
                    // to the base indent. Only a positive skin value overrides it.
                    int indent = element.Properties.GetScaledInteger("TextIndent", -1, element.ActualInfo.GetCompactScaleFactor());
                    if(indent > 0) return indent;
                }
            }
            return base.GetTextToGlyphIndent(e);
        }
        private SkinElement GetSkinElement(CheckObjectInfoArgs e) {
            string name = EditorsSkins.SkinCheckBox;
            // Only Radio uses the radio element. Every other style, including non-standard ones,
            // uses the checkbox element.
            if(e.GetCheckStyle() == CheckStyles.Radio)
                name = EditorsSkins.SkinRadioButton;
            return EditorsSkins.GetSkin(Provider)[name];
        }
        protected SkinElementInfo GetInfo(BaseCheckObjectInfoArgs e) {
            CheckObjectInfoArgs args = e as CheckObjectInfoArgs;
            SkinElementInfo info = new SkinElementInfo(GetSkinElement(args), args.GlyphRect);
            ObjectState state = args.State;
            info.State = state;
            // The render-cache flag is set on the skin element itself, not on this info object.
            info.Element.AllowCacheRenderImage = true;
            info.Cache = args.Cache;
            info.ImageIndex = CalcCheckImageIndex(args, info.Element, state);
            return info;
        }
        int CalcCheckImageIndex(CheckObjectInfoArgs args, SkinElement element, ObjectState state) {
            SkinImage image = element.Image;
            if(image == null) return 0;
            CheckState check = CalcCheckState(args);
            // Focused frames are used only for a Normal state with UseFocusedState, and only if
            // the image has enough frames. A radio needs at least 10 frames (8 unchecked, 9
            // checked). A checkbox needs at least 15 (12, 13, 14). Otherwise the regular mapping
            // below applies.
            if(state == ObjectState.Normal && args.UseFocusedState) {
                if(args.GetCheckStyle() == CheckStyles.Radio) {
                    if(image.ImageCount > 9)
                        return check == CheckState.Checked ? 9 : 8;
                }
                else {
                    if(image.ImageCount > 14) {
                        switch (check) {
                            case CheckState.Checked: return 13;
                            case CheckState.Indeterminate : return 14;
                            default: return 12;
                        }
                    }
                }
            }
            // Frames come in groups of four state frames: unchecked first, then checked at +4,
            // then indeterminate at +8. For example, a state index of 1 with Checked gives frame
            // 5.
            int imageIndex = SkinElementPainter.Default.CalcDefaultImageIndex(image, state);
            switch(check) {
                case CheckState.Checked: return imageIndex + 4;
                case CheckState.Indeterminate : return imageIndex + 8;
            }
            return imageIndex;
        }
        protected override System.Drawing.Size CalcCheckSize(BaseCheckObjectInfoArgs e) {
            var args = e as CheckObjectInfoArgs;
            CheckStyles style = args.GetCheckStyle();
            // Only the Standard and Radio styles are sized from the skin element's minimum bounds.
            // Other check styles keep the base sizing.
            if(style == CheckStyles.Standard || style == CheckStyles.Radio) {
                return SkinElementPainter.Default.CalcObjectMinBounds(GetInfo(args)).Size;
            }
            return base.CalcCheckSize(e);
        }
        protected virtual CheckState CalcCheckState(BaseCheckObjectInfoArgs e) {
            CheckObjectInfoArgs args = e as CheckObjectInfoArgs;
            // With the Unchecked null style, an indeterminate value is drawn as unchecked, so the
            // indeterminate frames are not used.
            if(args.CheckState == CheckState.Indeterminate && args.NullStyle == StyleIndeterminate.Unchecked)
                return CheckState.Unchecked;
            return args.CheckState;
        }
    }
}
