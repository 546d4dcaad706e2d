/*
 * Declares a repository that turns colors and shading into integer indexes and back, and exposes
 * the palette and office theme. Shading can be registered from a ShadingInfo, from two color
 * indexes or from two Colors.
 */
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
    public interface IShadingRepository {
        int GetColorIndex(Color color);
        int GetShadingIndex(ShadingInfo shadingInfo);
        /// <summary>
        /// All arguments are optional: color indexes default to 0 and the pattern defaults to
        /// Clear.
        /// </summary>
        int GetShadingIndex(int backColorIndex = 0, int foreColorIndex = 0, ShadingPattern shadingPattern = ShadingPattern.Clear);
        int GetShadingIndex(Color backColor, Color foreColor, ShadingPattern shadingPattern = ShadingPattern.Clear);
        ColorModelInfo GetColorInfo(int colorIndex);
        ShadingInfo GetShadingInfo(int shadingIndex);

        Palette Palette { get; }
        IOfficeTheme OfficeTheme { get; }
    }
}
