/*
 * Resolves SVG style names and hex colors to concrete colors for a skin. Each palette holds its
 * own color list, or shows the list and opacity of an attached custom palette. Colors linked by
 * SkinColorId are resolved through the default palette of the skin returned by GetCommonSkin. A
 * custom color can recolor entries by tone delta, and a disabled palette turns its hex fallbacks
 * gray with a color matrix. Name lookups share one lazily advanced enumerator and two caches,
 * which OnResetColors clears whenever the colors or the custom palette change. Equality compares a
 * cached hash code, which every change clears.
 */
using CYMENEX.Skins;
using CYMENEX.Skins.Info;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Text;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
namespace CYMENEX.Utils.Svg {
    using ColorConverter = CYMENEX.Utils.Colors.ColorConverter;
    /// <summary>
    /// Lets property grids expand the palette to show its members.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SvgPalette : ISvgPaletteProviderExt {

        /// <summary>
        /// Prefix form of an alternative color name; GetAltName strips it.
        /// </summary>
        const string SvgColorAlternativePrefix = "alt";
        /// <summary>
        /// Postfix form of an alternative color name; GetAltName removes it wherever it appears.
        /// </summary>
        const string SvgColorAlternativePostfix = "(addl)";
        /// <summary>
        /// Static re-entrancy guard around ContrastColor.AdjustToneDelta in CalcToneDeltaColor,
        /// shared by every palette on every thread.
        /// </summary>
        static bool lockColorCalculation = false;
        /// <summary>
        /// Strips the alternative marker: "Blue (addl)" gives "Blue" and "alt Blue" gives "Blue";
        /// in the calls shown, IsAlternativeColor has already been checked, so the prefix branch
        /// never sees a name shorter than the prefix.
        /// </summary>
        static string GetAltName(string styleName) {
            if (styleName.Contains(SvgColorAlternativePostfix)) {
                return styleName.Replace(SvgColorAlternativePostfix, string.Empty).TrimEnd();
            }
            return styleName.Substring(SvgColorAlternativePrefix.Length, styleName.Length - SvgColorAlternativePrefix.Length).TrimStart(' ');
        }

        /// <summary>
        /// When set, Colors and Opacity read through to this palette instead of the palette's own
        /// values.
        /// </summary>
        private SvgPalette customPaletteCore;
        /// <summary>
        /// The palette's own list; it stays subscribed from the constructor on and is exposed as
        /// OriginalColors even while a custom palette hides it.
        /// </summary>
        readonly SvgColorNotifyList colorsCore;
        private double opacityCore;
        private bool useDefaultOpacityCore;
        /// <summary>
        /// One lazily built disabled palette per thread.
        /// </summary>
        [ThreadStatic]
        static SvgPalette emptyDisabledPalette;
        internal bool DisabledPalette;
        internal bool Full;
        /// <summary>
        /// Cached result of GetHashCode; null means it must be recomputed.
        /// </summary>
        int? hashCode;
        /// <summary>
        /// Supplies the skin whose default palette and colors resolve SkinColorId links.
        /// </summary>
        Func<Skin> getCommonSkinCore;

        [ThreadStatic]
        static ColorMatrix disabledImageColorMatrix;

        /// <summary>
        /// Subscribes to its own list so any edit clears the lookup caches and raises Changed.
        /// </summary>
        public SvgPalette() {
            SkinCounters.SvgPaletteCounter++;
            colorsCore = new SvgColorNotifyList();
            Colors.Changed += OnColorsChanged;
            opacityCore = 1.0;
            useDefaultOpacityCore = false;
        }

