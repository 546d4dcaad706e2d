/*
 * Registers private fonts from a file or a byte array and groups their faces into families keyed
 * by family name, ignoring case. Both public AddFontSource overloads pass a stream to the private
 * overload. That overload counts the faces in the data, loads each one as a Skia typeface and adds
 * it to a new or existing family. The inherited collection reads these families through the
 * FontFamilies override, and its caches are cleared before any registration or Clear changes them.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Drawing.Internal.Fonts.Sfnt;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal
{
    internal class SkiaFontProvider : SkiaFontCollection, IFontProvider
    {
        /// <summary>
        /// The comparer ignores case, so names that differ only in letter case share one family
        /// entry.
        /// </summary>
        private readonly Dictionary<string, SkiaFontFamily> families = new(StringComparer.OrdinalIgnoreCase);

        protected override IDictionary<string, SkiaFontFamily> FontFamilies => families;

        /// <summary>
        /// The returned face names are discarded here, and the file is closed once registration
        /// ends.
        /// </summary>
        public void AddFontSource(string fontFileName)
        {
            using (FileStream stream = new FileStream(fontFileName, FileMode.Open, FileAccess.Read))
                AddFontSource(stream);
        }

        public string[] AddFontSource(byte[] fontData)
        {
            using (MemoryStream stream = new MemoryStream(fontData))
                return AddFontSource(stream);
        }

        /// <summary>
        /// Returns one slot per face index. A slot stays null when Skia cannot load the face at
        /// that index.
        /// </summary>
        private string[] AddFontSource(Stream dataStream)
        {
            ClearCaches();

            // GetFontFileCount reads from the stream, so its position is restored before
            // SKData.Create takes the data. For example, a collection holding three faces is
            // loaded at indices 0, 1 and 2.
            long streamPosition = dataStream.Position;
            int fontFileCount = SfntFont.GetFontFileCount(dataStream);
            dataStream.Position = streamPosition;

            string[] fontNames = new string[fontFileCount];

            using (SKData data = SKData.Create(dataStream))
            {
                for (int fontIndex = 0; fontIndex < fontFileCount; fontIndex++)
                {
                    SKTypeface typeface = SKTypeface.FromData(data, fontIndex);

                    if (typeface != null)
                    {
                        SkiaSharedFontData sharedData = new SkiaSharedFontData(typeface);

                        fontNames[fontIndex] = sharedData.Win32FamilyName;

                        if (!families.TryGetValue(sharedData.FamilyName, out SkiaFontFamily font))
                        {
                            font = new SkiaPrivateFontFamily(sharedData.FamilyName);
                            families.Add(sharedData.FamilyName, font);
                        }

                        // When the family does not accept the face, this provider still owns the
                        // shared data, so it disposes it here.
                        if (!((SkiaPrivateFontFamily)font).AddFontFace(sharedData))
                            sharedData.Dispose();
                    }
                }
            }

            return fontNames;
        }

        /// <summary>
        /// Clears the caches and disposes every family, so no family registered before this call
        /// remains afterwards.
        /// </summary>
        public void Clear()
        {
            ClearCaches();

            foreach (SkiaFontFamily family in families.Values)
                family.Dispose();

            families.Clear();
        }

        public override void Dispose() => Clear();
    }
}
