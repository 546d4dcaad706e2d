/*
 * Chooses a tree map tile's color from the item's own color value. It falls back to the base
 * colorizer's palette color only when the item has none.
 */
using CYMENEX.TreeMap;
using Color = System.Drawing.Color;
using ColorTranslator = System.Drawing.ColorTranslator;
using ITreeMapItem = CYMENEX.TreeMap.ITreeMapItem;

namespace CYMENEX.XtraTreeMap.Native;

public class TreeMapColorObjectColorizer : TreeMapPaletteColorizer
{
    protected override Color GetItemColor(ITreeMapItem item, TreeMapItemGroupInfo group)
    {
        var color = (item as TreeMapItem)?.Color;
        if (color == null)
            return base.GetItemColor(item, group);
        // Ints are packed 32-bit ARGB values; strings are parsed as HTML colors.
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
        // Unparseable strings and other value types end here.
        return Color.Empty;
    }
}
