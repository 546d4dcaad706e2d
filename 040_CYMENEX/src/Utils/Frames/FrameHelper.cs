/*
 * Decides whether a skin counts as dark and whether an assembly came from Visual Basic. The dark
 * check first reads the skin's default SVG palette. If that palette yields a usable color, the
 * color's brightness decides the answer. Otherwise it falls back to a fixed list of skin names
 * plus any names registered at runtime. The Rules reason then clears three of those listed names.
 * The language check scans every loadable type for the two module attributes the VB compiler
 * emits.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Skins.Svg;
using CYMENEX.Utils.Svg;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CYMENEX.Utils.Frames {
	/// <summary>
	/// Accumulates measured parts of a note panel; the frame width is counted twice, once per side.
	/// Example: width 1, caption height 10 and substrate height 5 give BorderHeight 17.
	/// </summary>
	class NotePanelSizes {
		int width;
		int textHeight;
		int captionBorderHeight;
		int captionBorderWidth;
		int substrateBorderHeight;
		int substrateBorderWidth;
		public NotePanelSizes(int width) {
			this.width = width;
			textHeight = captionBorderHeight = captionBorderWidth = substrateBorderHeight = substrateBorderWidth = 0;
		}
		public int TextHeight { get => textHeight; set => textHeight = value; }
		public int CaptionBorderHeight { get => captionBorderHeight; set => captionBorderHeight = value; }
		public int CaptionBorderWidth { get => captionBorderWidth; set => captionBorderWidth = value; }
		public int SubstrateBorderHeight { get => substrateBorderHeight; set => substrateBorderHeight = value; }
		public int SubstrateBorderWidth { get => substrateBorderWidth; set => substrateBorderWidth = value; }
		public int BorderHeight => CaptionBorderHeight + SubstrateBorderHeight + width * 2;
		public int BorderWidth => CaptionBorderWidth + SubstrateBorderWidth + width * 2;
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class FrameHelper {
		/// <summary>
		/// Created lazily by the first registration, so null means none were added; it is static
		/// and shared by all callers, and duplicate names are kept.
		/// </summary>
		static List<string> darkCustomSkins;
		public static void AddDarkCustomSkin(string name) {
			if (darkCustomSkins == null)
				darkCustomSkins = new List<string>();
			darkCustomSkins.Add(name);
		}
		/// <summary>
		/// Any style other than a skin is never dark.
		/// </summary>
		public static bool IsDarkSkin(UserLookAndFeel lf) {
			if (lf.ActiveStyle != ActiveLookAndFeelStyle.Skin)
				return false;
			return IsDarkSkin(lf.ActiveSkinName);
		}
		/// <summary>
		/// isSvgSkin is true only when a palette color was found, telling the caller to trust this
		/// result over the name list.
		/// </summary>
		static bool IsDarkSvgSkin(string skinName, out bool isSvgSkin) {
			isSvgSkin = false;
			SvgPalette svgPalette = CommonSkins.GetSkin(SkinProviderHelper.GetSkinProvider(skinName)).SvgPalettes[Skin.DefaultSkinPaletteName];
			if (svgPalette == null)
				return false;
			SvgColor color = svgPalette["Paint High"] ?? svgPalette["Edit Background 0"];
			if (color == null) return false;
			isSvgSkin = true;
			// Dark only if all three channels are below 120: (30,30,30) is dark, while (200,40,40)
			// is not because R is at least 120.
			return color.Value.R < 120 && color.Value.G < 120 && color.Value.B < 120;
		}
		public static bool IsDarkSkin(UserLookAndFeel lf, SkinDefinitionReason reason) {
			if (lf.ActiveStyle != ActiveLookAndFeelStyle.Skin)
				return false;
			return IsDarkSkin(lf.ActiveSkinName, reason);
		}
		public static bool IsDarkSkin(string skinName) {
			return IsDarkSkin(skinName, SkinDefinitionReason.Default);
		}
		public static bool IsDarkSkin(string skinName, SkinDefinitionReason reason) {
			bool isSvgSkin = false;
			bool isDarkSvgSkin = IsDarkSvgSkin(skinName, out isSvgSkin);
			if (isSvgSkin) return isDarkSvgSkin;
			// Wrapping both the list and the name in semicolons matches whole names only, so
			// "Sharp" does not hit inside "Sharp Plus"; null or empty names never match.
			bool isDark = !string.IsNullOrEmpty(skinName) && ";Darkroom;High Contrast;Sharp;Sharp Plus;Pumpkin;Dark Side;Office 2010 Black;CYMENEX Dark Style;Blueprint;Metropolis Dark;Visual Studio 2013 Dark;Office 2016 Dark;Office 2016 Black;".Contains(";" + skinName + ";");
			if (!isDark && darkCustomSkins != null)
				isDark = darkCustomSkins.Contains(skinName);
			// With the Rules reason, these three listed names are treated as not dark; this is
			// reached only on the name-list path, so SVG results are unaffected.
			if (isDark && reason == SkinDefinitionReason.Rules) isDark = isDark && !"Office 2010 Black".Equals(skinName) && !"Sharp".Equals(skinName) &&
						!"Office 2016 Dark".Equals(skinName);
			return isDark;
		}
		public enum SkinDefinitionReason {
			Default,
			Rules,
		}
		public enum Language {
			CS,
			VB,
		}
		/// <summary>
		/// A null assembly is treated as C#.
		/// </summary>
		public static Language GetLanguage(Assembly asm) {
			if (asm == null)
				return Language.CS;
			foreach (Type t in GetTypesSafe(asm))
				if (IsVBSpecificType(t))
					return Language.VB;
			return Language.CS;
		}
		static Type[] GetTypesSafe(Assembly asm) {
			// On partial load failure the exception's Types array holds null for each type that
			// failed; IsVBSpecificType skips those.
			try { return asm.GetTypes(); }
			catch (ReflectionTypeLoadException ex) { return ex.Types; }
		}
		static bool IsVBSpecificType(Type type) {
			if (type == null)
				return false;
			foreach (Attribute attribute in Attribute.GetCustomAttributes(type))
				if (IsVBSpecificAttribute(attribute))
					return true;
			return false;
		}
		static bool IsVBSpecificAttribute(Attribute attribute) {
			// Only the simple type name is compared, so an attribute with either name matches
			// whatever namespace it is in.
			string typeName = attribute?.GetType().Name;
			return typeName == "HideModuleNameAttribute" || typeName == "StandardModuleAttribute";
		}
	}
}
