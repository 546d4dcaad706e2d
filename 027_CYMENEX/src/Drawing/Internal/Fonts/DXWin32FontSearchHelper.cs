using CYMENEX.Drawing.PDF;

namespace CYMENEX.Drawing.Internal.Fonts;

/// <summary>
/// Helper class to search font faces and font families.
/// </summary>
internal static class DXWin32FontSearchHelper
{
    /// <summary>
    /// Matches the font face of an win32 name style based on the win32 font collection and name based on win32 name.
    /// </summary>
    /// <typeparam name="TWin32FontFace">The type of the win32 font face.</typeparam>
    /// <param name="collection">The win32 font collection.</param>
    /// <param name="win32Name">Name of the win32 font family.</param>
    /// <param name="style">The style.</param>
    public static DXFontFace MatchFaceByWin32Name<TWin32FontFace>(IDXWin32FontCollection<TWin32FontFace> collection,
        string win32Name, DXFontStyle style) where TWin32FontFace : IFontFace
    {
        var win32FontFamily = collection.FindWin32Family(win32Name);
        // Unknown win32 names yield null rather than a fallback face.
        if (win32FontFamily == null)
            return null;

        var descriptor = DXFontNamesHelper.GetDescriptor(win32Name, style);
        var result = DXFontSearchHelper<TWin32FontFace>.GetFirstMatchingFont(
            win32FontFamily.Faces,
            descriptor.Weight,
            descriptor.Stretch,
            descriptor.Slant);

        // The win32 family only groups faces; the final face comes from the typographic family
        // named by the matched face, or null when that family is absent.
        var fontFamily = collection.FindFamily(result.FontFace.FamilyName);
        if (fontFamily != null)
        {
            // A face chosen with simulated bold is re-queried as Bold rather than its own weight,
            // so the real bold face of the target family is preferred over synthesizing it.
            var weight = (result.FontSimulations & DXFontSimulations.Bold) != 0
                ? DXFontWeight.Bold
                : result.FontFace.Weight;

            // Simulated italic maps to Oblique, so the lookup asks for a slanted face instead of
            // the upright one that was emboldened or slanted.
            var slant = (result.FontSimulations & DXFontSimulations.Italic) != 0
                ? DXFontStyleSlant.Oblique
                : result.FontFace.Slant;

            return fontFamily.GetFirstMatchingFontFace(weight, result.FontFace.Stretch, slant);
        }

        return null;
    }
}