        internal static SvgPalette EmptyDisabledSvgPalette {
            get {
                if(emptyDisabledPalette == null) {
                    // The field is ThreadStatic, so each thread builds and keeps its own instance.
                    emptyDisabledPalette = new SvgPalette { DisabledPalette = true };
                }
                return emptyDisabledPalette;
            }
        }
        public double Opacity {
            // The setter always writes the palette's own value, which is visible only while no
            // custom palette is attached.
            get { return customPaletteCore != null ? customPaletteCore.Opacity : opacityCore; }
            set {
                if(opacityCore == value)
                    return;
                opacityCore = value;
                RaiseChanged();
            }
        }
        [
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public bool UseDefaultOpacity {
            get { return useDefaultOpacityCore; }
            set {
                if(useDefaultOpacityCore == value)
                    return;
                useDefaultOpacityCore = value;
                RaiseChanged();
            }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int? GetCustomPaletteHashCode() {
            return customPaletteCore == null ? (int?)null : customPaletteCore.GetHashCode();
        }
        /// <summary>
        /// Assigning the same instance again does nothing; SetCustomPalette with forceUpdate
        /// reattaches it anyway.
        /// </summary>
        public SvgPalette CustomPalette {
            get { return customPaletteCore; }
            set { SetCustomPalette(value, false); }
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetCustomPalette(SvgPalette palette, bool forceUpdate = false) {
            // With forceUpdate and the same instance, the handler is removed before it is added
            // again, so it is never attached twice.
            if(customPaletteCore == palette && !forceUpdate)
                return;
            // Detaches the previous palette: it stops notifying this one and loses the skin
            // provider this palette gave it.
            if(customPaletteCore != null) {
                customPaletteCore.Changed -= OnCustomPaletteChanged;
                customPaletteCore.GetCommonSkin = null;
            }
            customPaletteCore = palette;
            if(customPaletteCore != null) {
                customPaletteCore.Changed += OnCustomPaletteChanged;
                // The attached palette shares this palette's skin provider, so its SkinColorId
                // links resolve against the same skin.
                customPaletteCore.GetCommonSkin = GetCommonSkin;
            }
            hashCode = null;
            // Colors now points at a different list, so the shared enumerator and name caches must
            // start over.
            OnResetColors();
            RaiseChanged();
        }

        /// <summary>
        /// Reached through the custom palette's own Changed, which its color list raises in turn,
        /// so edits made there reset this palette's caches.
        /// </summary>
        private void OnCustomPaletteChanged(object sender, EventArgs e) {
            OnResetColors();
            RaiseChanged();
        }

        /// <summary>
        /// Exact, case-sensitive name lookup; returns null for a null or empty name or a name that
        /// is not found.
        /// </summary>
        public SvgColor this[string colorName] {
            get {
                return FindColorByName(colorName);
            }
        }

        private void OnColorsChanged(object sender, EventArgs e) {
            OnResetColors();
            RaiseChanged();
        }

        internal void RaiseChanged() {
            if(Changed != null)
                Changed(this, EventArgs.Empty);
            // The hash is dropped after the handlers run, so a hash a handler computes during the
            // event is discarded.
            hashCode = null;
        }
        /// <summary>
        /// Returns a clone of this palette's own colors plus every color of the argument whose name
        /// is not already present; added colors are shared instances, not copies.
        /// </summary>
        public SvgPalette Merge(SvgPalette palette) {
            SvgPalette result = Clone();
            if(palette == null)
                return result;
            // Opacity comes from the argument only while the clone still has the default 1.0 and
            // no UseDefaultOpacity; for example, 1.0 merged with 0.5 gives 0.5, but 0.7 merged
            // with 0.5 stays 0.7.
            if(result.Opacity == 1.0 && !result.UseDefaultOpacity) {
                result.Opacity = palette.Opacity;
                result.UseDefaultOpacity = palette.UseDefaultOpacity;
            }
            IEqualityComparer<SvgColor> comparer = SvgColorNameComparer.Instance;
            // palette.Colors is the argument's effective list, so this reads its custom palette's
            // colors when it has one.
            foreach(SvgColor color in palette.Colors) {
                if(!result.Colors.Contains(color, comparer))
                    result.Colors.Add(color);
            }
            return result;
        }
        [
        EditorBrowsable(EditorBrowsableState.Advanced)
        ]
        public void ResetHashCode() {
            hashCode = null;
        }
        public event EventHandler Changed;
        /// <summary>
        /// Equality is decided only by GetHashCode, through EqualsCore.
        /// </summary>
        public override bool Equals(object obj) {
            SvgPalette item = obj as SvgPalette;
            if(item == null)
                return false;
            return EqualsCore(this, item);
        }
        public override int GetHashCode() {
            if(!hashCode.HasValue) {
                // The opacity is truncated to an integer percentage, so 0.505 and 0.509 both start
                // at 50.
                hashCode = (int)(Opacity * 100);
                hashCode = hashCode ^ UseDefaultOpacity.GetHashCode();
                hashCode = hashCode ^ CustomColor.GetHashCode();
                hashCode = hashCode ^ DisabledPalette.GetHashCode();
                // An empty palette folds in the skin's default palette hash, so it compares
                // differently under different skins.
                if(Colors.Count == 0)
                    hashCode = hashCode ^ GetBasePaletteHashCode();
                foreach(SvgColor item in Colors) {
                    hashCode = HashCodeHelper.CalcHashCode2(
                        hashCode.Value,
                        item.Name.GetHashCode(),
                        GetColorValue(item).GetHashCode(),
                        item.SkinColorId.GetHashCode(),
                        item.Opacity.GetHashCode(),
                        item.ToneDelta.GetHashCode(),
                        item.RotationAngle.GetHashCode(),
                        item.UseToneDelta.GetHashCode(),
                        MayBe.Get(item.Gradient, x => x.GetHashCode(), 0),
                        item.BaseSkinColorId.GetHashCode());
                }
                // int.MaxValue is replaced by the object's default hash.
                hashCode = hashCode == int.MaxValue ? base.GetHashCode() : hashCode;
            }
            return hashCode.Value;
        }
        /// <summary>
        /// Hash of the skin's default palette, or 0 when there is no provider, no skin or no
        /// default palette.
        /// </summary>
        int GetBasePaletteHashCode() {
            if(GetCommonSkin == null) return 0;
            SvgPalette result = null;
            Skin nextSkin = GetCommonSkin();
            if(nextSkin == null && result == null) return 0;
            result = nextSkin.SvgPalettes[Skin.DefaultSkinPaletteName];
            if(result == null) return 0;
            return result.GetHashCode();
        }
        /// <summary>
        /// Returns the color's SkinColorId entry from the skin's default palette, trying the
        /// alternative name when the exact one is missing; falls back to item.Value at every
        /// missing step.
        /// </summary>
        Color GetColorValue(SvgColor item) {
            if(string.IsNullOrEmpty(item.SkinColorId)) return item.Value;
            if(GetCommonSkin == null) return item.Value;
            SvgPalette result = null;
            Skin nextSkin = GetCommonSkin();
            if(nextSkin == null && result == null) return item.Value;
            result = nextSkin.SvgPalettes[Skin.DefaultSkinPaletteName];
            if(result == null) return item.Value;
            SvgColor color = result.FindColorByName(item.SkinColorId);
            if(color == null && item.SkinColorId.IsAlternativeColor()) {
                var altColorName = GetAltName(item.SkinColorId);
                color = result.FindColorByName(altColorName);
            }
            if(color == null) return item.Value;
            return color.Value;
        }
        public static bool operator ==(SvgPalette palette1, SvgPalette palette2) {
            return EqualsCore(palette1, palette2);
        }
        /// <summary>
        /// Two nulls are equal, one null is unequal, and otherwise the hash codes decide.
        /// </summary>
        static bool EqualsCore(SvgPalette palette1, SvgPalette palette2) {
            if ((((object)palette1 == null) || ((object)palette2 == null)))
                return (((object)palette1 == null) && ((object)palette2 == null));
            return (palette1.GetHashCode() == palette2.GetHashCode());
        }
        public static bool operator !=(SvgPalette palette1, SvgPalette palette2) {
            return !(EqualsCore(palette1, palette2));
        }
        public Func<Skin> GetCommonSkin {
            get { return getCommonSkinCore; }
            // The hash depends on the skin, so it is cleared, but the name caches are kept.
            set {
                if(getCommonSkinCore == value)
                    return;
                getCommonSkinCore = value;
                hashCode = null;
            }
        }
        public SvgColorNotifyList Colors {
            // Adding to this list while a custom palette is attached changes the custom palette's
            // colors.
            get { return customPaletteCore != null ? customPaletteCore.Colors : colorsCore; }
        }
        [
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never)
        ]
        public SvgColorNotifyList OriginalColors {
            get { return colorsCore; }
        }
        /// <summary>
        /// Maps a color string such as "#ff0000" to this palette's color when DefaultSvgPalette
        /// knows it under a style name, otherwise to the parsed color.
        /// </summary>
        public Color GetColor(string defaultColor) {
            Color val = Color.Empty;
            // A paint reference such as "url(#g)" is not a color and is drawn black.
            if(defaultColor.StartsWith("url"))
                return Color.Black;
            // Parsed results are cached per string, and unparsable strings are cached as
            // Color.Empty because the exception is swallowed.
            if(!convertedColors.TryGetValue(defaultColor, out val)) {
                try {
                    val = ColorTranslator.FromHtml(defaultColor);
                } catch { }
                convertedColors.Add(defaultColor, val);
            }
            string styleName;
            if(DefaultSvgPalette.Colors.TryGetValue(defaultColor, out styleName)) {
                SvgColor svgColor = FindColorByName(styleName);
                if(svgColor != null) {
                    // For a skin-linked entry, the skin's base color supplies RGB and the entry's
                    // opacity sets alpha; for example, opacity 0.5 gives alpha 127.
                    if(!string.IsNullOrEmpty(svgColor.SkinColorId)) {
                        var baseSvgColor = GetBaseSvgColor(svgColor.SkinColorId, false);
                        if (baseSvgColor == null && svgColor.SkinColorId.IsAlternativeColor()) {
                            baseSvgColor = GetBaseSvgColor(GetAltName(svgColor.SkinColorId), false);
                        }
                        return baseSvgColor == null ? svgColor.Value : Color.FromArgb((int)(255 * svgColor.Opacity), baseSvgColor.Value);
                    }
                    return svgColor.Value;
                }
                // The style name is not in this palette, so the parsed color is returned without
                // the disabled transform.
                return val;
            }
            // The gray transform applies only to strings DefaultSvgPalette does not map.
            if(DisabledPalette)
                val = ApplyColorTransform(val, DisabledImageColorMatrix);
            return val;
        }
        /// <summary>
        /// Multiplies the row vector [R, G, B, A, 1] by the 5x5 matrix, scaled by 255 and back,
        /// then clamps each channel to 0..255. With the disabled matrix, opaque red (255, 0, 0)
        /// becomes RGB 151, 151, 151 with alpha 229.
        /// </summary>
        public static Color ApplyColorTransform(Color color, ColorMatrix m) {
            int[] vals = new int[5];
            int[] newVals = new int[4];
            vals[0] = color.R;
            vals[1] = color.G;
            vals[2] = color.B;
            vals[3] = color.A;
            vals[4] = 255;
            for(int col = 0; col < 4; col++) {
                newVals[col] = 0;
                for(int r = 0; r < 5; r++) {
                    newVals[col] += (int)(m[r, col] * 255 * vals[r]);
                }
            }
            int a = Math.Min(Math.Max(((int)newVals[3]) / 255, 0), 255);
            int red = Math.Min(Math.Max(((int)newVals[0]) / 255, 0), 255);
            int green = Math.Min(Math.Max(((int)newVals[1]) / 255, 0), 255);
            int blue = Math.Min(Math.Max(((int)newVals[2]) / 255, 0), 255);
            return Color.FromArgb(a, red, green, blue);
        }
        /// <summary>
        /// The first three columns are equal, so each output RGB channel gets the same weighted sum
        /// plus a constant offset, and the result is gray; alpha is scaled by 0.9.
        /// </summary>
        static ColorMatrix CreateDisabledImageColorMatrix() {
            float[][] matrixItems = new float[][] {     new float[] {0.2125f, 0.2125f, 0.2125f, 0,  0},
                                                        new float[]  {0.2577f, 0.2577f, 0.2577f, 0,  0},
                                                        new float[]  {0.0361f, 0.0361f, 0.0361f, 0, 0},
                                                        new float[]  {0,       0,       0,       0.9f,  0},
                                                        new float[]  {0.38f,   0.38f,   0.38f,   0,  1}
                                                  };
            return new ColorMatrix(matrixItems);
        }
        public static ColorMatrix DisabledImageColorMatrix {
            get {
                // Built once per thread because the backing field is ThreadStatic.
                if(disabledImageColorMatrix == null)
                    disabledImageColorMatrix = CreateDisabledImageColorMatrix();
                return disabledImageColorMatrix;
            }
        }
        public Color GetColor(Color defaultColor) {
            // Alpha is dropped and the hex is lowercased; for example, RGB 30, 144, 255 becomes
            // "#1e90ff", the key form GetColor(string) expects.
            string key = ConvertToHex(defaultColor).ToLowerInvariant();
            return GetColor(key);
        }
        public Color CustomColor {
            get { return customColorCore; }
            set {
                if(customColorCore == value)
                    return;
                customColorCore = value;
                // A non-empty custom color fills HslColor, which turns on tone-delta recoloring
                // and makes base skin colors return CustomColor.
                if(customColorCore.IsEmpty)
                    HslColor = null;
                else
                    HslColor = ColorConverter.FromColor(CustomColor);
                // Only the hash is cleared; cached lookups hold SvgColor entries, not computed
                // colors, so they stay valid.
                hashCode = null;
            }
        }

        /// <summary>
        /// Case-insensitive lookup: first the cache, then the shared enumerator over the effective
        /// list, then, if asked and a custom palette hides them, a full scan of the palette's own
        /// colors.
        /// </summary>
        SvgColor FindColorByInvariantName(string colorName, bool searchInEmbeddedColors = false) {
            SvgColor result = null;
            if(string.IsNullOrEmpty(colorName))
                return result;
            if(invariantNamesCache.TryGetValue(colorName, out result))
                return result;
            result = FindColorsColor(Colors, colorName, InvariantNameEquals);
            if(result == null && CustomPalette != null && searchInEmbeddedColors) {
                result = FindColorsColorSlow(colorsCore, colorName, InvariantNameEquals);
            }
            return result;
        }
        /// <summary>
        /// Case-sensitive counterpart of FindColorByInvariantName that never searches the palette's
        /// own colors behind a custom palette.
        /// </summary>
        SvgColor FindColorByName(string colorName) {
            SvgColor result = null;
            if(string.IsNullOrEmpty(colorName))
                return result;
            if(namesCache.TryGetValue(colorName, out result))
                return result;
            return FindColorsColor(Colors, colorName, NameEquals);
        }
        /// <summary>
        /// Resumes the one enumerator where the last lookup stopped and caches every color it
        /// passes, so a later name that was already passed is found in a cache. The colors argument
        /// is used only when the enumerator is created.
        /// </summary>
        SvgColor FindColorsColor(IEnumerable<SvgColor> colors, string colorName, Func<string, string, bool> match) {
            // Once the list has been walked to its end, every name is cached, so a cache miss
            // means the name is absent until OnResetColors runs.
            if(colorsEnumeratorExceeded)
                return null;
            if(colorsEnumerator == null)
                colorsEnumerator = colors.GetEnumerator();
            while(colorsEnumerator.MoveNext()) {
                var color = colorsEnumerator.Current;
                var coResult = color;
                var name = color.Name;
                OnColorsColor(color, name);
                // Returns on the first match, leaving later colors unvisited and uncached for the
                // next call.
                if(match(colorName, name))
                    return coResult;
            }
            colorsEnumeratorExceeded = true;
            colorsEnumerator.Dispose();
            return null;
        }
        /// <summary>
        /// Stateless full scan; it fills the caches only when it walks the effective list, so the
        /// hidden own list never pollutes them.
        /// </summary>
        SvgColor FindColorsColorSlow(IEnumerable<SvgColor> colors, string colorName, Func<string, string, bool> match) {
            foreach(var color in colors) {
                if(colors == Colors)
                    OnColorsColor(color, color.Name);
                if(match(colorName, color.Name))
                    return color;
            }
            return null;
        }

        /// <summary>
        /// The first color with a given name wins in both caches; the invariant cache also keeps
        /// only the first of names that differ only in case.
        /// </summary>
        void OnColorsColor(SvgColor color, string colorName) {
            if(!invariantNamesCache.ContainsKey(colorName))
                invariantNamesCache.Add(colorName, color);
            if(!namesCache.ContainsKey(colorName))
                namesCache.Add(colorName, color);
        }

        /// <summary>
        /// Must run whenever Colors changes; otherwise the old enumerator and cached entries would
        /// keep serving the previous list.
        /// </summary>
        void OnResetColors() {
            if(colorsEnumerator != null) colorsEnumerator.Dispose();
            colorsEnumerator = null;
            colorsEnumeratorExceeded = false;
            invariantNamesCache.Clear();
            namesCache.Clear();
        }

        public Color GetColorByStyleName(string styleName, string defaultColor, object tag = null) {
            SvgGradient gradient = null;
            return GetColorByStyleName(styleName, defaultColor, out gradient, tag);
        }
        /// <summary>
        /// Order of resolution: the base skin color for the tag, then for the style name, with
        /// alternative-name fallback. Next this palette's own entry, then that base color, then the
        /// default hex for the style, then a skin system color, and last GetColor(defaultColor).
        /// </summary>
        public Color GetColorByStyleName(string styleName, string defaultColor, out SvgGradient gradient, object tag = null) {
            gradient = null;
            if(!string.IsNullOrEmpty(styleName) || tag != null) {
                // The tag's text takes precedence over the style name in every lookup below.
                string tagString = tag != null ? tag.ToString() : string.Empty;
                var baseColor = GetBaseSvgColor(tagString) ?? GetBaseSvgColor(styleName);
                string colorName = string.Empty;
                if (baseColor == null) {
                    if (tagString.IsAlternativeColor() || styleName.IsAlternativeColor()) {
                        colorName = GetAltName(tagString.IsAlternativeColor() ? tagString : styleName);
                        baseColor = GetBaseSvgColor(colorName);
                    }
                }
                // colorName stays empty unless an alternative name was derived, and an empty name
                // finds nothing.
                SvgColor result = FindColorByInvariantName(tagString) ?? FindColorByInvariantName(styleName) ?? FindColorByInvariantName(colorName) ;
                if(result != null) {
                    // With a custom color set, tone-delta entries derive from it and keep their
                    // own gradient unchanged.
                    if(result.UseToneDelta && HslColor != null) {
                        gradient = result.Gradient;
                        return CalcToneDeltaColor(result.ToneDelta, CustomColor, HslColor);
                    }
                    // Only this lookup searches embedded and template colors, because
                    // searchInEmbeddedColors is true.
                    var baseSkinColor = GetBaseSvgColor(result.SkinColorId, true);
                    if (baseSkinColor == null && result.SkinColorId.IsAlternativeColor()) {
                        colorName = GetAltName(result.SkinColorId);
                        baseSkinColor = GetBaseSvgColor(colorName);
                    }
                    if(result.Value.IsSystemColor && !Skin.IsDXSkinColor(result.Value)) {
                        // System colors from this set come from the skin when there is one.
                        if(CommonColors.IsDXSystemColor(result.Value)) {
                            Skin commonSkin = GetCommonSkin != null ? GetCommonSkin() : null;
                            return commonSkin == null ? result.Value : commonSkin.GetSystemColor(result.Value);
                        }
                        if(result.Value.IsKnownColor && result.Value.ToKnownColor() == 0)
                            return baseSkinColor == null ? result.Value : Color.FromArgb((int)(255 * result.Opacity), baseSkinColor.Value);
                    }
                    // Rebuilds the gradient at the entry's rotation angle, using stops from the
                    // base color when one was found.
                    gradient = UpdateGradient(result, baseSkinColor);
                    // The base color supplies RGB and the entry's opacity gives alpha; for
                    // example, opacity 0.8 gives alpha 204.
                    return baseSkinColor == null ? result.Value : Color.FromArgb((int)(255 * result.Opacity), baseSkinColor.Value);
                }
                if(baseColor != null) {
                    gradient = baseColor.Gradient;
                    // A custom color replaces the base skin color entirely.
                    return this.HslColor != null ? this.CustomColor : baseColor.Value;
                }
                string hexValue = DefaultSvgPalette.GetHexColor(styleName);
                if(!string.IsNullOrEmpty(hexValue)) {
                    Color color = ColorTranslator.FromHtml(hexValue);
                    // Hex defaults are grayed for a disabled palette, the same way as in GetColor.
                    if(DisabledPalette)
                        color = ApplyColorTransform(color, DisabledImageColorMatrix);
                    return color;
                }
                // A system color is used only through a skin; without one, resolution falls
                // through to defaultColor.
                Color systemColor = CommonColors.GetSystemColor(styleName);
                if(!systemColor.IsEmpty) {
                    Skin commonSkin = GetCommonSkin != null ? GetCommonSkin() : null;
                    if(commonSkin != null)
                        return commonSkin.GetSystemColor(systemColor);
                }
            }
            return GetColor(defaultColor);
        }
        /// <summary>
        /// Moves the custom color's lightness by a fraction of the distance to the limit. For
        /// lightness 0.4, delta 0.5 gives 0.4 + 0.6 * 0.5 = 0.7 and delta -0.5 gives 0.4 - 0.2 =
        /// 0.2; alpha always comes from the custom color.
        /// </summary>
        static Color CalcToneDeltaColor(double toneDelta, Color customColor, HueSatLight hslColor) {
            if(toneDelta == 0.0)
                return customColor;
            if(SkinElementCustomColorizer.GetColorContrastMode() == ContrastColorMode.CalculatedFromSkinElement) {
                // A nested call made while AdjustToneDelta runs skips this branch and uses the
                // plain HSL path.
                if(!lockColorCalculation) {
                    lockColorCalculation = true;
                    toneDelta = ContrastColor.AdjustToneDelta(toneDelta, customColor);
                    lockColorCalculation = false;
                    HueSatPerceivedBrightness hspb = new HueSatPerceivedBrightness(customColor);
                    if(toneDelta > 0.0) {
                        double percentMax = 1 - hspb.PerceivedBrightness;
                        hspb.PerceivedBrightness += percentMax * toneDelta;
                    } else {
                        hspb.PerceivedBrightness += hspb.PerceivedBrightness * toneDelta;
                    }
                    Color c = hspb.ToColor();
                    // If the brightness conversion yields Color.Empty, the HSL path below runs
                    // with the already adjusted delta.
                    if(c != Color.Empty)
                        return Color.FromArgb((int)customColor.A, c);
                }
            }
            // Copies the palette's cached HslColor so that changing the lightness does not change
            // it.
            HueSatLight newHsl = new HueSatLight() { Hue = hslColor.Hue, Saturation = hslColor.Saturation, Lightness = hslColor.Lightness };
            if(toneDelta > 0.0) {
                //max lightness = 1.0
                double percentMax = 1 - newHsl.Lightness;
                newHsl.Lightness += percentMax * toneDelta;
            }
            else {
                //min lightness = 0.0
                newHsl.Lightness += newHsl.Lightness * toneDelta;
            }
            return Color.FromArgb((int)customColor.A, ColorConverter.FromHueSatLight(newHsl));
        }
        /// <summary>
        /// Takes the base skin color's gradient when there is one, otherwise the entry's own, and
        /// returns null when neither has one. The stops are deep-copied into a new gradient
        /// oriented by the entry's RotationAngle.
        /// </summary>
        SvgGradient UpdateGradient(SvgColor svgColor, SvgColor baseSkinSvgColor) {
            var gradient = baseSkinSvgColor == null ? svgColor.Gradient : baseSkinSvgColor.Gradient;
            if(gradient == null)
                return null;
            if(svgColor == null)
                return gradient;
            SvgGradient result = CreateGradient(svgColor.RotationAngle);
            foreach(SvgGradientStop stop in gradient.Stops)
                result.AddElement(stop.DeepCopy());
            return result;
        }
        SvgGradient CreateGradient(int angle) {
            // delta = round(tan(30°) * 0.5 * 100) = round(28.87) = 29, so a 30-degree gradient
            // runs between 79% and 21%.
            int delta = (int)Math.Round(Math.Tan(Math.PI / 6) * 0.5 * 100); ;
            switch(angle) {
                case 0:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, null, null, null, null);
                case 30:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 50 + delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 - delta));
                case -30:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 50 - delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 + delta));
                case -60:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 50 + delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 - delta), new SvgUnit(SvgUnitType.Percentage, 0));
                case 60:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 50 - delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 + delta), new SvgUnit(SvgUnitType.Percentage, 0));
                case 120:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 50 + delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 - delta), new SvgUnit(SvgUnitType.Percentage, 0));
                case 150:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 50 - delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 + delta));
                case 90:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0));
                case 180:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0));
                case -45:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 100));
                case 135:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0));
                case 45:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 0));
                case -135:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 100));
                case -90:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 100));
                case -120:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 50 - delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 + delta), new SvgUnit(SvgUnitType.Percentage, 0));
                case -150:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, new SvgUnit(SvgUnitType.Percentage, 0), new SvgUnit(SvgUnitType.Percentage, 50 + delta), new SvgUnit(SvgUnitType.Percentage, 100), new SvgUnit(SvgUnitType.Percentage, 50 - delta));
                // Any angle not listed, like 0, gets a gradient with null coordinates.
                default:
                    return SvgLinearGradient.Create(SvgCoordinateUnits.UserSpaceOnUse, SvgGradientSpreadMethod.Pad, null, null, null, null);
            }
        }
        /// <summary>
        /// Finds a name in the skin's default palette without regard to case. An entry linked by
        /// SkinColorId is replaced by an unnamed color taken from the skin's Colors when that color
        /// is not empty. Embedded colors, BaseSkinColorId chains and the container's template skin
        /// are searched only when searchInEmbeddedColors is set.
        /// </summary>
        protected virtual SvgColor GetBaseSvgColor(string name, bool searchInEmbeddedColors = false) {
            if(string.IsNullOrEmpty(name))
                return null;
            Skin commonSkin = GetCommonSkin != null ? GetCommonSkin() : null;
            if(commonSkin == null) return null;
            SvgPalette svgPalette = commonSkin.SvgPalettes[Skin.DefaultSkinPaletteName];
            if(svgPalette == null) return null;
            SvgColor result = svgPalette.FindColorByInvariantName(name);
            if(result != null && !string.IsNullOrEmpty(result.SkinColorId)) {
                Color color = commonSkin.Colors.GetColor(result.SkinColorId, Color.Empty);
                if(!color.IsEmpty)
                    return new SvgColor(string.Empty, color);
            }
            if(result == null && searchInEmbeddedColors) {
                // A second search that also scans the default palette's own colors behind its
                // custom palette, except for alternative names.
                result = svgPalette.FindColorByInvariantName(name, !name.IsAlternativeColor());
                if(result != null && !string.IsNullOrEmpty(result.BaseSkinColorId))
                    return GetBaseSvgColor(result.BaseSkinColorId);
                // Only a non-embedded container that names a template falls back to the template
                // skin.
                if (commonSkin.Container != null && !commonSkin.Container.IsEmbedded && !string.IsNullOrEmpty(commonSkin.Container.Template)) {
                    Skin templateSkin = SkinManager.Default.GetSkin(SkinProductId.Common, commonSkin.Container.Template);
                    if (templateSkin.SvgPalettes[Skin.DefaultSkinPaletteName] != null && !name.IsAlternativeColor()) {
                        SvgColor templateResult = templateSkin.SvgPalettes[Skin.DefaultSkinPaletteName].GetBaseSvgColor(name, searchInEmbeddedColors);
                        // A template result that has a base link is resolved against this
                        // palette's skin; otherwise the template result is returned.
                        return templateResult == null ? null : !string.IsNullOrEmpty(templateResult.BaseSkinColorId) ? GetBaseSvgColor(templateResult.BaseSkinColorId) : templateResult;
                    }
                    // The template skin's Colors resolve the name when the template palette is
                    // missing or the name is alternative.
                    Color color = templateSkin.Colors.GetColor(name, Color.Empty);
                    if(!color.IsEmpty)
                        return new SvgColor(string.Empty, color);
                }
            }
            return result;
        }
        /// <summary>
        /// Exact lookup by style name, then by the style DefaultSvgPalette maps defaultColor to;
        /// null when neither is found.
        /// </summary>
        public SvgColor GetSvgColor(string styleName, string defaultColor) {
            if(!string.IsNullOrEmpty(styleName)) {
                SvgColor result = FindColorByName(styleName);
                if(result != null)
                    return result;
            }
            Color val = Color.Empty;
            try {
                ColorTranslator.FromHtml(defaultColor);
            } catch { }
            string temp;
            if(DefaultSvgPalette.Colors.TryGetValue(defaultColor, out temp))
                return FindColorByName(temp);
            return null;
        }
        static string ConvertToHex(Color color) {
            // Uppercase hex digits; GetColor(Color) lowercases them.
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        #region ISvgPaletteProvider Members
        ISvgPaletteProvider ISvgPaletteProvider.Clone() {
            return Clone();
        }

        bool ISvgPaletteProvider.Equals(ISvgPaletteProvider provider) {
            // A provider that is not an SvgPalette becomes null and so compares unequal.
            return EqualsCore(this, provider as SvgPalette);
        }

        bool ISvgPaletteProviderExt.Disabled { get { return DisabledPalette; } }
        #endregion

        /// <summary>
        /// Copies the effective opacity, the skin provider and the flags, and deep-copies only the
        /// palette's own colors. The custom palette, custom color and event subscribers are not
        /// carried over.
        /// </summary>
        public SvgPalette Clone() {
            SvgPalette result = new SvgPalette();
            result.opacityCore = this.Opacity;
            result.useDefaultOpacityCore = this.UseDefaultOpacity;
            result.getCommonSkinCore = this.GetCommonSkin;
            result.DisabledPalette = DisabledPalette;
            result.Full = Full;
            foreach(SvgColor color in this.colorsCore) {
                result.Colors.Add(new SvgColor(color));
            }
            result.hashCode = null;
            return result;
        }

        /// <summary>
        /// Both checks read the effective values, which include an attached custom palette.
        /// </summary>
        public bool ShouldSerialize() { return this.Colors.Count > 0 || Opacity < 1.0; }

        Color customColorCore;
        /// <summary>
        /// One enumerator shared by case-sensitive and case-insensitive lookups; each pass fills
        /// both caches.
        /// </summary>
        IEnumerator<SvgColor> colorsEnumerator;
        bool colorsEnumeratorExceeded;
        /// <summary>
        /// Null when CustomColor is empty; the tone-delta and base-color paths test it.
        /// </summary>
        HueSatLight HslColor;
        /// <summary>
        /// Never cleared, since a string always parses to the same color.
        /// </summary>
        readonly Dictionary<string, Color> convertedColors = new Dictionary<string, Color>();
        /// <summary>
        /// Case-insensitive keys, matching InvariantNameEquals.
        /// </summary>
        readonly Dictionary<string, SvgColor> invariantNamesCache = new Dictionary<string, SvgColor>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Default string comparer, so keys are ordinal and case-sensitive, matching NameEquals.
        /// </summary>
        readonly Dictionary<string, SvgColor> namesCache = new Dictionary<string, SvgColor>();

        static readonly Func<string, string, bool> InvariantNameEquals = (string colorName, string x) => StringComparer.InvariantCultureIgnoreCase.Equals(colorName, x);
        /// <summary>
        /// Callers reject null or empty names first, so colorName is never null here.
        /// </summary>
        static readonly Func<string, string, bool> NameEquals = (string colorName, string x) => colorName.Equals(x);

    }
}
