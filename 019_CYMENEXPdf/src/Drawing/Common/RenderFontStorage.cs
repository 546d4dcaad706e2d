/*
 * Caches one render font per PdfFont and builds it on first request by picking a factory from the
 * font program's type: TrueType, CFF or Type1. If that yields null or throws, the substitute font
 * is cached instead. Cached values that implement IDisposable are disposed by RemoveRenderFont,
 * Clear or Dispose(), but not by the finalizer.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Pdf.Drawing.Common.Internal;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing.Common {
    public abstract class RenderFontStorage<TRenderFont> : IDisposable where TRenderFont : class {
        protected abstract TRenderFont SubstituteRenderFont(PdfFont font);
        
        protected abstract TRenderFont CreateTTFRenderFont(PdfFont font, byte[] ttfFile);
        protected abstract TRenderFont CreateCFFRenderFont(PdfFont font, byte[] cffFile);
        protected abstract TRenderFont CreateType1RenderFont(PdfFont font, PdfFontDataType1 type1File);


        public TRenderFont GetRenderFont(PdfFont font) {
            TRenderFont result;
            // A cache hit skips creation, so a font that was once substituted is never rebuilt
            // until it is removed or cleared.
            if (!storage.TryGetValue(font, out result)) {
                result = CreateRenderFont(font);
                if (result == null)
                    result = SubstituteRenderFont(font);
                // A null substitute is cached too, so later calls return null without trying
                // again.
                storage.Add(font, result);
            }
            return result;
        }
        public virtual void RemoveRenderFont(PdfFont font) {
            if (storage.TryGetValue(font, out TRenderFont renderFont))
                DisposeItem(renderFont);
            // Calling Remove on a font that is not cached does nothing.
            storage.Remove(font);
        }
        TRenderFont CreateRenderFont(PdfFont font) {
            try {
                PdfFontProgramFacade facade = font.FontProgramFacade;
                if (facade is PdfTrueTypeFontProgramFacade trueTypeFacade) {
                    return CreateTTFRenderFont(font, trueTypeFacade.Data);
                } else
                if (facade is PdfCFFFontProgramFacade cffFacade) {
                    return CreateCFFRenderFont(font, cffFacade.Data);
                } else
                if (facade is PdfType1FontProgramFacade type1Facade) {
                    return CreateType1RenderFont(font, type1Facade.Data);
                }
            } catch { }
            // Gives null both after an exception and for any facade that is not one of the three
            // handled types.
            return default;
        }

        protected virtual void Dispose(bool disposing) {
            // The finalizer path skips Clear, because the cached objects may already have been
            // finalized.
            if (disposing) Clear();
        }
        void DisposeItem(TRenderFont item) {
            if (item is IDisposable disposable)
                disposable.Dispose();
        }
        public virtual void Clear() {
            foreach (TRenderFont item in storage.Values)
                DisposeItem(item);
            storage.Clear();
        }
        #region Dispose
        ~RenderFontStorage() {
            Dispose(false);
        }
        #region IDisposable Members
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
        readonly IDictionary<PdfFont, TRenderFont> storage = new Dictionary<PdfFont, TRenderFont>();
        protected RenderFontStorage() {
        }
    }
}
