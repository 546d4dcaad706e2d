/*
 * Returns true when a type is SplashScreen or FluentSplashScreen or derives from either, and false
 * for null or any other type.
 */
using System;
using CYMENEX.XtraSplashForm;
using System.Reflection;

namespace CYMENEX.XtraSplashScreen {
    static class SplashScreenManagerHelper {
        #region static
        public static bool IsSplashScreen(Type type) {
            if (type == null)
                return false;
            return typeof(SplashScreen).IsAssignableFrom(type) || typeof(FluentSplashScreen).IsAssignableFrom(type);
        }
        #endregion
    }
}
