/*
 * Lists the installed fonts through a default Skia font manager and creates one lazily loading
 * family object per family name. The dictionary compares names ignoring case, so lookups such as
 * "arial" and "Arial" find the same family.
 */
using System;
using System.Collections.Generic;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal;

internal class SkiaSystemFontCollection : SkiaFontCollection
{
    private readonly SKFontManager manager;
    private readonly IDictionary<string, SkiaFontFamily> fontFamilies;

    protected override IDictionary<string, SkiaFontFamily> FontFamilies => fontFamilies;

    public SkiaSystemFontCollection()
    {
        manager = SKFontManager.CreateDefault();
        fontFamilies = new Dictionary<string, SkiaFontFamily>(StringComparer.OrdinalIgnoreCase);

        // If the manager is null, the collection stays empty.
        if (manager != null)
        {
            foreach (var family in manager.GetFontFamilies())
            {
                // Family names must be unique ignoring case, because Dictionary.Add throws
                // ArgumentException on a repeated key.
                fontFamilies.Add(family, new SkiaSystemFontFamily(manager, family));
            }
        }
    }

    public override void Dispose()
    {
        // Caches are cleared before the manager is disposed, since every family object holds that
        // same manager.
        ClearCaches();
        manager?.Dispose();
    }
}
