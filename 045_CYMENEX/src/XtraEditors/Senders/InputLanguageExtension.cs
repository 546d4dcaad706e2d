/*
 * Helpers that read input-language cultures without throwing, and that check whether both text
 * directions are installed.
 */
namespace CYMENEX.XtraEditors.Senders
{
    using System.Globalization;
    using System.Windows.Forms;

    internal static class InputLanguageExtension
    {
        internal static CultureInfo GetCultureIfExists(this InputLanguage language)
        {
            // Culture can throw CultureNotFoundException; that case is turned into null so callers
            // only need to test for null.
            try
            {
                return language.Culture;
            }
            catch (CultureNotFoundException)
            {
                return null;
            }
        }

        internal static bool HasRightToLeftInputLanguagesInstalled()
        {
            var installedInputLanguages = InputLanguage.InstalledInputLanguages;
            bool rightToLeftIsAvailable = false;
            bool leftToRightIsAvailable = false;
            for (var i = 0; i < installedInputLanguages.Count; i++)
            {
                var culture = installedInputLanguages[i].GetCultureIfExists();
                // Languages whose culture cannot be resolved count toward neither direction.
                if (culture == null) continue;
                if (culture.TextInfo.IsRightToLeft)
                {
                    rightToLeftIsAvailable = true;
                }
                else
                {
                    leftToRightIsAvailable = true;
                }
            }

            // True only when both directions occur. For example, a single left-to-right language
            // gives false.
            return leftToRightIsAvailable && rightToLeftIsAvailable;
        }
    }
}
