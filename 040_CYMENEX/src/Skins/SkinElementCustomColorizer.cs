/*
 * Scopes for skin painting that change static Skin colorization settings and restore them on
 * Dispose. A colorizer pushes itself onto a per-thread stack. Unless its mask color is empty or
 * fully transparent, it saves and then clears the AllowCache flags of four skin groups, sets the
 * smart colorization mask, turns on image colorization and RTL image reset, and may set a local
 * AutoCorrectForeColor override. Static accessors read the top of the stack so that painting code
 * can get the active mask, contrast mode, fore colors and last recorded skin image. Scopes must be
 * disposed in reverse order of creation; SimpleColorizationModeChangerContext instead switches
 * smart colorization off for its scope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraEditors;

namespace CYMENEX.Skins {
    /// <summary>
    /// The constructor is private, so instances come only from the static Create methods and are
    /// meant for using blocks.
    /// </summary>
    [DXBrowsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SkinElementCustomColorizer : IDisposable {
        /// <summary>
        /// The saved fields hold the static settings from before the scope; they are filled only
        /// for a non-empty colorizer and written back by Dispose.
        /// </summary>
        Color savedMaskColor;
        bool savedResetRTLImages;
        bool savedUseSmartColorizationForImages;
        /// <summary>
        /// True when the mask color was empty or had zero alpha; such a colorizer is still pushed
        /// but changes no setting.
        /// </summary>
        bool isEmptyColorizer;
        bool savedAllowCacheCommonSkins;
        bool savedAllowCacheEditorsSkins;
        bool savedAllowCacheGridSkins;
        bool savedAllowCacheBarSkins;
        /// <summary>
        /// Names of the elements whose images may be recorded as the last skin image; null or empty
        /// allows every element.
        /// </summary>
        readonly string[] allowedSkinElements;
        /// <summary>
        /// Each thread has its own stack. ColorizerStack creates it on first use, because a
        /// ThreadStatic field initializer would run only on the first thread.
        /// </summary>
        [ThreadStatic]
        static Stack<SkinElementCustomColorizer> colorizerStack;

        public ContrastColorMode ContrastColorMode { get; protected set; }
        public Color ForeColor { get; protected set; }
        public Color AltForeColor { get; protected set; }
        public bool AdjustToneDelta { get; protected set; }

        /// <summary>
        /// The push comes before the empty check, so Dispose can pair Peek and Pop for empty
        /// colorizers too. For example, Color.FromArgb(0, 255, 0, 0) has alpha 0, so the colorizer
        /// is empty.
        /// </summary>
        SkinElementCustomColorizer(Color maskColor, Color foreColor, Color altForeColor, ContrastColorMode colorMode = ContrastColorMode.Default, bool adjustToneDelta = true, params string[] allowedSkinElements) {
            this.allowedSkinElements = allowedSkinElements;
            ColorizerStack.Push(this);
            if(maskColor.IsEmpty || maskColor.A == 0) {
                isEmptyColorizer = true;
                return;
            }
            this.savedMaskColor = Skin.SmartColorizationMaskColor;
            this.savedUseSmartColorizationForImages = Skin.UseSmartColorizationForImages;
            this.savedResetRTLImages = Skin.ResetRTLImages;
            this.savedAllowCacheCommonSkins = CommonSkins.AllowCache;
            this.savedAllowCacheEditorsSkins = EditorsSkins.AllowCache;
            this.savedAllowCacheGridSkins = GridSkins.AllowCache;
            this.savedAllowCacheBarSkins = BarSkins.AllowCache;

            this.ContrastColorMode = colorMode;
            this.ForeColor = foreColor;
            this.AltForeColor = altForeColor;
            this.AdjustToneDelta = adjustToneDelta;

            CommonSkins.AllowCache = false;
            EditorsSkins.AllowCache = false;
            GridSkins.AllowCache = false;
            BarSkins.AllowCache = false;
            Skin.SmartColorizationMaskColor = maskColor;
            Skin.UseSmartColorizationForImages = true;
            Skin.ResetRTLImages = true;
            // The override is set only while the global setting is Default, yet Dispose resets it
            // to null either way.
            if(WindowsFormsSettings.AutoCorrectForeColor == DefaultBoolean.Default)
                WindowsFormsSettings.localAutoCorrectForeColor = DefaultBoolean.False;
        }

        /// <summary>
        /// Only the top of the stack may be disposed: an out-of-order Dispose throws before
        /// anything is popped, and Dispose on an empty stack makes Peek throw
        /// InvalidOperationException.
        /// </summary>
        public void Dispose() {
            if(ColorizerStack.Peek() != this) throw new Exception("Wrong build SkinElementCustomColorizer stack. Please check SkinElementCustomColorizer.Create methods");
            ColorizerStack.Pop();
            if(isEmptyColorizer) return;
            // If the mask color was set to empty during the scope, nothing is restored, including
            // the cache flags.
            if(Skin.SmartColorizationMaskColor.IsEmpty) return;

            CommonSkins.AllowCache = this.savedAllowCacheCommonSkins;
            EditorsSkins.AllowCache = this.savedAllowCacheEditorsSkins;
            GridSkins.AllowCache = this.savedAllowCacheGridSkins;
            BarSkins.AllowCache = this.savedAllowCacheBarSkins;

            WindowsFormsSettings.localAutoCorrectForeColor = null;

            Skin.ResetRTLImages = this.savedResetRTLImages;
            Skin.UseSmartColorizationForImages = this.savedUseSmartColorizationForImages;
            Skin.SmartColorizationMaskColor = this.savedMaskColor;
        }

        /// <summary>
        /// The top of this thread's stack, or null when no scope is open.
        /// </summary>
        internal static SkinElementCustomColorizer CurrentColorizer {
            get {
                if(ColorizerStack.Count == 0) return null;
                return ColorizerStack.Peek();
            }
        }
        /// <summary>
        /// When no ForeColor was given, it uses the ControlText system color of the common skin of
        /// the last recorded skin image; it is empty when no scope is open or no image is recorded.
        /// </summary>
        internal static Color GetForeColor() {
            SkinElementCustomColorizer ccp = CurrentColorizer;
            if(ccp == null) return Color.Empty;
            if(ccp.ForeColor.IsEmpty) {
                SkinImage skinImage = ccp.LastSkinImage;
                if(skinImage == null) return Color.Empty;
                return LookAndFeelHelper.GetSystemColorEx(skinImage.GetCommonSkin(), SystemColors.ControlText);
            }
            return ccp.ForeColor;
        }

        /// <summary>
        /// Follows the same pattern, falling back to the common skin's system color for
        /// Color.White.
        /// </summary>
        internal static Color GetAltForeColor() {
            SkinElementCustomColorizer ccp = CurrentColorizer;
            if(ccp == null) return Color.Empty;
            if(ccp.AltForeColor.IsEmpty) {
                SkinImage skinImage = ccp.LastSkinImage;
                if(skinImage == null) return Color.Empty;
                return skinImage.GetCommonSkin().GetSystemColor(Color.White);
            }
            return ccp.AltForeColor;
        }

        internal static SkinImage GetLastSkinImage() {
            SkinElementCustomColorizer ccp = CurrentColorizer;
            if(ccp == null) return null;
            return ccp.LastSkinImage;
        }
        /// <summary>
        /// Returns 0 when no scope is open.
        /// </summary>
        internal static int GetLastImageIndex() {
            SkinElementCustomColorizer ccp = CurrentColorizer;
            if(ccp == null) return 0;
            return ccp.LastImageIndex;
        }

        /// <summary>
        /// Records on the top colorizer only. A non-null image is ignored when allowedSkinElements
        /// is non-empty and lacks the image's owner element name, while a null image always clears
        /// the record.
        /// </summary>
        internal static void SetLastSkinImageAndIndex(SkinImage image, int index) {
            if(ColorizerStack.Count == 0) return;
            SkinElementCustomColorizer ccp = ColorizerStack.Peek();
            if(image != null && ccp.allowedSkinElements != null && ccp.allowedSkinElements.Length != 0 && !ccp.allowedSkinElements.Contains(image.OwnerInfo.OwnerElement.ElementName)) return;
            ccp.LastSkinImage = image;
            ccp.LastImageIndex = index;
        }

        /// <summary>
        /// Both are changed only by SetLastSkinImageAndIndex and start at 0 and null.
        /// </summary>
        private int LastImageIndex;
        private SkinImage LastSkinImage;

        [DXBrowsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Color MaskColor {
            get {
                if(ColorizerStack.Count < 1) return Color.Empty;
                if(ColorizerStack.Peek().isEmptyColorizer) return Color.Empty;
                return Skin.SmartColorizationMaskColor;
            }
        }
        internal static ContrastColorMode GetColorContrastMode() {
            if(ColorizerStack.Count == 0) return ContrastColorMode.Default;
            return ColorizerStack.Peek().ContrastColorMode;
        }
        [DXBrowsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool IsEmptyColorizer {
            get {
                if(ColorizerStack.Count == 0) return true;
                return ColorizerStack.Peek().isEmptyColorizer;
            }
        }

        internal static Stack<SkinElementCustomColorizer> ColorizerStack { 
            get {
                if(colorizerStack == null) colorizerStack = new Stack<SkinElementCustomColorizer>();
                return colorizerStack;
            }
        }

        /// <summary>
        /// Every overload returns a scope that must be disposed even if it ends up empty, because
        /// the constructor always pushes.
        /// </summary>
        public static SkinElementCustomColorizer CreateSkinElementColorizer(Color color, bool allowBorderColorBlending = true, ContrastColorMode colorMode = ContrastColorMode.Default, bool adjustToneDelta = true) {
            return CreateSkinElementColorizer(color, Color.Empty, Color.Empty, allowBorderColorBlending, colorMode, adjustToneDelta);
        }
        public static SkinElementCustomColorizer CreateSkinElementColorizer(Color color, Color foreColor, bool allowBorderColorBlending = true, ContrastColorMode colorMode = ContrastColorMode.Default, bool adjustToneDelta = true) {
            return CreateSkinElementColorizer(color, foreColor, Color.Empty, allowBorderColorBlending, colorMode, adjustToneDelta);
        }
        /// <summary>
        /// When CanUseBackgroundColorBlending rejects the color, the result is an empty colorizer,
        /// and the fore colors, mode and tone flag are dropped.
        /// </summary>
        public static SkinElementCustomColorizer CreateSkinElementColorizer(Color color, Color foreColor, Color altForeColor, bool allowBorderColorBlending = true, ContrastColorMode colorMode = ContrastColorMode.Default, bool adjustToneDelta = true) {
            if(!WindowsFormsSettings.CanUseBackgroundColorBlending(color, allowBorderColorBlending)) 
                return CreateSkinElementColorizerCore(Color.Empty, Color.Empty, Color.Empty);
            return CreateSkinElementColorizerCore(color, foreColor, altForeColor, colorMode, adjustToneDelta);
        }
        /// <summary>
        /// The back and border variants differ only in which appearance color is checked and
        /// applied.
        /// </summary>
        public static SkinElementCustomColorizer CreateBackColorColorizer(AppearanceObject appearance, UserLookAndFeel lookAndFeel, bool allowBorderColorBlending, string api, bool useApiTrace, ContrastColorMode colorMode = ContrastColorMode.Default, bool adjustToneDelta = true, params string[] allowedSkinElements) {
            return CreateSkinElementColorizerWithCheck(appearance, lookAndFeel, allowBorderColorBlending, api, useApiTrace, true, colorMode, adjustToneDelta, allowedSkinElements);
        }
        public static SkinElementCustomColorizer CreateBorderColorColorizer(AppearanceObject appearance, UserLookAndFeel lookAndFeel, bool allowBorderColorBlending, string api, bool useApiTrace, ContrastColorMode colorMode = ContrastColorMode.Default, bool adjustToneDelta = true, params string[] allowedSkinElements) {
            return CreateSkinElementColorizerWithCheck(appearance, lookAndFeel, allowBorderColorBlending, api, useApiTrace, false, colorMode, adjustToneDelta, allowedSkinElements);
        }
        /// <summary>
        /// The blending check and the trace use the raw BackColor or BorderColor, but the colorizer
        /// gets the resolved color from GetColor, which is empty unless the matching Use option is
        /// on; an empty color yields an empty colorizer.
        /// </summary>
        private static SkinElementCustomColorizer CreateSkinElementColorizerWithCheck(AppearanceObject appearance, UserLookAndFeel lookAndFeel, bool allowBorderColorBlending, string api, bool useApiTrace, bool isBackColor, ContrastColorMode colorMode, bool adjustToneDelta, params string[] allowedSkinElements) {
            if(appearance == null)
                return CreateSkinElementColorizerCore(Color.Empty, Color.Empty, Color.Empty);
            Color customColor = isBackColor ? appearance.BackColor : appearance.BorderColor;
            if(!WindowsFormsSettings.CanUseBackgroundColorBlending(customColor, allowBorderColorBlending))
                return CreateSkinElementColorizerCore(Color.Empty, Color.Empty, Color.Empty);
            // The trace fires only for a set color that is not a DX skin color, when tracing is
            // requested and not at design time.
            if(!customColor.IsEmpty && !Skin.IsDXSkinColor(customColor) && useApiTrace && !appearance.IsDesignMode)
                    PaintApiTrace.NotRecommendedBecauseOfSkinPainting(api);
            return CreateSkinElementColorizerCore(GetColor(appearance, lookAndFeel, isBackColor), Color.Empty, Color.Empty, colorMode, adjustToneDelta, allowedSkinElements);
        }
        /// <summary>
        /// Turns UseSmartColorizationForImages on while the appearance resolves its color against
        /// the look and feel, then puts the saved value back.
        /// </summary>
        private static Color GetColor(AppearanceObject appearance, UserLookAndFeel lookAndFeel, bool backColor) {
            Color customColor = Color.Empty;
            if(backColor) {
                if(appearance.Options.useBackColor) {
                    bool saved = Skin.UseSmartColorizationForImages;
                    Skin.UseSmartColorizationForImages = true;
                    customColor = appearance.GetBackColor(lookAndFeel);
                    Skin.UseSmartColorizationForImages = saved;
                }
            } else {
                if(appearance.Options.UseBorderColor) {
                    bool saved = Skin.UseSmartColorizationForImages;
                    Skin.UseSmartColorizationForImages = true;
                    customColor = appearance.GetBorderColor(lookAndFeel);
                    Skin.UseSmartColorizationForImages = saved;
                }
            }
            return customColor;
        }
        private static SkinElementCustomColorizer CreateSkinElementColorizerCore(Color color, Color foreColor, Color altForeColor, ContrastColorMode colorMode = ContrastColorMode.Default, bool adjustToneDelta = true, params string[] allowedSkinElements) {
            return new SkinElementCustomColorizer(color, foreColor, altForeColor, colorMode, adjustToneDelta, allowedSkinElements);
        }
    }

    // Advanced context with possibility to disable default smart colorization draw
    // Context is safe for nested usings
    // Control will not repaint after this context destruction
    // You should manually invalidate owner control if you need painting
    [DXBrowsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SimpleColorizationModeChangerContext : IDisposable {
        /// <summary>
        /// Saved only when drawing is disabled, and Dispose restores them only in that case.
        /// </summary>
        readonly Color savedMaskColor;
        readonly bool savedUseSmartColorizationForImages;

        readonly bool disableSmartColorizationDraw;

        /// <summary>
        /// With false the context changes nothing; with true the mask is emptied and image
        /// colorization is turned off, so an enclosing colorizer's MaskColor reads as empty.
        /// </summary>
        SimpleColorizationModeChangerContext(bool disableSmartColorizationDraw) {
            this.disableSmartColorizationDraw = disableSmartColorizationDraw;
            if(!this.disableSmartColorizationDraw) return;
            this.savedMaskColor = Skin.SmartColorizationMaskColor;
            this.savedUseSmartColorizationForImages = Skin.UseSmartColorizationForImages;
            Skin.SmartColorizationMaskColor = Color.Empty;
            Skin.UseSmartColorizationForImages = false;
        }

        public void Dispose() {
            if(!this.disableSmartColorizationDraw) return;
            Skin.SmartColorizationMaskColor = this.savedMaskColor;
            Skin.UseSmartColorizationForImages = this.savedUseSmartColorizationForImages;
        }

        public static SimpleColorizationModeChangerContext CreateColorizationModeContext(bool disableSmartColorizationDraw) {
            return new SimpleColorizationModeChangerContext(disableSmartColorizationDraw);
        }
    }
}
