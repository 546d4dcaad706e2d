/*
 * Lists the system font families once through a DirectWrite factory, caching each family with its
 * position in the collection, and hands that list to the base matcher. Later lookups reopen the
 * system collection through the instance's factory and map a cached family or font back to a
 * native DirectWrite font by its stored indices.
 */
using CYMENEX.DirectX.NativeInterop;
using CYMENEX.DirectX.NativeInterop.DirectWrite;
using CYMENEX.Drawing.Internal.Fonts;
using CYMENEX.Pdf.ContentGeneration.Fonts;
using System.Collections.Generic;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    public class DirectWriteFontSubstitutionEngine : FontMatcher<DirectWriteSystemFontFamily, DirectWriteSystemFont, DWriteFont>
    {
        /// <summary>
        /// Shared by every instance and filled once, by the static constructor.
        /// </summary>
        private static readonly IList<DirectWriteSystemFontFamily> systemFonts;

        static DirectWriteFontSubstitutionEngine()
        {
            systemFonts = new List<DirectWriteSystemFontFamily>();

            using (var factory = DWriteNativeInterop.CreateDwriteFactory(false))
            {
                using (var collection = factory.GetSystemFontCollection(false))
                {
                    var familyCount = collection.GetFontFamilyCount();

                    for (int i = 0; i < familyCount; i++)
                    {
                        // The family handle is disposed right after the wrapper is built, so the
                        // wrapper keeps index i for reopening the family later.
                        using (var familyHandle = collection.GetFontFamily(i))
                            systemFonts.Add(new DirectWriteSystemFontFamily(familyHandle, i));
                    }
                }
            }
        }

        private readonly DWriteFactory factory;

        public DirectWriteFontSubstitutionEngine(DWriteFactory factory)
            : base(systemFonts)
        {
            this.factory = factory;
        }

        /// <summary>
        /// The stored indices only resolve correctly while the system collection keeps the same
        /// family order it had when the cache was built.
        /// </summary>
        protected override DWriteFont GetNativeFont(DirectWriteSystemFont font)
        {
            using (var collection = factory.GetSystemFontCollection(false))
            {
                using (var familyHandle = collection.GetFontFamily(font.Family.FamilyIndex))
                    return familyHandle.GetFont(font.FontIndex);
            }
        }

        /// <summary>
        /// Asks the family for its first font matching the descriptor's weight, stretch and slant;
        /// the collection and family handles are disposed, but the returned font is not.
        /// </summary>
        protected override DWriteFont GetFirstMatchingNativeFont(DirectWriteSystemFontFamily family, DXFontDescriptor descriptor)
        {
            using (var collection = factory.GetSystemFontCollection(false))
            {
                using (var familyHandle = collection.GetFontFamily(family.FamilyIndex))
                    return familyHandle.GetFirstMatchingFont(descriptor.Weight, descriptor.Stretch, descriptor.Slant);
            }
        }
    }
}
