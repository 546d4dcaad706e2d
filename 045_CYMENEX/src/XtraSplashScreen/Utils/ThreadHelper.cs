/*
 * Prepares skinning for a splash screen's look and feel. First bonus skins are registered and
 * application settings are checked. Then user skin assemblies and the named user skin are
 * registered and skin patches applied, and finally the default look and feel is set to the skin
 * and palette. Registration comes before SetSkinStyle, so a user skin named here is already known
 * to SkinManager when it is selected.
 */
using System.Reflection;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors;
using CYMENEX.LookAndFeel.Design;
using CYMENEX.Skins;
using CYMENEX.Skins.Info;

namespace CYMENEX.XtraSplashScreen.Utils {
    static class ThreadHelper {
        public static void InitDefaultLookAndFeel(string skinName) {
            InitDefaultLookAndFeel(skinName, null);
        }
        public static void InitDefaultLookAndFeel(string skinName, string paletteName) {
            CYMENEX.Utils.Helpers.ReflectionHelper.InvokeRegisterBonusSkins();
            ApplicationSettingsHelper.ThreadCheckSettings();
            RegisterUserSkins(skinName);
            WindowsFormsSettings.CheckSplashScreenManagerSkinPatches();
            UserLookAndFeel.Default.SetSkinStyle(skinName, paletteName);
        }
        public static void RegisterUserSkins(string skinName) {
            RegisterAssembliesCore();
            RegisterSkinCore(skinName);
        }
        static void RegisterAssembliesCore() {
            System.Collections.ObjectModel.Collection<Assembly> userSkinAssemblies = WindowsFormsSettings.GetSplashScreenManagerUserSkinAssemblies();
            // An empty collection returns early and registers nothing.
            if (userSkinAssemblies.Count == 0) return;
            foreach (Assembly assembly in userSkinAssemblies)
                SkinManager.Default.RegisterAssembly(assembly);
        }
        static void RegisterSkinCore(string skinName) {
            SkinBlobXmlCreator skin = WindowsFormsSettings.GetSplashScreenManagerUserSkin(skinName);
            // The named skin is registered only when WindowsFormsSettings returns a skin for that
            // name.
            if (skin != null)
                SkinManager.Default.RegisterSkin(skin);
        }
    }
}
