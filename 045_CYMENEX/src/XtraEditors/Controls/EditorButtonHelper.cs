/*
 * Picks the painter that draws editor buttons, based on a border style, a look-and-feel or a
 * graphics cache. Plain border styles map to painters kept in a per-thread table that is filled on
 * first use. Default, or a style that is not a BorderStyles value, is resolved through the active
 * look-and-feel style, and some of those branches create a new painter on each call. The shorter
 * GetPainter overloads pass false for the editor-button flag.
 */
using System;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Painters;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors.Controls {
    public class EditorButtonHelper {
        /// <summary>
        /// Each thread gets its own array, so cached painters are never shared across threads; the
        /// array stays null until Painters is first read.
        /// </summary>
        [ThreadStatic]
        private static EditorButtonPainter[] painters;
        static EditorButtonPainter[] Painters {
            get {
                if(painters == null) {
                    CreatePainters();
                }
                return painters;
            }
        }
        static void CreatePainters() {
            // The array has one slot per BorderStyles member and is indexed by each style's
            // numeric value.
            painters = new EditorButtonPainter[Enum.GetValues(typeof(BorderStyles)).Length];
            painters[(int)BorderStyles.NoBorder] = new EditorButtonPainter(new NoBorderButtonObjectPainter()); 
            painters[(int)BorderStyles.Simple] = new EditorButtonPainter(new SimpleButtonObjectPainter()); 
            painters[(int)BorderStyles.Flat] = new EditorButtonPainter(new FlatButtonObjectPainter()); 
            painters[(int)BorderStyles.HotFlat] = new EditorButtonPainter(new HotFlatButtonObjectPainter()); 
            painters[(int)BorderStyles.UltraFlat] = new EditorButtonPainter(new UltraFlatButtonObjectPainter()); 
            painters[(int)BorderStyles.Style3D] = new EditorButtonPainter(new Style3DButtonObjectPainter()); 
            painters[(int)BorderStyles.Office2003] = new EditorButtonPainter(new Office2003ButtonObjectPainter()); 
            // The Default slot holds the bars-style Office 2003 painter, which GetPainter uses for
            // editor buttons drawn in Office 2003 style.
            painters[(int)BorderStyles.Default] = new EditorButtonPainter(new Office2003ButtonInBarsObjectPainter()); 
        }
        public static EditorButtonPainter GetPainter(BorderStyles style) {
            return GetPainter(style, (UserLookAndFeel)null);
        }
        public static EditorButtonPainter GetPainter(object style, UserLookAndFeel lookAndFeel, bool editorButton) {
            // Anything that is not a BorderStyles value, such as a PaintStyles value, becomes null
            // here and is resolved by the look-and-feel.
            BorderStyles? styleToSkin = style is BorderStyles ? (BorderStyles?)style : null;
            if(!styleToSkin.HasValue || styleToSkin == BorderStyles.Default) {
                if(lookAndFeel == null) lookAndFeel = UserLookAndFeel.Default;
                switch(lookAndFeel.ActiveStyle) {
                    case ActiveLookAndFeelStyle.WindowsXP:
                        return new WindowsXPEditorButtonPainter();
                    case ActiveLookAndFeelStyle.Skin:
                        var paintStyle = style is PaintStyles ? (PaintStyles?)style : null;
                        if(!paintStyle.HasValue) return new SkinEditorButtonPainter(lookAndFeel);
                        return new StyledSkinEditorButtonPainter(lookAndFeel, paintStyle.Value);
                    // Office 2003 is the only active style that falls through to the cached table
                    // instead of returning a painter.
                    case ActiveLookAndFeelStyle.Office2003:
                        styleToSkin = BorderStyles.Office2003;
                        break;
                    default:
                        return new EditorButtonPainter(lookAndFeel.Painter.Button);
                }
            }
            if(lookAndFeel != null && styleToSkin == BorderStyles.NoBorder && lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin)
                return new SkinEditorButtonPainter(lookAndFeel);
            // For example, style Default under an Office 2003 look-and-feel with editorButton true
            // becomes Office2003 above and then Default here, which yields the bars painter.
            if(editorButton && styleToSkin == BorderStyles.Office2003) styleToSkin = BorderStyles.Default;
            return Painters[(int)styleToSkin.Value];
        }
        public static EditorButtonPainter GetPainter(BorderStyles style, UserLookAndFeel lookAndFeel) {
            return GetPainter((object)style, lookAndFeel, false);
        }
        public static EditorButtonPainter GetPainter(object style, UserLookAndFeel lookAndFeel) {
            return GetPainter(style, lookAndFeel, false);
        }
        public static EditorButtonPainter GetPainter(GraphicsCache cache, Func<ISkinProvider, SkinEditorButtonPainter> createPainter = null) {
            // A skin painter is built from the cache only when the cache names an active skin,
            // using createPainter if one is given; otherwise the Default style is used under the
            // default look-and-feel.
            return (cache != null && !String.IsNullOrEmpty(cache.ActiveSkinName)) ? (createPainter ?? (x => new SkinEditorButtonPainter(x)))(cache) : GetPainter(BorderStyles.Default);
        }
        public static EditorButtonPainter GetWindowsXPPainter() {
            // When themes are not enabled, the Flat painter is used in place of the WindowsXP one.
            if(CYMENEX.Utils.WXPaint.WXPPainter.Default.ThemesEnabled)
                return new WindowsXPEditorButtonPainter();
            else return GetPainter(BorderStyles.Flat);
        }
    }
}
