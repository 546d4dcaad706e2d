/*
 * Holds the faces loaded for one private family, keeping at most one face for each combination of
 * weight, stretch and slant, and disposes them all when the family is disposed.
 */
using System.Collections.Generic;
using System.Linq;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal;

internal class SkiaPrivateFontFamily : SkiaFontFamily
{
    private readonly List<SkiaSharedFontData> faces = [];
    public override IReadOnlyList<SkiaSharedFontData> Faces => faces;

    public SkiaPrivateFontFamily(string familyName) : base(familyName)
    {
    }

    public bool AddFontFace(SkiaSharedFontData fontFace)
        => AddOnce(fontFace);

    /// <summary>
    /// If a face with the same weight, stretch and slant is already present, the new one is not
    /// added and false is returned, so the caller still owns it. Each call scans the whole list.
    /// </summary>
    private bool AddOnce(SkiaSharedFontData fontFace)
    {
        if (faces.Any(f => (f.Weight == fontFace.Weight) && (f.Stretch == fontFace.Stretch) &&
                           (f.Slant == fontFace.Slant)))
        {
            return false;
        }

        faces.Add(fontFace);

        return true;
    }


    /// <summary>
    /// The list is cleared after disposing, so a second Dispose does not dispose any face twice.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        foreach (var f in faces)
            f.Dispose();

        faces.Clear();
    }
}
