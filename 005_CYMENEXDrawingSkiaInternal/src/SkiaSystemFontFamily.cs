/*
 * Represents one installed family whose faces are loaded from the shared font manager the first
 * time Faces is read, then cached. Each style the manager reports becomes a descriptor, and styles
 * that convert to the same descriptor are matched only once. Each matched typeface is wrapped in
 * SkiaSharedFontData. The manager is passed in and disposed by the collection, while this class
 * disposes only the faces it created.
 */
using System.Collections.Generic;
using System.Diagnostics;

using SkiaSharp;

using CYMENEX.Drawing.Internal.Fonts;

namespace CYMENEX.Drawing.Skia.Internal;

internal class SkiaSystemFontFamily : SkiaFontFamily
{
    private readonly SKFontManager manager;
    private List<SkiaSharedFontData> fontFaces;

    public override IReadOnlyList<SkiaSharedFontData> Faces
    {
        get
        {
            // The list is built on the first read only; later reads return the cached list, even
            // if it is empty.
            if (fontFaces == null)
            {
                fontFaces = [];

                var mapped = new HashSet<DXFontDescriptor>();
                using var set = manager.GetFontStyles(Name);
                foreach (var style in set)
                {
                    var descriptor = new DXFontDescriptor(Name, (DXFontWeight)style.Weight,
                        style.Slant.ToDXFontSlant(), (DXFontStretch)style.Width);

                    // HashSet.Add returns false for a descriptor already seen, so two styles that
                    // convert to the same weight, slant and stretch are matched once.
                    if (mapped.Add(descriptor))
                    {
                        // A null match leaves that face out. Debug builds also stop at Debug.Fail.
                        var typeface = manager.MatchFamily(Name, style);
                        if (typeface != null)
                            fontFaces.Add(new SkiaSharedFontData(typeface));
                        else
                            Debug.Fail("Error in Skia font parsing.");
                    }
                }
            }

            return fontFaces;
        }
    }

    public SkiaSystemFontFamily(SKFontManager manager, string familyName) : base(familyName)
    {
        this.manager = manager;
    }

    public override void Dispose()
    {
        base.Dispose();
        // If Faces was never read, there are no faces to dispose.
        if (fontFaces != null)
        {
            foreach (var f in fontFaces)
                f.Dispose();

            fontFaces.Clear();
        }
    }
}
