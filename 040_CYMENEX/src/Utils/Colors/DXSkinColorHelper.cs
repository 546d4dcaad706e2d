/*
 * Resolves colors whose name starts with '@' against a skin and returns any other color unchanged.
 * The name after the '@' is looked up in this order: the common skin's color table, then (for
 * Hyperlink) the editors skin's hyperlink text color, then the skin's HTML colors, then the SVG
 * palette for the normal state. The first hit wins, and the input color is returned when nothing
 * matches. The opacity overloads apply the given alpha to the result but consult only the first
 * two sources.
 */
using System;
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Svg;

namespace CYMENEX.Utils.Colors
{
    public class DXSkinColorHelper
    {
        /// <summary>
        /// lookAndFeel is read only for skin colors, and its active skin name then drives the
        /// lookup.
        /// </summary>
        public static Color GetDXSkinColor(Color color, UserLookAndFeel lookAndFeel)
        {
            if (!IsDXSkinColor(color))
                return color;
            return GetDXSkinColor(color, lookAndFeel.ActiveSkinName, lookAndFeel.ActiveSvgPaletteName);
        }

        /// <summary>
        /// Colors built from ARGB values are not named colors, so only colors created by name can
        /// qualify.
        /// </summary>
        private static bool IsDXSkinColor(Color color)
        {
            return color.IsNamedColor &&
                   color.Name.StartsWith("@", StringComparison.Ordinal);
        }

        public static Color GetDXSkinColor(Color color, string skinName, string activePaletteName = "")
        {
            // With no skin to search, even a skin color is returned as given.
            if (string.IsNullOrEmpty(skinName))
                return color;
            if (!IsDXSkinColor(color))
                return color;
            string colorName = color.Name.TrimStart('@');
            return GetDxSkinColorCore(color, skinName, colorName);
        }

        static Color GetDxSkinColorCore(Color color, string skinName, string colorName)
        {
            ISkinProvider provider = SkinProviderHelper.GetSkinProvider(skinName);
            Skin skin = CommonSkins.GetSkin(provider);
            if (skin != null && skin.Colors != null && skin.Colors.Contains(colorName))
                return skin.Colors.GetColor(colorName);

            if (string.Equals("Hyperlink", colorName, StringComparison.Ordinal))
            {
                Skin editorsSkin = EditorsSkins.GetSkin(provider);
                if (editorsSkin != null && editorsSkin.Colors.Contains(EditorsSkins.SkinHyperlinkTextColor))
                {
                    return editorsSkin.Colors.GetColor(EditorsSkins.SkinHyperlinkTextColor);
                }
            }

            Color htmlColor = skin != null ? skin.GetHtmlColor(provider, colorName) : Color.Empty;
            if (!htmlColor.IsEmpty)
            {
                return htmlColor;
            }

            ISvgPaletteProvider paletteProvider = SvgPaletteHelper.GetSvgPalette(provider, ObjectState.Normal);
            if (paletteProvider != null)
            {
                // The color name is passed as both style-name arguments.
                htmlColor = paletteProvider.GetColorByStyleName(colorName, colorName, null);
                if (!htmlColor.IsEmpty)
                {
                    return htmlColor;
                }
            }

            return color;
        }

        /// <summary>
        /// Runs the same chain for callers that already hold a provider, but without the HTML color
        /// step. A name found only among HTML colors therefore returns the input color here.
        /// </summary>
        internal static Color GetDxSkinColorCore(ISkinProvider skinProvider, Color color, string colorName)
        {
            Skin skin = CommonSkins.GetSkin(skinProvider);
            if (skin != null && skin.Colors != null && skin.Colors.Contains(colorName))
                return skin.Colors.GetColor(colorName);

            if (string.Equals("Hyperlink", colorName, StringComparison.Ordinal))
            {
                Skin editorsSkin = EditorsSkins.GetSkin(skinProvider);
                if (editorsSkin != null && editorsSkin.Colors.Contains(EditorsSkins.SkinHyperlinkTextColor))
                {
                    return editorsSkin.Colors.GetColor(EditorsSkins.SkinHyperlinkTextColor);
                }
            }

            ISvgPaletteProvider paletteProvider = SvgPaletteHelper.GetSvgPalette(skinProvider, ObjectState.Normal);
            if (paletteProvider != null)
            {
                Color htmlColor = paletteProvider.GetColorByStyleName(colorName, colorName, null);
                if (!htmlColor.IsEmpty)
                {
                    return htmlColor;
                }
            }

            return color;
        }

        public static Color GetDXSkinColor(Color color, int opacity, UserLookAndFeel lookAndFeel)
        {
            // Color.FromArgb(int, Color) keeps the RGB and replaces alpha; it throws when opacity
            // is outside 0 to 255.
            if (!IsDXSkinColor(color))
                return Color.FromArgb(opacity, color);
            return GetDXSkinColor(color, opacity, lookAndFeel.ActiveSkinName, lookAndFeel.ActiveSvgPaletteName);
        }

        /// <summary>
        /// Uses Skin.IsDXSkinColor rather than the private name check, and stops after the color
        /// table and the Hyperlink case. An unresolved name returns the input with the given alpha;
        /// for example, opacity 128 on an unmatched color keeps its RGB at alpha 128.
        /// </summary>
        public static Color GetDXSkinColor(Color color, int opacity, string skinName, string activePaletteName = "")
        {
            if (!string.IsNullOrEmpty(skinName) && Skin.IsDXSkinColor(color))
            {
                string colorName = color.Name.TrimStart('@');
                Skin skin = CommonSkins.GetSkin(SkinProviderHelper.GetSkinProvider(skinName));
                if (skin != null && skin.Colors != null && skin.Colors.Contains(colorName))
                    return Color.FromArgb(opacity, skin.Colors.GetColor(colorName));

                if (string.Equals("Hyperlink", colorName, StringComparison.Ordinal))
                {
                    Skin editorsSkin = EditorsSkins.GetSkin(SkinProviderHelper.GetSkinProvider(skinName));
                    if (editorsSkin != null && editorsSkin.Colors.Contains(EditorsSkins.SkinHyperlinkTextColor))
                    {
                        return Color.FromArgb(opacity, editorsSkin.Colors.GetColor(EditorsSkins.SkinHyperlinkTextColor));
                    }
                }
            }
            return Color.FromArgb(opacity, color);
        }
    }
}
