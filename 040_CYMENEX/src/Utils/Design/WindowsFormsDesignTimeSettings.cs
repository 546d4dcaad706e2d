/*
 * Static helpers that give forms, user controls and appearances a fixed design-time look: a lazily
 * created default font, touch scale 1, touch UI off, and a named design skin. Controls receive the
 * font and touch settings, and an XtraForm additionally gets the design skin as its style. The
 * host-based overloads ask the host for an ILookAndFeelService to initialize the root
 * look-and-feel, and otherwise fall back to the design skin.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Skins;
using System.ComponentModel.Design;
using CYMENEX.LookAndFeel.Helpers;
using CYMENEX.LookAndFeel.DesignService;
using CYMENEX.Skins.XtraForm;
using CYMENEX.XtraEditors;

namespace CYMENEX.Utils.Design {
	public static class WindowsFormsDesignTimeSettings {
		[Browsable(false)]
		public static Font DefaultDesignTimeFont {
			get { 
				// Created on first read and reused by every later caller.
				if(defaultDesignTimeFont == null) {
					defaultDesignTimeFont = AppearanceObject.CreateDefaultFont();
				}
				return defaultDesignTimeFont;
			}
		}
		[Browsable(false)]
		public static float DesignTimeTouchScaleFactor {
			get { 
				return 1f;
			}
		}
		public static string DesignTimeSkinName {
			get {
				return "CYMENEX Design";
			}
		}
		public static void ApplyDesignSettings(BaseAppearanceCollection collection) {
			ApplyDesignTimeFont(collection);
		}
		/// <summary>
		/// Objects that are not font providers are ignored. When the design font equals the regular
		/// default font, the provider's font is cleared to null instead.
		/// </summary>
		public static void ApplyDesignTimeFont(object fontObject) {
			var provider = fontObject as IAppearanceDefaultFontProvider;
			if(provider == null) return;
			if(DefaultDesignTimeFont.Equals(AppearanceObject.DefaultFont)) {
				provider.DefaultFont = null;
				return;
			}
			provider.DefaultFont = DefaultDesignTimeFont;
		}
		public static void ApplyDesignSettings(AppearanceObject appearance) {
		}

		public static void ApplyDesignSettings(CYMENEX.XtraEditors.XtraForm form) {
			ApplyDesignTimeLookAndFeel(form.LookAndFeel);
			form.LookAndFeel.SetStyle(LookAndFeel.LookAndFeelStyle.Skin, false, false, WindowsFormsDesignTimeSettings.DesignTimeSkinName);
		}

		public static void ApplyDesignSettings(XtraUserControl control) {
			ApplyDesignTimeLookAndFeel(control.LookAndFeel);
		}

		public static void ApplyDesignSettings(CYMENEX.XtraEditors.XtraForm form, IServiceProvider host) {
			ApplyDesignSettingsCore(form, host);
		}
		public static void ApplyDesignSettings(XtraUserControl userControl, IServiceProvider host) {
			ApplyDesignSettingsCore(userControl, host);
		}
		public static void ApplyDesignSettings(XtraScrollableControl scrollableControl, IServiceProvider host) {
			ApplyDesignSettingsCore(scrollableControl, host);
		}

		/// <summary>
		/// Rejects a null container before comparing names.
		/// </summary>
		public static bool IsDesignTimeSkin(SkinContainer skinContainer) {
			Guard.ArgumentNotNull(skinContainer, "skinContainer");
			return IsDesignTimeSkin(skinContainer.SkinName);
		}
		/// <summary>
		/// Case-insensitive comparison. A null name never matches.
		/// </summary>
		public static bool IsDesignTimeSkin(string skinName) {
			return DesignTimeSkinName.Equals(skinName, StringComparison.OrdinalIgnoreCase);
		}
		static void ApplyDesignTimeLookAndFeel(ContainerUserLookAndFeel lookAndFeel) {
			ApplyDesignTimeFont(lookAndFeel);
			lookAndFeel.TouchScaleFactor = WindowsFormsDesignTimeSettings.DesignTimeTouchScaleFactor;
			// The chained assignment turns off both the form and the control touch UI modes.
			lookAndFeel.FormTouchUIMode = lookAndFeel.TouchUIMode = DefaultBoolean.False;
        }
		/// <summary>
		/// Calls GetService on the host, so the host must not be null. The service is used only
		/// when present and the registry helper disallows the default designer skin. Otherwise the
		/// design skin is set with a fixed palette name.
		/// </summary>
		static void ApplyDesignSettingsCore(ISupportLookAndFeel laf, IServiceProvider host) {
			ILookAndFeelService service = host.GetService(typeof(ILookAndFeelService)) as ILookAndFeelService;
			if (service != null && !RegistryDesignerSkinHelper.CanUseDefaultControlDesignersSkin) {
			    service.InitializeRootLookAndFeel(laf.LookAndFeel);
			} else {
			    laf.LookAndFeel.SetSkinStyle(WindowsFormsDesignTimeSettings.DesignTimeSkinName, "VS 2019 Blue");
			} 
		}

		static Font defaultDesignTimeFont;
	}
}
