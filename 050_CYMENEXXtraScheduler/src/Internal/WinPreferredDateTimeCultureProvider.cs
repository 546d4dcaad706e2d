/*
 * Picks the culture used for scheduler dates and times, based on the Windows Forms settings.
 */
namespace CYMENEX.XtraScheduler.Internal {
    using System.Globalization;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraScheduler.Native;

    internal class WinPreferredDateTimeCultureProvider : IPreferredDateTimeCultureProvider {
        #region IPreferredDateTimeCultureProvider Members

        public CultureInfo CultureInfo {
            get {
                // CurrentCulture is used only when the setting names it; any other value falls
                // back to CurrentUICulture.
                if (WindowsFormsSettings.PreferredDateTimeCulture == DateTimeCulture.CurrentCulture)
                    return CultureInfo.CurrentCulture;
                else return CultureInfo.CurrentUICulture;
            }
        }

        #endregion
    }
}
