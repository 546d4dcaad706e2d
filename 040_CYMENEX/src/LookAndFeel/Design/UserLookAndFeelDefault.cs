/*
 * Provides the application-wide default look-and-feel and keeps it in step with Windows settings:
 * dark app mode, the accent color and high-contrast mode, plus design-time skin selection. A
 * UserPreferenceChanged handler, attached with the first subscriber and removed with the last,
 * sends each preference category to its check. Each check that changes the skin swaps in a skin or
 * SVG palette and then raises OnStyleChanged with a reason-specific argument. The OnStyleChanged
 * override re-runs the app-mode, accent and high-contrast checks under a reentrancy counter, so
 * nested style changes do not recurse. Accent colors go through a static cache of per-skin,
 * per-palette helpers; each keeps an untouched copy of its palette and recolors a fixed set of
 * named colors from that copy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.WXPaint;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using Microsoft.Win32;
using System.Linq;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Helpers;
using System.Collections.Generic;
using CYMENEX.LookAndFeel.Helpers;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.LookAndFeel.Design {
	public class UserLookAndFeelDefault : UserLookAndFeel {
		/// <summary>
		/// Tri-state caches for registry-backed flags: null means not read yet, and the
		/// EnableDesignTimeFormSkin and DesignTimeUserSkin properties fill them on first access.
		/// </summary>
		internal static bool? enableDesignTimeFormSkin = null;
		internal static bool? designTimeUserSkin = null;
		/// <summary>
		/// Null until DefaultDesignTimeLookAndFeel first reads the registry setting; the getter
		/// reads again on every access while the stored value is still null.
		/// </summary>
		private static string defaultDesignTimeLookAndFeel = null;
		const string deprecationNoticeArticleLink = "winforms-deprecate-classic-visual-styles.aspx";
		/// <summary>
		/// The only reader in this class is SystemColorsTrackingEnabled, which decides whether
		/// Color preference changes refresh the system-color-dependent painters.
		/// </summary>
		[Obsolete("Due to the deprecation of classic visual styles, CYMENEX controls no longer track system color changes. See this announcement for more information: " + deprecationNoticeArticleLink + ".")]
		public static DefaultBoolean TrackSystemColors = DefaultBoolean.Default;

		/// <summary>
		/// Skins whose SVG palettes receive accent recoloring.
		/// CreateAccentColorizationPaletteHelper maps each name to a helper type. Although this is
		/// an instance field, it decides which entries go into the static accentPalettes
		/// dictionary.
		/// </summary>
		string[] accentColorSupportedSkinStyles = {
			SkinStyle.Office2019Colorful,
			SkinStyle.Office2019DarkGray,
			SkinStyle.Office2019Black,
			SkinStyle.Office2019White,
			SkinStyle.Basic,
			SkinStyle.WXI,
			SkinStyle.Bezier
		};
		/// <summary>
		/// Last Windows dark-mode value seen while tracking is on; null when tracking is off or
		/// nothing has been read yet. Keeping it lets CheckWindowsAppMode skip the skin update when
		/// a preference event repeats the same value.
		/// </summary>
		private static bool? isDarkModeAppMode = null;
		/// <summary>
		/// Static accent colors shared by every instance. Color.Empty means no accent, and
		/// CheckWindowAccentColorForActiveSkin does nothing while the first one is empty. Only the
		/// Bezier helper reads the second color, for its key colors.
		/// </summary>
		static Color currentAccentColor = Color.Empty;
		static Color currentAccentColor2 = Color.Empty;
		/// <summary>
		/// Does nothing before Windows 10 build 1903. With shouldNotify set, it raises an app-mode
		/// notification before the check, whatever the check then finds. Turning tracking off
		/// clears the cached value, so the next check with tracking on always re-applies the skin.
		/// </summary>
		internal void CheckWindowsAppMode(bool shouldNotify = false) {
			if(!WindowsVersionProvider.IsWindows10Build1903OrHigher)
				return;

			if(shouldNotify) {
				using(LookAndFeelChangedEventArgs args = LookAndFeelChangedEventArgs.WindowsAppModeChanged.Init()) {
					OnStyleChanged(args);
				}
			}
			if(CYMENEX.XtraEditors.WindowsFormsSettings.TrackWindowsAppMode != CYMENEX.Utils.DefaultBoolean.True) {
				isDarkModeAppMode = null;
			} else {
				var shouldAppsUseDarkMode = CYMENEX.Data.Utils.Registry.DXSystemSettings.ShouldAppsUseDarkMode();
				if(isDarkModeAppMode == shouldAppsUseDarkMode)
					return;
				isDarkModeAppMode = shouldAppsUseDarkMode;
				CheckTrackWindowAppModeForActiveSkin();
			}
		}
		/// <summary>
		/// Only three SVG skins react to app mode, and each has its own dark palette. While
		/// isDarkModeAppMode is null, nothing is tracked, so the active palette is left alone.
		/// </summary>
		internal void CheckTrackWindowAppModeForActiveSkin() {
			if(!isDarkModeAppMode.HasValue)
				return;
			if(UserLookAndFeel.Default.ActiveSkinName == SkinStyle.WXI)
				CheckTrackWindowAppModeCore(isDarkModeAppMode.Value, (string)SkinSvgPalette.WXI.Darkness);
			if(UserLookAndFeel.Default.ActiveSkinName == SkinStyle.Basic)
				CheckTrackWindowAppModeCore(isDarkModeAppMode.Value, (string)SkinSvgPalette.DefaultSkin.BlueDark);
			if(UserLookAndFeel.Default.ActiveSkinName == SkinStyle.Bezier)
				CheckTrackWindowAppModeCore(isDarkModeAppMode.Value, (string)SkinSvgPalette.Bezier.ArtHouse);
		}
		/// <summary>
		/// Chooses the target palette. With no active palette (the skin default), it switches only
		/// when the system is dark. With a named palette, it tests that palette's darkness and
		/// moves to the dark palette or back to the default when the two disagree. Example: active
		/// skin WXI, empty palette, system dark sets currentPalette to the WXI dark palette and
		/// SetSkinStyle runs; with the system light, currentPalette stays empty and the method
		/// returns.
		/// </summary>
		void CheckTrackWindowAppModeCore(bool shouldSystemUseDarkMode, string darkSvgPaletteName) {
			var currentPalette = ActiveSvgPaletteName;
			if(string.IsNullOrEmpty(ActiveSvgPaletteName)) {
				if(shouldSystemUseDarkMode)
					currentPalette = darkSvgPaletteName;
			} else {
				var skin = CYMENEX.Skins.CommonSkins.GetSkin(SkinProviderHelper.GetSkinProvider(UserLookAndFeel.Default.ActiveSkinName));
				// A non-empty active palette name is looked up among the skin's custom palettes,
				// not its built-in ones.
				var isCurrentPaletteDark = SvgPaletteHelper.IsDarkPalette(skin.CustomSvgPalettes[ActiveSvgPaletteName]);
				if(isCurrentPaletteDark != shouldSystemUseDarkMode)
					currentPalette = shouldSystemUseDarkMode ? darkSvgPaletteName : CYMENEX.Skins.Skin.DefaultSkinPaletteName;
			}
			// An empty active name and the default palette name both mean the default palette, so
			// either match means nothing changes.
			if(currentPalette == ActiveSvgPaletteName
				|| ((currentPalette == CYMENEX.Skins.Skin.DefaultSkinPaletteName) && string.IsNullOrEmpty(ActiveSvgPaletteName)))
				return;
			using(LookAndFeelChangedEventArgs args = LookAndFeelChangedEventArgs.WindowsAppModeChanged.Init()) {
				// The forced-change flag is saved and restored rather than set to false, so an
				// outer forced change is not cut short. InStyleChanged is true only while
				// SetSkinStyle runs and is cleared before the single OnStyleChanged call that
				// carries the app-mode reason.
				var oldFlag = LookAndFeelHelper.IsForcedLookAndFeelChange;
				LookAndFeelHelper.IsForcedLookAndFeelChange = true;
				InStyleChanged = true;
				SetSkinStyle(UserLookAndFeel.Default.ActiveSkinName, currentPalette);
				InStyleChanged = false;
				OnStyleChanged(args);
				LookAndFeelHelper.IsForcedLookAndFeelChange = oldFlag;
			}
		}

		/// <summary>
		/// With tracking off, it re-applies the stored colors. SetAccentColor returns early when
		/// nothing differs, so this is then a no-op. With tracking on, the OS accent color replaces
		/// only the first color and the second is kept.
		/// </summary>
		internal void CheckTrackWindowsAccentColor(bool shouldNotify = false) {
			if(shouldNotify) {
				using(LookAndFeelChangedEventArgs args = LookAndFeelChangedEventArgs.AccentColorChanged.Init()) {
					OnStyleChanged(args);
				}
			}
			if(CYMENEX.XtraEditors.WindowsFormsSettings.TrackWindowsAccentColor != CYMENEX.Utils.DefaultBoolean.True) {
				SetAccentColor(currentAccentColor, currentAccentColor2);
			} else {
				SetAccentColor(CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetWindowsAccentColor(), currentAccentColor2);
			}
		}
		/// <summary>
		/// Runs after a style change. Passing false raises the palette change only if it was not
		/// already raised since the last ApplyAccentColor, so switching between supported skins
		/// repaints each palette once.
		/// </summary>
		internal void CheckWindowAccentColorForActiveSkin() {
			if(currentAccentColor == Color.Empty)
				return;
			var skinName = ActiveSkinName;
			if(accentColorSupportedSkinStyles.Contains(skinName))
				RaisePaletteChangeIfNeed(false);
		}
		internal void SetAccentColor(Color accentColor) {
			SetAccentColor(accentColor, currentAccentColor2);
		}
		internal void SetAccentColor2(Color accentColor2) {
			SetAccentColor(currentAccentColor, accentColor2);
		}
		/// <summary>
		/// Equal pairs return early, which avoids recoloring every palette and raising events for a
		/// repeated value.
		/// </summary>
		internal void SetAccentColor(Color accentColor, Color accentColor2) {
			if(currentAccentColor == accentColor && currentAccentColor2 == accentColor2) return;
			SetAccentColorCore(accentColor, accentColor2);
		}
		internal Color GetAccentColor() {
			return currentAccentColor;
		}
		internal Color GetAccentColor2() {
			return currentAccentColor2;
		}
		/// <summary>
		/// The statics are stored first, so GetAccentColor already returns the new value while
		/// events are being raised. The dictionary is built once, on first use, for every supported
		/// skin. Then every palette of every supported skin is recolored, not just the active one,
		/// so a later skin switch needs no recoloring. Last, the active palette's change is forced
		/// and an AccentColorChanged event is raised.
		/// </summary>
		void SetAccentColorCore(Color accentColor, Color accentColor2) {
			currentAccentColor = accentColor;
			currentAccentColor2 = accentColor2;
			if(accentPalettes == null) {
				accentPalettes = new Dictionary<string, BaseAccentColorizationPaletteHelper>();
				foreach(var skinName in accentColorSupportedSkinStyles)
					FillAccentPalettes(skinName);
			}
			foreach(var skinName in accentColorSupportedSkinStyles)
				SetAccentPalettesColor(skinName, accentColor, accentColor2);
			using(LookAndFeelChangedEventArgs args = LookAndFeelChangedEventArgs.AccentColorChanged.Init()) {
				var oldFlag = LookAndFeelHelper.IsForcedLookAndFeelChange;
				LookAndFeelHelper.IsForcedLookAndFeelChange = true;
				RaisePaletteChangeIfNeed(true);
				OnStyleChanged(args);
				LookAndFeelHelper.IsForcedLookAndFeelChange = oldFlag;
			}
		}
		/// <summary>
		/// Builds the key from the active skin and its palette, using the default palette name when
		/// none is set. Example: active skin "Office 2019 Black" with an empty palette name gives
		/// "Office 2019 Black|" plus Skin.DefaultSkinPaletteName. A skin with no entry, meaning one
		/// that is not supported, does nothing. SetSkinPalette re-applies the active palette name
		/// before the palette raises its change.
		/// </summary>
		void RaisePaletteChangeIfNeed(bool force) {
			var key = GetSkinPaletteKey(ActiveSkinName, !String.IsNullOrEmpty(ActiveSvgPaletteName) ? ActiveSvgPaletteName : Skin.DefaultSkinPaletteName);
			if(accentPalettes.ContainsKey(key)) {
				SetSkinPalette(!String.IsNullOrEmpty(ActiveSvgPaletteName) ? ActiveSvgPaletteName : Skin.DefaultSkinPaletteName);
				accentPalettes[key].RaiseChange(force);
			}
		}
		/// <summary>
		/// Recolors the skin's default palette and each custom palette from their stored helpers.
		/// Each group of writes is bracketed by BeginUpdate and CancelUpdate. The visible change
		/// notice for the active palette comes later, from RaisePaletteChangeIfNeed.
		/// </summary>
		void SetAccentPalettesColor(string skinName, Color accentColor, Color accentColor2) {
			CYMENEX.Skins.Skin skin = CYMENEX.Skins.CommonSkins.GetSkin(SkinProviderHelper.GetSkinProvider(skinName));
			skin.SvgPalettes.BeginUpdate();
			accentPalettes[GetSkinPaletteKey(skinName, Skin.DefaultSkinPaletteName)].ApplyAccentColor(accentColor, accentColor2);
			skin.SvgPalettes.CancelUpdate();
			skin.CustomSvgPalettes.BeginUpdate();
			foreach(var paletteKey in skin.CustomSvgPalettes) {
				accentPalettes[GetSkinPaletteKey(skinName, paletteKey.Key.Name)].ApplyAccentColor(accentColor, accentColor2);
			}
			skin.CustomSvgPalettes.CancelUpdate();
		}
		/// <summary>
		/// Adds a helper only for keys that are missing, so calling it again for the same skin adds
		/// nothing. Each helper clones its palette when created, so the colors at this moment
		/// become the baseline for all later recoloring.
		/// </summary>
		void FillAccentPalettes(string skinName) {
			CYMENEX.Skins.Skin skin = CYMENEX.Skins.CommonSkins.GetSkin(SkinProviderHelper.GetSkinProvider(skinName));
			SvgPalette originalPalette = skin.SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName];
			if(!accentPalettes.ContainsKey(GetSkinPaletteKey(skinName, CYMENEX.Skins.Skin.DefaultSkinPaletteName)))
				accentPalettes.Add(GetSkinPaletteKey(skinName, Skin.DefaultSkinPaletteName), CreateAccentColorizationPaletteHelper(skinName, originalPalette, Skin.DefaultSkinPaletteName));
			foreach(var paletteKey in skin.CustomSvgPalettes) {
				if(!accentPalettes.ContainsKey(GetSkinPaletteKey(skinName, paletteKey.Key.Name)))
					accentPalettes.Add(GetSkinPaletteKey(skinName, paletteKey.Key.Name), CreateAccentColorizationPaletteHelper(skinName, paletteKey.Value, paletteKey.Key.Name));
			}
		}
		/// <summary>
		/// Static and shared by all instances, keyed by GetSkinPaletteKey. It stays null until the
		/// first SetAccentColorCore call fills it.
		/// </summary>
		static Dictionary<string, BaseAccentColorizationPaletteHelper> accentPalettes;
		/// <summary>
		/// Picks the helper by exact skin display name; DefaultSkinName comes from the base class.
		/// Any name not listed, including "WXI", gets the WXI helper. Example: "The Bezier" gets
		/// BezierAccentColorizationPaletteHelper.
		/// </summary>
		static BaseAccentColorizationPaletteHelper CreateAccentColorizationPaletteHelper(string skinName, SvgPalette svgPalette, string paletteName) {
			switch(skinName) {
				case "Office 2019 White":
				case "Office 2019 Black":
				case "Office 2019 Colorful":
				case DefaultSkinName:
					return new BasicAccentColorizationPaletteHelper(svgPalette, GetSkinPaletteKey(skinName, paletteName));
				case "Office 2019 Dark Gray":
					return new Office2019DarkGreyAccentColorizationPaletteHelper(svgPalette, GetSkinPaletteKey(skinName, paletteName));
				case "The Bezier":
					return new BezierAccentColorizationPaletteHelper(svgPalette, GetSkinPaletteKey(skinName, paletteName));
				case "WXI":
				default:
					return new WXIAccentColorizationPaletteHelper(svgPalette, GetSkinPaletteKey(skinName, paletteName));
			}
		}

		/// <summary>
		/// Joins the names with "|". Example: ("The Bezier", "Custom") gives "The Bezier|Custom".
		/// </summary>
		static string GetSkinPaletteKey(string skinName, string paletteName) {
			return skinName + "|" + paletteName;
		}

		/// <summary>
		/// An explicit False restores the skin saved before high contrast and resets IsHighContrast
		/// to null, so re-enabling tracking detects the mode again. Default and True both track.
		/// Because IsHighContrast starts as null, the first call always goes to Enable or Disable;
		/// Disable restores only if a skin was saved. When the state is unchanged and high contrast
		/// is on, the palette is refreshed in case the system colors changed.
		/// </summary>
		internal void CheckSystemHighContrastMode() {
			if(CYMENEX.XtraEditors.WindowsFormsSettings.TrackSystemHighContrastMode == DefaultBoolean.False) {
				RestorePrevHighContrastActiveSkinName();
				IsHighContrast = null;
				return;
			}
			if(IsHighContrast != SystemInformation.HighContrast) {
				if(SystemInformation.HighContrast)
					EnableSystemHighContrastMode();
				else
					DisableSystemHighContrastMode();
			} else if(SystemInformation.HighContrast) {
				CheckHighContrastSystemColorsChanged();
			}
		}

		/// <summary>
		/// Creates the "System High Contrast" custom palette on first use by cloning the
		/// high-contrast skin's default palette. It recolors that palette from the current system
		/// colors and compares its hash code before and after. When this skin and palette are
		/// already active and the hash is unchanged, no event is raised.
		/// </summary>
		void CheckHighContrastSystemColorsChanged() {
			SkinStyle skinStyle = SkinStyle.HighContrast;
			Skin commonSkin = CommonSkins.GetSkin(HighContrastSkinProvider.Default);
			if(commonSkin.CustomSvgPalettes[SystemHighContrastSkinPaletteName] == null) {
				commonSkin.CustomSvgPalettes.Add(new SvgPaletteKey(commonSkin.CustomSvgPalettes.Count + 1, SystemHighContrastSkinPaletteName), commonSkin.SvgPalettes[Skin.DefaultSkinPaletteName].Clone());
			}
			SvgPalette sysHiCoPalette = commonSkin.CustomSvgPalettes[SystemHighContrastSkinPaletteName];
			int oldPatletteHash = sysHiCoPalette.GetHashCode();
			// The template sets the base colors before the system colors override them: the "High
			// Contrast White" palette on a light control background, otherwise the skin's default
			// palette.
			SvgPalette templateSvgPalette =
				IsLightBackground()
				? commonSkin.CustomSvgPalettes["High Contrast White"]
				: commonSkin.SvgPalettes[Skin.DefaultSkinPaletteName];
			AssignSystemColorsToHighContrastPalette(sysHiCoPalette, templateSvgPalette, IsLightBackground());
			if((skinStyle == UserLookAndFeel.Default.ActiveSkinName)
				&& (oldPatletteHash == sysHiCoPalette.GetHashCode())
				&& (SystemHighContrastSkinPaletteName == UserLookAndFeel.Default.ActiveSvgPaletteName))
				return;
			using(LookAndFeelChangedEventArgs args = LookAndFeelChangedEventArgs.SystemHighContrastChanged.Init()) {
				bool oldFlag = LookAndFeelHelper.IsForcedLookAndFeelChange;
				LookAndFeelHelper.IsForcedLookAndFeelChange = true;
				InStyleChanged = true;
				SetSkinStyle(skinStyle, SystemHighContrastSkinPaletteName);
				InStyleChanged = false;
				OnStyleChanged(args);
				LookAndFeelHelper.IsForcedLookAndFeelChange = oldFlag;
			}
		}

		/// <summary>
		/// First copies every template color by name, then overwrites named slots with the current
		/// SystemColors. Color.FromArgb(x.ToArgb()) turns a known system color into a plain ARGB
		/// value, so the palette keeps a snapshot and does not track later system changes by
		/// itself.
		/// </summary>
		static void AssignSystemColorsToHighContrastPalette(SvgPalette sysHiCoPalette, SvgPalette templateSvgPalette, bool isLightBackground) {
			foreach(SvgColor element in templateSvgPalette.Colors) {
				sysHiCoPalette[element.Name].Value = element.Value;
			}
			SvgColor color = sysHiCoPalette["Paint"];
			SvgColor color2 = sysHiCoPalette["Paint Shadow"];
			SvgColor color3 = sysHiCoPalette["Paint Deep Shadow"];
			{
				color3.Value = color2.Value = color.Value =
					Color.FromArgb(SystemColors.Control.ToArgb());
			}
			SvgColor color4 = sysHiCoPalette["Brush"];
			SvgColor color5 = sysHiCoPalette["Brush Major"];
			SvgColor color6 = sysHiCoPalette["Brush Minor"];
			{
				color6.Value = color5.Value = color4.Value =
					Color.FromArgb(SystemColors.ControlText.ToArgb());
			}
			SvgColor color7 = sysHiCoPalette["Paint High"];
			{
				color7.Value = Color.FromArgb(SystemColors.Window.ToArgb());
			}
			SvgColor color8 = sysHiCoPalette["Brush High"];
			SvgColor color9 = sysHiCoPalette["White"];
			{
				color8.Value = color9.Value =
					Color.FromArgb(SystemColors.WindowText.ToArgb());
			}
			SvgColor color10 = sysHiCoPalette["Brush Light"];
			SvgColor color11 = sysHiCoPalette["Gray"];
			{
				color10.Value = color11.Value =
					Color.FromArgb(SystemColors.GrayText.ToArgb());
			}
			SvgColor color12 = sysHiCoPalette["Accent Paint"];
			{
				color12.Value = Color.FromArgb(SystemColors.Highlight.ToArgb());
			}
			SvgColor color13 = sysHiCoPalette["Accent Paint Light"];
			{
				color13.Value = Color.FromArgb(SystemColors.Highlight.ToArgb());
			}
			SvgColor color14 = sysHiCoPalette["Accent Brush"];
			SvgColor color15 = sysHiCoPalette["Brush (addl)"];
			{
				color15.Value = color14.Value =
					Color.FromArgb(SystemColors.HighlightText.ToArgb());
			}
			SvgColor color16 = sysHiCoPalette["Accent Brush Light"];
			{
				color16.Value = Color.FromArgb(SystemColors.HighlightText.ToArgb());
			}
			// Key colors use the caption colors on a dark background and control colors on a light
			// one.
			SvgColor color17 = sysHiCoPalette["Key Paint"];
			{
				color17.Value = (!isLightBackground) ?
					Color.FromArgb(SystemColors.ActiveCaption.ToArgb()) :
					Color.FromArgb(SystemColors.Control.ToArgb());
			}
			SvgColor color18 = sysHiCoPalette["Key Brush"];
			{
				color18.Value = (!isLightBackground) ?
					Color.FromArgb(SystemColors.ActiveCaptionText.ToArgb()) :
					Color.FromArgb(SystemColors.ControlText.ToArgb());
			}
			SvgColor color19 = sysHiCoPalette["Key Brush Light"];
			{
				color19.Value = (!isLightBackground) ?
					Color.FromArgb(SystemColors.ActiveCaptionText.ToArgb()) :
					Color.FromArgb(SystemColors.GrayText.ToArgb());
			}
			// All four hue colors collapse to the control text color, so these colors lose their
			// hue in this palette.
			SvgColor color20 = sysHiCoPalette["Red"];
			SvgColor color21 = sysHiCoPalette["Green"];
			SvgColor color22 = sysHiCoPalette["Blue"];
			SvgColor color23 = sysHiCoPalette["Yellow"];
			{
				color23.Value =
				  color22.Value =
				  color21.Value =
				  color20.Value =
					Color.FromArgb(SystemColors.ControlText.ToArgb());
			}
			SvgColor color24 = sysHiCoPalette["Hyperlink"];
			{
				color24.Value = Color.FromArgb(SystemColors.HotTrack.ToArgb());
			}
			SvgColor color25 = sysHiCoPalette["Black"];
			{
				color25.Value = Color.FromArgb(SystemColors.ControlText.ToArgb());
			}
		}

		/// <summary>
		/// IsHighContrast is set before the restore, so the OnStyleChanged raised during the
		/// restore sees high contrast as off.
		/// </summary>
		void DisableSystemHighContrastMode() {
			IsHighContrast = false;
			RestorePrevHighContrastActiveSkinName();
		}

		/// <summary>
		/// Does nothing when no previous skin was saved. It removes the system palette, returns to
		/// the saved skin and palette, and then clears the saved names, so a second call is a
		/// no-op.
		/// </summary>
		private void RestorePrevHighContrastActiveSkinName() {
			if(string.IsNullOrEmpty(PrevHighContrastActiveSkinName)) return;
			Skin commonSkin = CommonSkins.GetSkin(HighContrastSkinProvider.Default);
			if(commonSkin.CustomSvgPalettes[SystemHighContrastSkinPaletteName] != null) {
				commonSkin.CustomSvgPalettes.Remove(new SvgPaletteKey(commonSkin.CustomSvgPalettes.Count, SystemHighContrastSkinPaletteName));
			}
			using(LookAndFeelChangedEventArgs args = LookAndFeelChangedEventArgs.SystemHighContrastChanged.Init()) {
				InStyleChanged = true;
				SetSkinStyle(PrevHighContrastActiveSkinName, PrevHighContrastActiveSvgPaletteName);
				InStyleChanged = false;
				OnStyleChanged(args);
			}
			PrevHighContrastActiveSkinName = string.Empty;
			PrevHighContrastActiveSvgPaletteName = string.Empty;
		}

		/// <summary>
		/// The current skin and palette must be saved before CheckHighContrastSystemColorsChanged
		/// switches away from them; RestorePrevHighContrastActiveSkinName uses them later.
		/// </summary>
		void EnableSystemHighContrastMode() {
			UserLookAndFeel current = UserLookAndFeel.Default;
			PrevHighContrastActiveSkinName = current.ActiveSkinName;
			PrevHighContrastActiveSvgPaletteName = current.ActiveSvgPaletteName;
			IsHighContrast = true;
			CheckHighContrastSystemColorsChanged();
		}

		/// <summary>
		/// Light only if all three channels of the control color are above 128. Example:
		/// (240,240,240) is light, while (200,100,200) and (0,0,0) are dark.
		/// </summary>
		bool IsLightBackground() {
			return SystemColors.Control.R > 128 && SystemColors.Control.G > 128 && SystemColors.Control.B > 128;
		}

		/// <summary>
		/// A minimal provider that only supplies the high-contrast skin name, so
		/// CommonSkins.GetSkin can return that skin. The private constructor leaves Default as the
		/// only instance.
		/// </summary>
		private sealed class HighContrastSkinProvider : CYMENEX.Skins.ISkinProvider {
			private HighContrastSkinProvider() { }
			string CYMENEX.Skins.ISkinProvider.SkinName { get { return SkinStyle.HighContrast; } }
			public static HighContrastSkinProvider Default = new HighContrastSkinProvider();
		}
		public UserLookAndFeelDefault() : base(null) { }
		public override void Dispose() {
			base.Dispose();
			Purge();
		}
		[DXBrowsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool SystemColorsTrackingEnabled { get { return TrackSystemColors == DefaultBoolean.True; } }
		string PrevHighContrastActiveSkinName;
		string PrevHighContrastActiveSvgPaletteName;
		bool? IsHighContrast;
		const string SystemHighContrastSkinPaletteName = "System High Contrast";
		/// <summary>
		/// FontBehaviorHelper.EnsureStyle runs for every category. The General category runs both
		/// the accent check (Windows 10) and the app-mode check (build 1903 or later), each only
		/// when its setting is True.
		/// </summary>
		void OnUserPreferencesChanged(object sender, UserPreferenceChangedEventArgs e) {
			FontBehaviorHelper.EnsureStyle();
			if(e.Category == UserPreferenceCategory.Accessibility) {
				CheckSystemHighContrastMode();
			}
			if(e.Category == UserPreferenceCategory.Color) {
				if(SystemColorsTrackingEnabled) {
					EnsureSystemColorsDependentStyles();
				}
			}
			if(e.Category == UserPreferenceCategory.General) {
				if(CYMENEX.XtraEditors.WindowsFormsSettings.TrackWindowsAccentColor == DefaultBoolean.True && WindowsVersionProvider.IsWindows10)
					CheckTrackWindowsAccentColor();
			}
			if(e.Category == UserPreferenceCategory.General) {
				if(CYMENEX.XtraEditors.WindowsFormsSettings.TrackWindowsAppMode == DefaultBoolean.True && WindowsVersionProvider.IsWindows10Build1903OrHigher)
					CheckWindowsAppMode();
			}
		}
		/// <summary>
		/// Refreshes the painters and caches that depend on system colors, then raises the
		/// parameterless OnStyleChanged, which also marks the look and feel as modified.
		/// </summary>
		void EnsureSystemColorsDependentStyles() {
			WXPPainter.EnsureStyle();
			Office2003Colors.EnsureStyle();
			BorderObjectInfoArgs.EnsureStyle();
			ResourceCache.EnsureStyle();
			OnStyleChanged();
		}
		/// <summary>
		/// The OS-wide static event is attached only while this object has subscribers. Because
		/// SystemEvents is static and keeps a reference to the handler, detaching it in
		/// OnLastUnsubscribe is what releases this instance.
		/// </summary>
		protected override void OnFirstSubscribe() {
			Microsoft.Win32.SystemEvents.UserPreferenceChanged += OnUserPreferencesChanged;
		}
		protected override void OnLastUnsubscribe() {
			Microsoft.Win32.SystemEvents.UserPreferenceChanged -= OnUserPreferencesChanged;
		}
		/// <summary>
		/// Left empty on purpose: the default instance does not follow another default.
		/// </summary>
		protected override void SubscribeDefaultChanged() {
		}
		protected override void UnsubscribeDefaultChanged() {
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetUserLookAndFeelModified() {
			userLookAndFeelModified = true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetUserLookAndFeelModified() {
			userLookAndFeelModified = false;
		}
		/// <summary>
		/// Set by the parameterless OnStyleChanged and by UpdateDesignTimeLookAndFeel. While it is
		/// true, UpdateDesignTimeLookAndFeel returns at once, so settings load only once until
		/// ResetUserLookAndFeelModified.
		/// </summary>
		internal bool userLookAndFeelModified;
		protected internal override void OnStyleChanged() {
			userLookAndFeelModified = true;
			base.OnStyleChanged();
		}
		/// <summary>
		/// For a StyleChanged reason on the Default instance, it re-checks app mode and then the
		/// accent for the newly chosen skin. It runs the base handler, then the high-contrast check
		/// for every reason except SystemHighContrastChanged. The counter is raised around each
		/// check, so OnStyleChanged calls made inside a check skip all three. Example: setting WXI
		/// raises StyleChanged; the app-mode check may call SetSkinStyle and OnStyleChanged with
		/// the app-mode reason while the counter is 1, and that nested call runs only the base
		/// handler.
		/// </summary>
		protected internal override void OnStyleChanged(LookAndFeelChangedEventArgs args) {
			if(args.Reason == LookAndFeelChangeReason.StyleChanged
				&& styleChangedLocker == 0
				&& object.ReferenceEquals(UserLookAndFeel.Default, this)) {
				styleChangedLocker++;
				CheckTrackWindowAppModeForActiveSkin();
				styleChangedLocker--;
			}
			if(args.Reason == LookAndFeelChangeReason.StyleChanged
				&& styleChangedLocker == 0
				&& object.ReferenceEquals(UserLookAndFeel.Default, this)) {
				styleChangedLocker++;
				CheckWindowAccentColorForActiveSkin();
				styleChangedLocker--;
			}
			base.OnStyleChanged(args);
			if(args.Reason != LookAndFeelChangeReason.SystemHighContrastChanged
				&& styleChangedLocker == 0) {
				styleChangedLocker++;
				CheckSystemHighContrastMode();
				styleChangedLocker--;
			}
		}
		/// <summary>
		/// A counter rather than a bool, so each check's increment and decrement pair up even if
		/// calls nest.
		/// </summary>
		int styleChangedLocker = 0;
		event LookAndFeelProgressEventHandler styleChangeProgress;
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public event LookAndFeelProgressEventHandler StyleChangeProgress { add { styleChangeProgress += value; } remove { styleChangeProgress -= value; } }
		protected override void OnStyleChangeProgress(LookAndFeelProgressEventArgs e) {
			if(styleChangeProgress != null)
				styleChangeProgress(this, e);
		}
		/// <summary>
		/// A component without a site has no designer host, so nothing can be loaded.
		/// </summary>
		public void UpdateDesignTimeLookAndFeelEx(IComponent component) {
			if(component == null || component.Site == null) return;
			UpdateDesignTimeLookAndFeel(component, component.Site.GetService(typeof(IDesignerHost)));
		}
		/// <summary>
		/// Wraps the component's settings in a synchronized AppSettings. In design mode it first
		/// tries the remote client and stops if that succeeds; otherwise it loads the settings
		/// locally. Any exception is swallowed and reported as false.
		/// </summary>
		protected bool ReadApplicationSettings(IComponent component) {
			if(component == null)
				return false;
			try {
				AppSettings settings = (AppSettings)AppSettings.Synchronized(new AppSettings(component));
				if(DesignTimeTools.IsDesignMode && SendLoadSettingsCommand(component.Site, settings))
					return true;
				return ApplicationSettingsHelper.LoadSettings(settings, true, component.Site?.GetService(typeof(IDesignerHost)) as IDesignerHost);
			}
			catch {
				return false;
			}
		}
		/// <summary>
		/// Every step is optional: a missing assembly, type or method returns false, so the caller
		/// falls back to local loading. On success it calls the static UpdateSettings with the
		/// provider and the serialized settings.
		/// </summary>
		private bool SendLoadSettingsCommand(IServiceProvider provider, AppSettings settings) {
			try {
				System.Reflection.Assembly assembly = Data.Internal.SafeTypeResolver.GetOrLoadAssembly("CYMENEX.Design.RemoteClient.v24.1", false);
				if(assembly == null)
					return false;
				Type helperType = Data.Internal.SafeTypeResolver.GetKnownType(assembly, "CYMENEX.Design.RemoteClient.UpdateProjectSettingsHelper", false, null);
				if(helperType == null)
					return false;
				var method = helperType.GetMethod("UpdateSettings");
				if(method == null)
					return false;
				NETCoreAppSettings newSettings = NETCoreAppSettings.FromAppSettings(settings);
				method.Invoke(null, new object[] { provider, newSettings.Serialize() });
				return true;
			}
			catch {
				return false;
			}
		}
		public void UpdateDesignTimeLookAndFeel(object designerHost) {
			UpdateDesignTimeLookAndFeel(null, designerHost);
		}
		/// <summary>
		/// Returns early when settings were already applied, when there is no designer host, or
		/// inside the report designer; the root component is used when none is passed. The modified
		/// flag is set before loading, so calls made during the load return at once. The lock value
		/// of the app.config document is read beforehand; the finally block calls
		/// ResetAppConfigFlag only when that value was 0, so a lock that already existed is left as
		/// it was.
		/// </summary>
		public void UpdateDesignTimeLookAndFeel(IComponent component, object designerHost) {
			IDesignerHost host = designerHost as IDesignerHost;
			if(userLookAndFeelModified || host == null || DesignTimeTools.IsReportDesigner(host)) return;
			if(component == null && host != null) component = host.RootComponent;
			int appConfigLockFlag = 0;
			// Without this assembly the method returns before the modified flag is set, so no
			// settings are read and a later call will try again.
			System.Reflection.Assembly assembly = Data.Internal.SafeTypeResolver.GetOrLoadAssembly("Microsoft.VisualStudio.Shell.Design", false);
			if(assembly == null) return;
			Type docService = Data.Internal.SafeTypeResolver.GetKnownType(assembly, "Microsoft.VisualStudio.Shell.Design.Serialization.DesignerDocDataService", false, null);
			if(docService != null)
				appConfigLockFlag = ResetAppConfigFlag(host, docService, true);
			try {
				userLookAndFeelModified = true;
				ReadApplicationSettings(component);
			} finally {
				if(docService != null && appConfigLockFlag == 0)
					ResetAppConfigFlag(host, docService, false);
			}
		}
		/// <summary>
		/// Uses reflection to read the service's private docDataList and returns the first entry
		/// whose non-public Name ends with "app.config", compared in lower case. A null name counts
		/// as empty. The list is returned through dataList so the caller can remove the entry.
		/// </summary>
		private object FindAppConfigDocData(IDesignerHost host, Type docService, out ArrayList dataList) {
			dataList = null;
			object docDataService = host.GetService(docService);
			if(docDataService == null)
				return null;
			System.Reflection.FieldInfo fiDocs = NativeField.Ensure(docService, "docDataList");
			if(fiDocs == null)
				return null;
			ArrayList docs = dataList = fiDocs.GetValue(docDataService) as ArrayList;
			if(docs == null)
				return null;
			foreach(object data in docs) {
				System.Reflection.PropertyInfo piValue = data.GetType().GetProperty("Name", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				if(piValue == null) continue;
				string name = piValue.GetValue(data, null) as string;
				if((name ?? "").ToLower().EndsWith("app.config"))
					return data;
			}
			return null;
		}
		/// <summary>
		/// With getOnly it returns the current lockType. Otherwise, when lockType equals 2, it
		/// writes 0 and removes the document from the list. Every other path returns 0, including a
		/// missing document, a missing field or any exception.
		/// </summary>
		private int ResetAppConfigFlag(IDesignerHost host, Type docService, bool getOnly) {
			try {
				ArrayList docs;
				object appConfig = FindAppConfigDocData(host, docService, out docs);
				if(appConfig == null)
					return 0;
				System.Reflection.FieldInfo fiLockType = NativeField.Ensure(appConfig.GetType(), "lockType");
				if(fiLockType == null)
					return 0;
				int lockType = (int)fiLockType.GetValue(appConfig);
				if(getOnly) {
					return lockType;
				} else if(lockType == 2) {
					fiLockType.SetValue(appConfig, 0);
					docs.Remove(appConfig);
				}
			} catch { }
			return 0;
		}
		protected internal void SetDefaultDesignTimeLookAndFeel(string style, bool isDesignMode, IDesignerHost host, bool registerUserSkins) {
			SetDefaultDesignTimeLookAndFeel(style, null, isDesignMode, host, registerUserSkins);
		}
		/// <summary>
		/// The style string is "Style/Skin". Example: "Skin/Office 2019 Black" gives the Skin style
		/// with that skin. If the first segment does not parse, the style stays Skin; a first
		/// segment of "CompactSkin" also turns on compact mode. In design mode without registered
		/// user skins, a custom skin name is replaced by DefaultSkinName.
		/// </summary>
		protected internal void SetDefaultDesignTimeLookAndFeel(string style, string palette, bool isDesignMode, IDesignerHost host, bool registerUserSkins) {
			string[] source = style.Split('/');
			string skin = SkinName;
			bool compactMode = source[0] == "CompactSkin";
			ActiveLookAndFeelStyle activeStyle = ActiveLookAndFeelStyle.Skin;
			ActiveLookAndFeelStyle newStyle;
			if(Enum.TryParse<ActiveLookAndFeelStyle>(source[0], out newStyle))
				activeStyle = newStyle;
			if(activeStyle == ActiveLookAndFeelStyle.Skin && source.Length > 1) {
				string newSkin = source[1];
				skin = (isDesignMode && !registerUserSkins && SkinCollectionHelper.IsCustomSkin(newSkin)) ? DefaultSkinName : newSkin;
			}
			// With XP themes off, the WindowsXP style falls back to the second segment if it
			// parses as a style, otherwise to Skin.
			if(activeStyle == ActiveLookAndFeelStyle.WindowsXP && !WXPPainter.Default.ThemesEnabled && source.Length != 0) {
				if(source.Length > 1 && Enum.TryParse<ActiveLookAndFeelStyle>(source[1], out newStyle))
					activeStyle = newStyle;
				if(activeStyle == ActiveLookAndFeelStyle.WindowsXP)
					activeStyle = ActiveLookAndFeelStyle.Skin;
			}
			// Returns when nothing would change. Non-skin styles compare only the style; skins
			// also compare the name and the palette, where null and empty palettes count as equal.
			if(ActiveStyle == activeStyle &&
				(activeStyle != ActiveLookAndFeelStyle.Skin ||
				(skin == SkinName &&
				((ActiveSvgPaletteName == palette) || (string.IsNullOrEmpty(palette) && string.IsNullOrEmpty(ActiveSvgPaletteName)))))) return;
			if(activeStyle == ActiveLookAndFeelStyle.WindowsXP) {
				SetWindowsXPStyle();
				return;
			}
			if(registerUserSkins) SkinManager.Default.RegisterDTUserSkins(host);
			ForceCompactUIMode(compactMode);
			// SVG skins need a palette name, so a null palette becomes the default palette name;
			// other skins keep the given value.
			string fixedPalette = SkinCollectionHelper.GetSkinCategory(skin) == SkinCategory.SVG ? palette ?? CYMENEX.Skins.Skin.DefaultSkinPaletteName : palette;
			SetStyle((LookAndFeelStyle)activeStyle, false, true, skin, fixedPalette);
		}
		internal string GetDefaultDesignTimeSkin() {
			string result = DefaultDesignTimeLookAndFeel;
			// An empty or missing registry value falls back to "Skin/Basic".
			if(string.IsNullOrEmpty(result)) result = "Skin/Basic";
			return result;
		}
		internal static string DefaultDesignTimeLookAndFeel {
			get {
				if(defaultDesignTimeLookAndFeel == null)
					defaultDesignTimeLookAndFeel = CYMENEX.Data.Utils.Registry.DXSettings.DefaultDesignTimeLookAndFeel;
				return defaultDesignTimeLookAndFeel;
			}
		}
		internal static bool DesignTimeUserSkin {
			get {
				if(!designTimeUserSkin.HasValue)
					designTimeUserSkin = CYMENEX.Data.Utils.Registry.DXSettings.DesignTimeUserSkin;
				return designTimeUserSkin.Value;
			}
		}
		internal static bool EnableDesignTimeFormSkin {
			get {
				if(!enableDesignTimeFormSkin.HasValue)
					enableDesignTimeFormSkin = CYMENEX.Data.Utils.Registry.DXSettings.EnableDesignTimeFormSkin;
				return enableDesignTimeFormSkin.Value;
			}
		}
		/// <summary>
		/// Holds the live palette and a clone taken at construction. ApplyAccentColor always starts
		/// from the clone, so applying accents several times never compounds changes. Subclasses
		/// choose, per color name, the mode and the accent and base colors to use.
		/// </summary>
		abstract class BaseAccentColorizationPaletteHelper {
			/// <summary>
			/// ExactAccent uses the accent as is. AdaptiveLightness keeps the accent's hue and
			/// saturation with the original color's brightness. Calculate scales the accent's
			/// brightness by the original-to-base ratio. Skip leaves the original color.
			/// </summary>
			public enum ColorizationMode { ExactAccent = 0, AdaptiveLightness = 1, Calculate = 2, Skip = 3 }

			protected abstract ColorizationMode GetColorizationMode(Color accentColor, Color accentColor2, string processColorName, out Color processAccentColor, out Color processBaseColor);

			/// <summary>
			/// Two colors whose perceived brightness differs by less than this count as near, and
			/// subclasses then pick the exact or calculated modes.
			/// </summary>
			const double LightnessMaxDiffToUseExactAlgorithm = 0.2;
			public BaseAccentColorizationPaletteHelper(SvgPalette originalPalette, string paletteName, string accentColorNameInPalette) {
				this.originalCopyOfPalette = originalPalette.Clone();
				this.originalPalette = originalPalette;
				this.PaletteName = paletteName;
			}
			string PaletteName { get; }
			protected readonly SvgPalette originalCopyOfPalette;
			protected readonly SvgPalette originalPalette;
			/// <summary>
			/// Skip and ExactAccent return without any color math. The other modes try the HSP
			/// conversion first and fall back to HSL only if HSP returns Color.Empty.
			/// </summary>
			static Color ConvertColor(Color accentColor, Color baseColor, Color goalColor, ColorizationMode accentColorizationMode) {
				if(accentColorizationMode == ColorizationMode.Skip) return goalColor;
				if(accentColorizationMode == ColorizationMode.ExactAccent) return accentColor;
				Color resultColor = ConvertColorByHSP(accentColor, baseColor, goalColor, accentColorizationMode);
				if(resultColor != Color.Empty) return resultColor;
				return ConvertColorByHSL(accentColor, baseColor, goalColor, accentColorizationMode);
			}
			static Color ConvertColorByHSP(Color accentColor, Color baseColor, Color goalColor, ColorizationMode accentColorizationMode) {
				var accentHSP = new HueSatPerceivedBrightness(accentColor);
				var baseHSP = new HueSatPerceivedBrightness(baseColor);
				var goalHSP = new HueSatPerceivedBrightness(goalColor);
				var result = new HueSatPerceivedBrightness();
				result.Hue = accentHSP.Hue;
				result.Saturation = accentHSP.Saturation;
				switch(accentColorizationMode) {
					case ColorizationMode.AdaptiveLightness:
						result.PerceivedBrightness = goalHSP.PerceivedBrightness;
						break;
					case ColorizationMode.Calculate:
						// Example: accent brightness 0.5, goal 0.6 and base 0.4 give 0.5 × (0.6 /
						// 0.4) = 0.75.
						result.PerceivedBrightness = accentHSP.PerceivedBrightness * (goalHSP.PerceivedBrightness / baseHSP.PerceivedBrightness);
						break;
				}
				return result.ToColor();
			}
			static Color ConvertColorByHSL(Color accentColor, Color baseColor, Color goalColor, ColorizationMode accentColorizationMode) {
				var accentHSL = CYMENEX.Utils.Colors.ColorConverter.FromColor(accentColor);
				var baseHSL = CYMENEX.Utils.Colors.ColorConverter.FromColor(baseColor);
				var goalHSL = CYMENEX.Utils.Colors.ColorConverter.FromColor(goalColor);
				// Only the AdaptiveLightness and Calculate modes reach this method, so one of the
				// two cases always sets the lightness.
				var source = new HueSatLight();
				source.Hue = accentHSL.Hue;
				source.Saturation = accentHSL.Saturation;
				switch(accentColorizationMode) {
					case ColorizationMode.AdaptiveLightness:
						source.Lightness = goalHSL.Lightness;
						break;
					case ColorizationMode.Calculate:
						source.Lightness = accentHSL.Lightness * (goalHSL.Lightness / baseHSL.Lightness);
						break;
				}
				var rgb = source.AsRGB;
				// The three-argument Color.FromArgb gives alpha 255, so this path always returns
				// an opaque color.
				return Color.FromArgb((int)rgb.R, (int)rgb.G, (int)rgb.B);
			}
			protected static bool IsNearPerceivedBrightness(Color color1, Color color2) {
				var diff = Math.Abs(HueSatPerceivedBrightness.GetPerceivedBrightness(color1) - HueSatPerceivedBrightness.GetPerceivedBrightness(color2));
				return diff < LightnessMaxDiffToUseExactAlgorithm;
			}
			/// <summary>
			/// Visits each color of the live palette and reads its original value from the clone by
			/// name. When the subclass leaves processAccentColor empty (Skip, or an empty accent
			/// passed in), the original value is written back. That is how an empty accent restores
			/// the palette's first colors. Resetting wasRaiseChange lets the next
			/// RaiseChange(false) fire.
			/// </summary>
			public void ApplyAccentColor(Color accentColor, Color accnetColor2) {
				foreach(SvgColor element in originalPalette.OriginalColors) {
					Color goalColor = originalCopyOfPalette[element.Name].Value;
					Color result = goalColor;
					Color processAccentColor;
					Color processBaseColor;
					ColorizationMode accentColorizationMode = GetColorizationMode(accentColor, accnetColor2, element.Name, out processAccentColor, out processBaseColor);
					if(processAccentColor != Color.Empty) {
						result = ConvertColor(processAccentColor, processBaseColor, goalColor, accentColorizationMode);
					}
					element.BeginUpdate();
					element.Value = result;
					element.EndUpdate();
				}
				wasRaiseChange = false;
			}
			/// <summary>
			/// A non-forced call raises the palette change only once per ApplyAccentColor.
			/// </summary>
			public void RaiseChange(bool force) {
				if(force || !wasRaiseChange) {
					originalPalette.RaiseChanged();
					wasRaiseChange = true;
				}
			}
			bool wasRaiseChange;
		}
		/// <summary>
		/// The base color is Primary Background 0. Secondary colors are recolored only when
		/// Secondary Background 0 differs from it in RGB, and edit backgrounds only when Edit
		/// Background -200 is not a gray (R, G and B not all equal).
		/// </summary>
		class WXIAccentColorizationPaletteHelper : BaseAccentColorizationPaletteHelper {
			public WXIAccentColorizationPaletteHelper(SvgPalette originalPalette, string name) : base(originalPalette, name, "Primary Background 0") {
				Color secondaryBackground0Color = originalPalette[SecondaryBackground0ColorName].Value;
				Color primaryBackground0Color = originalPalette[PrimaryBackground0ColorName].Value;
				shouldProcessSecondaryColors = secondaryBackground0Color.R != primaryBackground0Color.R
					|| secondaryBackground0Color.G != primaryBackground0Color.G || secondaryBackground0Color.B != primaryBackground0Color.B;
				Color jump100 = originalPalette[EditBackgroundMinus200ColorName].Value;
				shouldProcessEditBackgroundColors = jump100.R != jump100.G || jump100.G != jump100.B;
			}
			const string PrimaryBackground100ColorName = "Primary Background 100";
			const string PrimaryBackground0ColorName = "Primary Background 0";
			const string PrimaryBackgroundMinus100ColorName = "Primary Background -100";
			const string PrimaryBackgroundMinus200ColorName = "Primary Background -200";
			const string PrimaryForeground25ColorName = "Primary Foreground 25";
			const string SecondaryBackground0ColorName = "Secondary Background 0";
			const string SecondaryBackgroundMinus100ColorName = "Secondary Background -100";
			const string SecondaryBackgroundMinus200ColorName = "Secondary Background -200";
			const string SecondaryForeground25ColorName = "Secondary Foreground 25";
			const string EditBackgroundMinus200ColorName = "Edit Background -200";
			const string EditBackgroundMinus100ColorName = "Edit Background -100";
			readonly bool shouldProcessSecondaryColors;
			readonly bool shouldProcessEditBackgroundColors;
			HashSet<string> colorNamesToConvert = new HashSet<string> {
				PrimaryBackground100ColorName,
				PrimaryBackground0ColorName,
				PrimaryBackgroundMinus100ColorName,
				PrimaryBackgroundMinus200ColorName,

				PrimaryForeground25ColorName,
				SecondaryBackground0ColorName,
				SecondaryBackgroundMinus100ColorName,
				SecondaryBackgroundMinus200ColorName,

				SecondaryForeground25ColorName,
				EditBackgroundMinus200ColorName,
				EditBackgroundMinus100ColorName
			};
			/// <summary>
			/// Near in brightness: the two Background 0 colors take the accent exactly and the
			/// Foreground 25 colors use Calculate. Every other allowed color uses
			/// AdaptiveLightness.
			/// </summary>
			protected override ColorizationMode GetColorizationMode(Color accentColor, Color accentColor2, string processColorName, out Color processAccentColor, out Color processBaseColor) {
				processAccentColor = processBaseColor = Color.Empty;
				if(!AllowConvertColor(processColorName)) return ColorizationMode.Skip;
				processAccentColor = accentColor;
				processBaseColor = originalCopyOfPalette[PrimaryBackground0ColorName].Value;
				if(IsNearPerceivedBrightness(processAccentColor, processBaseColor)) {
					switch(processColorName) {
						case PrimaryBackground0ColorName:
						case SecondaryBackground0ColorName:
							return ColorizationMode.ExactAccent;
						case PrimaryForeground25ColorName:
						case SecondaryForeground25ColorName:
							return ColorizationMode.Calculate;
					}
				}
				return ColorizationMode.AdaptiveLightness;
			}
			bool AllowConvertColor(string colorName) {
				return colorNamesToConvert.Contains(colorName) && AllowConverColorInSpecialCase();
				bool AllowConverColorInSpecialCase() {
					switch(colorName) {
						case SecondaryBackground0ColorName:
						case SecondaryBackgroundMinus100ColorName:
						case SecondaryBackgroundMinus200ColorName:
						case SecondaryForeground25ColorName:
							return shouldProcessSecondaryColors;
						case EditBackgroundMinus200ColorName:
						case EditBackgroundMinus100ColorName:
							return shouldProcessEditBackgroundColors;
					}
					return true;
				}
			}
		}
		/// <summary>
		/// The base color is Accent Paint. Accent Paint Light and Lighter are recolored only if the
		/// original Accent Paint Light is not a gray.
		/// </summary>
		class BasicAccentColorizationPaletteHelper : BaseAccentColorizationPaletteHelper {
			public BasicAccentColorizationPaletteHelper(SvgPalette originalPalette, string paletteName) : base(originalPalette, paletteName, "Accent Paint") {
				Color accentLightColor = originalPalette[AccentPaintLightColorName].Value;
				shouldProcessAccentPaintLight = (accentLightColor.R != accentLightColor.G || accentLightColor.G != accentLightColor.B);
			}
			const string AccentPaintColorName = "Accent Paint";
			const string AccentPaintDarkColorName = "Accent Paint Dark";
			const string AccentPaintLightColorName = "Accent Paint Light";
			const string AccentPaintLighterColorName = "Accent Paint Lighter";
			const string AccentBrushLightColorName = "Accent Brush Light";
			readonly bool shouldProcessAccentPaintLight;
			HashSet<string> colorNamesToConvert = new HashSet<string> {
				AccentPaintColorName,
				AccentPaintDarkColorName,
				AccentPaintLightColorName,
				AccentPaintLighterColorName,
				AccentBrushLightColorName
			};
			protected override ColorizationMode GetColorizationMode(Color accentColor, Color accentColor2, string processColorName, out Color processAccentColor, out Color processBaseColor) {
				processAccentColor = processBaseColor = Color.Empty;
				if(!AllowConvertColor(processColorName)) return ColorizationMode.Skip;
				processAccentColor = accentColor;
				processBaseColor = originalCopyOfPalette[AccentPaintColorName].Value;
				if(IsNearPerceivedBrightness(processAccentColor, processBaseColor)) {
					switch(processColorName) {
						case AccentPaintColorName:
							return ColorizationMode.ExactAccent;
						case AccentBrushLightColorName:
							return ColorizationMode.Calculate;
					}
				}
				return ColorizationMode.AdaptiveLightness;
			}
			bool AllowConvertColor(string colorName) {
				if(!colorNamesToConvert.Contains(colorName)) return false;
				if((colorName == AccentPaintLightColorName || colorName == AccentPaintLighterColorName) && !shouldProcessAccentPaintLight) return false;
				return true;
			}
		}
		/// <summary>
		/// Same modes as the Basic helper, but it recolors the alternate light accents and applies
		/// no gray check.
		/// </summary>
		class Office2019DarkGreyAccentColorizationPaletteHelper : BaseAccentColorizationPaletteHelper {
			public Office2019DarkGreyAccentColorizationPaletteHelper(SvgPalette originalPalette, string paletteName) : base(originalPalette, paletteName, "Accent Paint") {
			}
			const string AccentPaintColorName = "Accent Paint";
			const string AccentPaintDarkColorName = "Accent Paint Dark";
			const string AlternateAccentPaintLightColorName = "Alternate Accent Paint Light";
			const string AlternateAccentPaintLighterColorName = "Alternate Accent Paint Lighter";
			const string AccentBrushLightColorName = "Accent Brush Light";
			HashSet<string> colorNamesToConvert = new HashSet<string> {
				AccentPaintColorName,
				AccentPaintDarkColorName,
				AlternateAccentPaintLightColorName,
				AlternateAccentPaintLighterColorName,
				AccentBrushLightColorName
			};
			protected override ColorizationMode GetColorizationMode(Color accentColor, Color accentColor2, string processColorName, out Color processAccentColor, out Color processBaseColor) {
				processAccentColor = processBaseColor = Color.Empty;
				if(!AllowConvertColor(processColorName)) return ColorizationMode.Skip;
				processAccentColor = accentColor;
				processBaseColor = originalCopyOfPalette[AccentPaintColorName].Value;
				if(IsNearPerceivedBrightness(processAccentColor, processBaseColor)) {
					switch(processColorName) {
						case AccentPaintColorName:
							return ColorizationMode.ExactAccent;
						case AccentBrushLightColorName:
							return ColorizationMode.Calculate;
					}
				}
				return ColorizationMode.AdaptiveLightness;
			}
			bool AllowConvertColor(string colorName) { return colorNamesToConvert.Contains(colorName); }
		}
		/// <summary>
		/// Key colors follow the first accent only when the original Key Paint equals Accent Paint.
		/// Otherwise they change only when a second accent is given. Accent Paint Light is skipped
		/// when its original value is a gray.
		/// </summary>
		class BezierAccentColorizationPaletteHelper : BaseAccentColorizationPaletteHelper {
			public BezierAccentColorizationPaletteHelper(SvgPalette originalPalette, string paletteName) : base(originalPalette, paletteName, "Accent Paint") {
				Color accentLightColor = originalPalette[AccentPaintLightColorName].Value;
				shouldProcessAccentPaint = (accentLightColor.R != accentLightColor.G || accentLightColor.G != accentLightColor.B);
				Color keyPaint = originalPalette[KeyPaintColorName].Value;
				shouldProcessKeyPaint = keyPaint == originalPalette[AccentPaintColorName].Value;
			}
			const string AccentPaintColorName = "Accent Paint";
			const string AccentBrushLightColorName = "Accent Brush Light";
			const string AccentPaintLightColorName = "Accent Paint Light";
			const string KeyPaintColorName = "Key Paint";
			const string KeyBrushLightColorName = "Key Brush Light";
			readonly bool shouldProcessKeyPaint;
			readonly bool shouldProcessAccentPaint;
			HashSet<string> colorNamesToConvert = new HashSet<string> {
				AccentPaintColorName,
				AccentBrushLightColorName,
				AccentPaintLightColorName,
				KeyPaintColorName,
				KeyBrushLightColorName
			};
			protected override ColorizationMode GetColorizationMode(Color accentColor, Color accentColor2, string processColorName, out Color processAccentColor, out Color processBaseColor) {
				processAccentColor = processBaseColor = Color.Empty;
				if(!AllowConvertColor(processColorName, accentColor2)) return ColorizationMode.Skip;
				// A non-empty second accent drives both key colors, with the original Key Paint as
				// the base. Key Paint is exact when near in brightness and Key Brush Light uses
				// Calculate.
				if(accentColor2 != Color.Empty && (processColorName == KeyPaintColorName || processColorName == KeyBrushLightColorName)) {
					processAccentColor = accentColor2;
					processBaseColor = originalCopyOfPalette[KeyPaintColorName].Value;
					if(IsNearPerceivedBrightness(processAccentColor, processBaseColor)) {
						switch(processColorName) {
							case KeyPaintColorName:
								return ColorizationMode.ExactAccent;
							case KeyBrushLightColorName:
								return ColorizationMode.Calculate;
						}
					}
					return ColorizationMode.AdaptiveLightness;
				}
				processAccentColor = accentColor;
				processBaseColor = originalCopyOfPalette[AccentPaintColorName].Value;
				if(IsNearPerceivedBrightness(processAccentColor, processBaseColor)) {
					switch(processColorName) {
						case AccentPaintColorName:
						case KeyPaintColorName:
							return ColorizationMode.ExactAccent;
						case AccentBrushLightColorName:
						case KeyBrushLightColorName:
							return ColorizationMode.Calculate;
					}
				}
				return ColorizationMode.AdaptiveLightness;
			}
			/// <summary>
			/// Example: original Key Paint differs from Accent Paint; with an empty second accent
			/// the key colors are skipped, and with a red second accent they are recolored from
			/// red.
			/// </summary>
			bool AllowConvertColor(string colorName, Color accnetColor2) {
				if(!colorNamesToConvert.Contains(colorName)) return false;
				if(colorName == AccentPaintLightColorName && !shouldProcessAccentPaint) return false;
				if((colorName == KeyPaintColorName || colorName == KeyBrushLightColorName) && !shouldProcessKeyPaint)
					return accnetColor2 != Color.Empty;
				return true;
			}
		}
	}
}
