/*
 * Returns installed font family names, reading them from GDI+ when the drawing engine reports it
 * available, and otherwise from a font engine that is created and disposed within the call.
 */
using System.Linq;
using System.Drawing.Text;

using CYMENEX.Drawing.Internal.Fonts;

namespace CYMENEX.Drawing.Internal
{
    public static class FontNameProvider
    {
        public static string[] GetFontFamiliesNames()
        {
            string[] names;
            if (DXDrawingEngine.IsGDIPlusAvailable)
            {
                // Keeps only families that have a non-empty name and a Regular style.
                names = global::System.Drawing.FontFamily.Families.Where(family => !string.IsNullOrEmpty(family.Name) && family.IsStyleAvailable(global::System.Drawing.FontStyle.Regular)).Select(f => f.Name).ToArray();
            }
            else
            {
                using (var fontEngine = DXDrawingEngine.CreateFontEngine())
                {
                    // Distinct collapses repeated GDI family names into one entry.
                    names = fontEngine.GetFontsInfo().Select((family) => family.GdiFamilyName).Distinct().ToArray();
                }
            }
            return names;
        }
    }
}
