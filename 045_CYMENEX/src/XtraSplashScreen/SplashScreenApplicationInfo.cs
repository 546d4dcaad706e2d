using System;

using System.Reflection;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraSplashScreen {
    public static class SplashScreenApplicationInfo {
        public static string Title;
        public static string Company;
        public static string Copyright;
        public static string Version;
        public static string AllRightsReserved;
        public static System.Version ApplicationVersion;
        static SplashScreenApplicationInfo() {
            InitializeDefaults();
        }
        static void InitializeDefaults() {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            // With no entry assembly, for example under an unmanaged host, every field keeps its
            // null default, AllRightsReserved included.
            if (entryAssembly == null) 
                return;
            Title = (entryAssembly.GetCustomAttribute(typeof(AssemblyTitleAttribute)) as AssemblyTitleAttribute)?.Title;
            Company = (entryAssembly.GetCustomAttribute(typeof(AssemblyCompanyAttribute)) as AssemblyCompanyAttribute)?.Company;
            Copyright = (entryAssembly.GetCustomAttribute(typeof(AssemblyCopyrightAttribute)) as AssemblyCopyrightAttribute)?.Copyright;
            string versionString = (entryAssembly.GetCustomAttribute(typeof(AssemblyVersionAttribute)) as AssemblyVersionAttribute)?.Version;
            if (string.IsNullOrEmpty(versionString)) {
                versionString = (entryAssembly.GetCustomAttribute(typeof(AssemblyFileVersionAttribute)) as AssemblyFileVersionAttribute)?.Version;
            }
            if (!string.IsNullOrEmpty(versionString)) {
                if (System.Version.TryParse(versionString, out ApplicationVersion))
                    Version = Localizer.Active.GetLocalizedString(StringId.Version) + " " + ApplicationVersion.ToString(3);
            }
            AllRightsReserved = Localizer.Active.GetLocalizedString(StringId.AllRightsReserved);
        }
    }
}
