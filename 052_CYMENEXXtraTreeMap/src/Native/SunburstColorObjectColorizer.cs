/*
 * Chooses a sunburst segment's color, letting a per-item color value override the palette color
 * computed by the base colorizer.
 */
using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;
using ISunburstItem = CYMENEX.TreeMap.ISunburstItem;

namespace CYMENEX.XtraTreeMap.Native;

public class SunburstColorObjectColorizer : SunburstPaletteColorizer
{
    protected override Color GetItemColor(ISunburstItem item, SunburstItemGroupInfo group)
    {
        Color itemColor = base.GetItemColor(item, group);
        object color = (item as SunburstItem)?.Color;
        if (color == null)
            return itemColor;
        // An int is taken as a packed 32-bit ARGB value, with alpha in the top byte.
        if (color is int)
            return Color.FromArgb((int)color);
        if (color is Color)
            return (Color)color;
        if (color is string)
            try
            {
                return ColorTranslator.FromHtml((string)color);
            }
            catch
            {
            }
        // Reached for unparseable strings and any other value type; the palette color is not used
        // then.
        return Color.Empty;
    }
}
