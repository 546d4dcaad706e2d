/*
 * Supplies DirectWrite font faces for font infos and caches one face per font info. When the font
 * repository has fonts, a face is looked up first in a private collection built from it, and
 * otherwise in the system font collection. The factory, both collections and the context are
 * created lazily on first access, and the context and private collection are built on the factory.
 * A lock guards the face cache, and Dispose releases the cached faces and then the native objects
 * the provider holds.
 */
using System;
using System.Collections.Generic;
using CYMENEX.DirectX.Common.DirectWrite;
using CYMENEX.DirectX.NativeInterop;
using CYMENEX.DirectX.NativeInterop.DirectWrite;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal.Fonts.DirectWrite;

namespace CYMENEX.DirectWrite
{
    internal class DWriteFontFaceProvider : IDWriteFontFaceProvider, IDisposable
    {
        /// <summary>
        /// Passed to CreateDwriteFactory when the factory is created lazily.
        /// </summary>
        readonly bool shared;
        DWriteFactory factory;
        DWriteFontCollection systemFontCollection;
        DirectWritePrivateFontCollection privateFontCollection;
        DirectWriteContext context;
        readonly object syncObject = new object();

        /// <summary>
        /// Dispose sets this to null after releasing the faces it holds.
        /// </summary>
        Dictionary<IDWriteFontInfo, DWriteFontFace> cachedFontFaces = new Dictionary<IDWriteFontInfo, DWriteFontFace>();
        protected Dictionary<IDWriteFontInfo, DWriteFontFace> CachedFontFaces { get { return cachedFontFaces; } }

        public DWriteFontFaceProvider(bool shared)
        {
            this.shared = shared;
        }
        /// <summary>
        /// Takes a ready-made factory and system collection, which Dispose still releases.
        /// </summary>
        internal DWriteFontFaceProvider(DWriteFactory factory, DWriteFontCollection systemFontCollection, bool shared)
        {
            this.shared = shared;
            this.factory = factory;
            this.systemFontCollection = systemFontCollection;
        }
        public DWriteFactory Factory
        {
            get
            {
                if (factory == null)
                    factory = DWriteNativeInterop.CreateDwriteFactory(shared);
                return factory;
            }
        }

        public DWriteFontCollection SystemFontCollection
        {
            get
            {
                if (systemFontCollection == null)
                    systemFontCollection = Factory.GetSystemFontCollection(false);
                return systemFontCollection;
            }
        }

        DirectWritePrivateFontCollection PrivateCollection
        {
            get
            {
                // Built on the lazily created context and on the repository's DirectWrite font
                // provider.
                if (privateFontCollection == null)
                    privateFontCollection = new DirectWritePrivateFontCollection(Context, DXFontRepository.Instance.GetFontProvider<CYMENEX.Drawing.Internal.Fonts.DirectWriteFontProvider>());
                return privateFontCollection;
            }
        }
        DirectWriteContext Context
        {
            get
            {
                if (context == null)
                    context = new DirectWriteContext(Factory);
                return context;
            }
        }

        public void Dispose()
        {
            // The null check is repeated under the lock so two concurrent Dispose calls do not
            // both dispose the faces.
            if (cachedFontFaces != null)
            {
                lock (syncObject)
                {
                    if (cachedFontFaces != null)
                    {
                        foreach (KeyValuePair<IDWriteFontInfo, DWriteFontFace> kvp in cachedFontFaces)
                            if (kvp.Value != null)
                                kvp.Value.Dispose();
                        cachedFontFaces = null;
                    }
                }
            }
            // The remaining objects are released with the factory last, since the context and
            // system collection were created from it.
            if (privateFontCollection != null)
                privateFontCollection.Dispose();
            privateFontCollection = null;
            if (systemFontCollection != null)
                systemFontCollection.Dispose();
            systemFontCollection = null;
            if (context != null)
                context.Dispose();
            context = null;
            if (factory != null)
                factory.Dispose();
            factory = null;
        }
        public DWriteFontFace GetDWriteFontFace(IDWriteFontInfo info)
        {
            lock (syncObject)
            {
                DWriteFontFace result;
                // A cached null is returned as well, so a font that was not found is not searched
                // again until its entry is removed.
                if (cachedFontFaces.TryGetValue(info, out result))
                    return result;
                // Creation happens inside the lock, so concurrent first requests for the same info
                // create only one face.
                cachedFontFaces[info] = result = CreateDWriteFontFace(info);
                return result;
            }
        }
        public void RemoveCachedFontFace(IDWriteFontInfo info)
        {
            lock (syncObject)
            {
                DWriteFontFace result;
                // An info with no entry is ignored.
                if (cachedFontFaces.TryGetValue(info, out result) && result != null)
                    result.Dispose();
                cachedFontFaces.Remove(info);
            }
        }
        /// <summary>
        /// Combines Regular with the Bold and Italic flags, and the font-names helper turns that
        /// into the family name, weight, stretch and slant that are actually searched. The private
        /// collection is tried only when the repository is not empty. A null from it falls through
        /// to the system collection, and a null from both is returned as is.
        /// </summary>
        protected DWriteFontFace CreateDWriteFontFace(IDWriteFontInfo info)
        {
            DXFontStyle style = DXFontStyle.Regular;
            if (info.Bold)
                style |= DXFontStyle.Bold;
            if (info.Italic)
                style |= DXFontStyle.Italic;
            CYMENEX.Drawing.Internal.Fonts.DXFontDescriptor descriptor = CYMENEX.Drawing.Internal.Fonts.DXFontNamesHelper.GetDescriptor(info.FontFamilyName, style);
            string familyName = descriptor.FamilyName;
            DWRITE_FONT_WEIGHT weight = descriptor.Weight;
            DWRITE_FONT_STRETCH stretch = descriptor.Stretch;
            DWRITE_FONT_STYLE slant = descriptor.Slant;
            if (!DXFontRepository.Instance.IsEmpty)
            {
                DWriteFontFace result = CreateDWriteFontFaceCore(PrivateCollection.Collection, familyName, weight, stretch, slant);
                if (result != null)
                    return result;
            }
            return CreateDWriteFontFaceCore(SystemFontCollection, familyName, weight, stretch, slant);
        }
        /// <summary>
        /// Returns null when the family name is absent. Otherwise the face comes from the first
        /// font matching weight, stretch and style, and the family and font wrappers are disposed
        /// once the face exists.
        /// </summary>
        DWriteFontFace CreateDWriteFontFaceCore(DWriteFontCollection fontCollection, string familyName, DWRITE_FONT_WEIGHT weight, DWRITE_FONT_STRETCH stretch, DWRITE_FONT_STYLE style)
        {
            int index;
            if (!fontCollection.FindFamilyName(familyName, out index))
                return null;
            using (DWriteFontFamily family = fontCollection.GetFontFamily(index))
            {
                using (DWriteFont1 font1 = family.GetFirstMatchingFont1(weight, stretch, style))
                {
                    return font1.CreateFontFace();
                }
            }
        }
    }
}
