/*
 * Converts between the chart model's ColorARGB and System.Drawing.Color by copying the alpha, red,
 * green and blue channels in either direction.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Charts.Model;
using Color = System.Drawing.Color;

namespace CYMENEX.XtraTreeMap.Native;

public static class ColorArgbExtensions
{
    public static Color ToColor(this ColorARGB colorModel)
    {
        // An empty model color becomes Color.Empty rather than an ARGB color built from its
        // channels.
        return !colorModel.IsEmpty ? Color.FromArgb(colorModel.A, colorModel.R, colorModel.G, colorModel.B) : Color.Empty;
    }

    public static ColorARGB ToColorARGB(this Color color)
    {
        return new ColorARGB(color.A, color.R, color.G, color.B);
    }
}
