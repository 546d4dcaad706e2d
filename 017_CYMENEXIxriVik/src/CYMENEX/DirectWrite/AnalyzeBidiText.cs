/*
 * Turns a string into DirectWrite text-analysis runs and shaped glyph data for measurement and PDF
 * output. Each public static helper builds a TextAnalysis and runs bidi analysis and then script
 * analysis, so the runs carry both a bidi level and a script. The helper then either returns the
 * runs or shapes the first run against the font face of an IDWriteFontInfo. TextAnalysis owns a
 * native text analyzer and a callback helper that serves as both the analysis source and the sink.
 * Shaping fills 4096-entry glyph buffers that are reused across calls, then copies them into an
 * exact-size ShapedGlyphs. The Try helpers report any failure as null or false instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.DirectX;
using CYMENEX.DirectX.Common.DirectWrite;
using CYMENEX.DirectX.NativeInterop;
using CYMENEX.DirectX.NativeInterop.CCW;
using CYMENEX.DirectX.NativeInterop.DirectWrite;
using CYMENEX.DirectX.NativeInterop.DirectWrite.CCW;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal.Fonts.DirectWrite;
using CYMENEX.Office.Drawing;
using CYMENEX.Pdf.Native;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Unicode;
using CYMENEX.IxriVik.Unicode.TextAnalyzer;

namespace CYMENEX.DirectWrite
{
    public static class AnalyzeBidiText
    {
        /// <summary>
        /// The runs come from the analysis helper's list. The analysis uses a factory it created
        /// itself and releases it when the using block ends.
        /// </summary>
        public static IList<TextAnalysisRun> Analyze(string text, int textLength, bool rtlParagraph, string locale)
        {
            using (TextAnalysis analysis = new TextAnalysis(text, textLength, rtlParagraph, locale))
            {
                analysis.AnalyzeBidi();
                analysis.AnalyzeScript();
                return analysis.Runs;
            }
        }

        /// <summary>
        /// Returns null when DirectWrite measurement is switched off, when the font is not a
        /// DirectWrite font or has no face, or when analysis or shaping throws. Otherwise it
        /// returns the cluster map and per-glyph advances of the first run only.
        /// </summary>
        public static GlyphWidths TryShape(string str, FontInfo fontInfo)
        {
            if (!RichEditControlCompatibility.EnableDirectWriteMeasurement)
                return null;
            try
            {
                IDWriteFontInfo dwInfo = fontInfo as IDWriteFontInfo;
                if (dwInfo == null)
                    return null;
                DWriteFontFace fontFace = dwInfo.FontFace;
                if (fontFace == null)
                    return null;
                // Paragraph direction is fixed to right-to-left with no locale, and each call
                // creates a new factory.
                using (TextAnalysis analysis = new TextAnalysis(str, str.Length, true, null))
                {
                    analysis.AnalyzeBidi();
                    analysis.AnalyzeScript();
                    int glyphStart = 0;
                    // glyphStart starts at 0 and ShapeGlyphs advances it, but only the returned
                    // arrays are used here. The placement is not GDI-compatible.
                    ShapedGlyphs result = analysis.ShapeGlyphs(analysis.Runs, fontFace, fontInfo.Size, null, ref glyphStart, false);
                    return new GlyphWidths(result.GlyphClusters, result.Advances);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Like TryShape, but returns the full placement: indices, clusters, advances, offsets and
        /// glyph properties, with extra spacing added. It uses the font cache's factory instead of
        /// a new one, and the caller chooses the paragraph direction and GDI-compatible mode.
        /// </summary>
        public static bool TryGetDWritePlacementInfo(string str, FontInfo fontInfo, float spacing, out PdfDirectWriteGlyphRun glyphRun, bool gdiCompatible = false, bool rtl = true)
        {
            try
            {
                // Assigned first so every early return leaves the out parameter null.
                glyphRun = null;
                if (fontInfo == null || !RichEditControlCompatibility.EnableDirectWriteMeasurement)
                    return false;
                IDWriteFontInfo dwInfo = fontInfo as IDWriteFontInfo;
                if (dwInfo == null)
                    return false;
                DWriteFontFace fontFace = dwInfo.FontFace;
                if (fontFace == null)
                    return false;

                // This constructor borrows dwInfo.Factory, so disposing the analysis does not
                // release it.
                using (TextAnalysis analysis = new TextAnalysis(dwInfo.Factory, str, str.Length, rtl, null))
                {
                    analysis.AnalyzeBidi();
                    analysis.AnalyzeScript();
                    int glyphStart = 0;
                    // First throws when no run was produced, and the catch turns that into false.
                    TextAnalysisRun firstRun = analysis.Runs.First();
                    // A lone mirrored character gets bidi level 0, so GetGlyphs is told
                    // left-to-right for it and the resulting glyph run is flagged as not
                    // right-to-left.
                    if (str.Length == 1 && MirroredCharacters.Contains(str[0]))
                        firstRun.BidiLevel = 0;
                    ShapedGlyphs result = analysis.ShapeGlyphs(analysis.Runs, fontFace, fontInfo.Size, null, ref glyphStart, gdiCompatible);

                    // Spacing is added only to glyphs with a positive advance, so zero-width
                    // glyphs stay at zero. With spacing 1, advances 7.5, 0 and 6 become 8.5, 0 and
                    // 7. The arrays are changed in place.
                    for (int i = 0; i < result.Advances.Length; i++)
                    {
                        if (result.Advances[i] > 0)
                            result.Advances[i] += spacing;
                    }
                    // The right-to-left flag comes from the parity of the first run's level:
                    // levels 1 and 3 give true, levels 0 and 2 give false.
                    glyphRun = new PdfDirectWriteGlyphRun(str, result.GlyphIndices, result.GlyphClusters, result.Advances, result.Offsets, firstRun.BidiLevel % 2 != 0, result.GlyphProps, fontInfo.Size);
                    return true;
                }
            }
            catch (System.Exception)
            {
                glyphRun = null;
                return false;
            }
        }
    }
    /// <summary>
    /// Holds one shaping result. Glyph-level arrays are sized to the glyph count, while the cluster
    /// map and text properties are indexed by character. GlyphStart is this result's position in a
    /// running glyph sequence. The properties return the arrays themselves, so a caller that edits
    /// Advances changes this value's data.
    /// </summary>
    public struct ShapedGlyphs
    {
        /// <summary>
        /// Returned for null or empty run lists. The three arrays are zero-length, text properties,
        /// glyph properties, offsets and visual order stay null, and both counts are zero.
        /// </summary>
        public static readonly ShapedGlyphs Empty = new ShapedGlyphs() { advances = EmptyArray<float>.Instance, glyphIndices = EmptyArray<short>.Instance, glyphClusters = EmptyArray<short>.Instance };

        /// <summary>
        /// Size of TextAnalysis's reusable glyph buffers and the maximum glyph count passed to
        /// GetGlyphs.
        /// </summary>
        public const int MaxGlyphCount = 4096;

        readonly int glyphStart;
        readonly int glyphCount;

        readonly DWRITE_SHAPING_TEXT_PROPERTIES[] textProps;
        readonly DWRITE_SHAPING_GLYPH_PROPERTIES[] glyphProps;
        readonly DWRITE_GLYPH_OFFSET[] offsets;
        /// <summary>
        /// These three fields are not readonly so that the object initializer of Empty can assign
        /// them.
        /// </summary>
        float[] advances;
        short[] glyphIndices;
        short[] glyphClusters;
        readonly int[] visualOrder;
        public ShapedGlyphs(int glyphStart, int glyphCount, DWRITE_SHAPING_TEXT_PROPERTIES[] textProps, DWRITE_SHAPING_GLYPH_PROPERTIES[] glyphProps, DWRITE_GLYPH_OFFSET[] offsets, float[] advances, short[] glyphIndices, short[] glyphClusters, int[] visualOrder)
        {
            this.glyphStart = glyphStart;
            this.glyphCount = glyphCount;
            this.textProps = textProps;
            this.glyphProps = glyphProps;
            this.offsets = offsets;
            this.advances = advances;
            this.glyphIndices = glyphIndices;
            this.glyphClusters = glyphClusters;
            this.visualOrder = visualOrder;
        }
        public int GlyphStart { get { return glyphStart; } }
        public int GlyphCount { get { return glyphCount; } }
        public DWRITE_SHAPING_TEXT_PROPERTIES[] TextProps { get { return textProps; } }
        public DWRITE_SHAPING_GLYPH_PROPERTIES[] GlyphProps { get { return glyphProps; } }
        public DWRITE_GLYPH_OFFSET[] Offsets { get { return offsets; } }
        public float[] Advances { get { return advances; } }
        public short[] GlyphIndices { get { return glyphIndices; } }
        public short[] GlyphClusters { get { return glyphClusters; } }
        public int[] VisualOrder { get { return visualOrder; } }
    }
}
namespace CYMENEX.DirectWrite
{
    /// <summary>
    /// Wraps one native text analyzer over one string. The two constructors differ only in who owns
    /// the factory. The Analyze methods fill the callback helper's Runs and Breakpoints, and
    /// ShapeGlyphs then reads the first run. It must be disposed to release the runs, the analyzer,
    /// the helper and any factory it owns.
    /// </summary>
    class TextAnalysis : IDisposable
    {
        DWRITE_SHAPING_GLYPH_PROPERTIES[] glyphProps;
        short[] glyphIndices;
        short[] glyphClusters;
        string text;
        ICCWWrapper<TextAnalysisCallbackHelper> callbackHelper;
        DWriteTextAnalyzer textAnalyzer;
        DWriteFactory factory;
        bool disposeFactory;
        /// <summary>
        /// Borrows the caller's factory; disposeFactory is false, so Dispose leaves the factory
        /// alive.
        /// </summary>
        public TextAnalysis(DWriteFactory factory, string text, int textLength, bool rtlParagraph, string localeName)
        {
            Init(factory, false, text, textLength, rtlParagraph, localeName);
        }
        /// <summary>
        /// Creates its own factory, which Dispose releases together with the analysis.
        /// </summary>
        public TextAnalysis(string text, int textLength, bool rtlParagraph, string localeName)
        {
            Init(DWriteNativeInterop.CreateDwriteFactory(true), true, text, textLength, rtlParagraph, localeName);
        }

        int TextLength { get { return CallbackHelper.TextLength; } }
        TextAnalysisCallbackHelper CallbackHelper { get { return callbackHelper.Value; } }
        internal DWRITE_LINE_BREAKPOINT[] Breakpoints { get { return CallbackHelper.Breakpoints; } }
        internal DWriteFactory Factory { get { return factory; } }
        public List<TextAnalysisRun> Runs { get { return CallbackHelper.Runs; } }

        void Init(DWriteFactory factory, bool disposeFactory, string text, int textLength, bool rtlParagraph, string localeName)
        {
            this.factory = factory;
            this.disposeFactory = disposeFactory;
            this.text = text;
            this.textAnalyzer = factory.CreateTextAnalyzer();
            this.callbackHelper = TextAnalysisCallbackHelper.Create(text, textLength, rtlParagraph, localeName);
        }

        public void Dispose()
        {
            // Runs are disposed first, while the helper that holds the list is still alive; the
            // helper is released last.
            foreach (TextAnalysisRun run in Runs)
                run.Dispose();
            // The references are cleared unconditionally; for a borrowed factory this only drops
            // the reference without disposing it.
            if (textAnalyzer != null) textAnalyzer.Dispose(); textAnalyzer = null;
            if (disposeFactory && factory != null) factory.Dispose(); factory = null;
            callbackHelper.Dispose();
        }

        /// <summary>
        /// Each analysis pass covers the whole text from position 0. It passes the helper twice:
        /// once as the source that supplies the text and once as the sink that records results.
        /// </summary>
        public void AnalyzeLineBreakpoints()
        {
            textAnalyzer.AnalyzeLineBreakpoints(CallbackHelper, 0, TextLength, CallbackHelper);
        }
        public void AnalyzeBidi()
        {
            textAnalyzer.AnalyzeBidi(CallbackHelper, 0, TextLength, CallbackHelper);
        }
        public void AnalyzeScript()
        {
            textAnalyzer.AnalyzeScript(CallbackHelper, 0, TextLength, CallbackHelper);
        }
        public void AnalyzeNumberSubstitution()
        {
            textAnalyzer.AnalyzeNumberSubstitution(CallbackHelper, 0, TextLength, CallbackHelper);
        }

        /// <summary>
        /// Fallback when there is no font face. Each character becomes its own glyph, whose index
        /// is its UTF-16 code unit cast to short. Advances, offsets and cluster entries are zero
        /// and the visual order is the identity, so "ab" gives indices 97, 98 and visual order 0,
        /// 1.
        /// </summary>
        ShapedGlyphs ShapeGlyphsWithoutFontFace(string text, ref int glyphStart)
        {
            int actualCount = TextLength;

            short[] localGlyphIndices = text.Take(actualCount).Select(c => (short)c).ToArray();
            var result = new ShapedGlyphs(glyphStart, actualCount, new DWRITE_SHAPING_TEXT_PROPERTIES[actualCount],
                new DWRITE_SHAPING_GLYPH_PROPERTIES[actualCount], new DWRITE_GLYPH_OFFSET[actualCount], new float[actualCount],
                localGlyphIndices, new short[actualCount], Enumerable.Range(0, actualCount).ToArray());
            glyphStart += actualCount;
            return result;
        }
        /// <summary>
        /// Shapes one run with DirectWrite. GetGlyphs fills the shared buffers, then the glyph
        /// placement call produces advances and offsets sized to the actual glyph count, in
        /// GDI-compatible form when requested.
        /// </summary>
        ShapedGlyphs ShapeGlyphsWithFontFace(TextAnalysisRun run, string text, DWriteFontFace fontFace, float fontEmSize, string locale, ref int glyphStart, bool gdiCompatible)
        {
            DWRITE_SCRIPT_ANALYSIS scriptAnalysis = run.Script;
            int actualGlyphCount;
            // Text properties are per character, so this array is sized by text length rather than
            // glyph count.
            DWRITE_SHAPING_TEXT_PROPERTIES[] textProps = new DWRITE_SHAPING_TEXT_PROPERTIES[TextLength];
            // Direction comes from the parity of the run's bidi level, and at most MaxGlyphCount
            // glyphs fit the shared buffers.
            textAnalyzer.GetGlyphs(text, fontFace, run.IsSideways, (run.BidiLevel & 1) > 0, ref scriptAnalysis, locale, DWriteShapingFeatures.None, run.NumberSubstitution, ShapedGlyphs.MaxGlyphCount,
                glyphClusters, textProps, glyphIndices, glyphProps, out actualGlyphCount);

            float[] localGlyphAdvances = new float[actualGlyphCount];
            DWRITE_GLYPH_OFFSET[] localGlyphOffsets = new DWRITE_GLYPH_OFFSET[actualGlyphCount];
            if (gdiCompatible)
                textAnalyzer.GetGdiCompatibleGlyphPlacements(text, glyphClusters, textProps, glyphIndices, glyphProps, actualGlyphCount, fontFace, fontEmSize, 72.0f, run.IsSideways, (run.BidiLevel & 1) > 0, ref scriptAnalysis, locale, localGlyphAdvances, localGlyphOffsets);
            else
                textAnalyzer.GetGlyphPlacements(text, glyphClusters, textProps, glyphIndices, glyphProps, actualGlyphCount, fontFace, fontEmSize, run.IsSideways, (run.BidiLevel & 1) > 0, ref scriptAnalysis, locale, localGlyphAdvances, localGlyphOffsets);

            // Every glyph gets the level of the first run, so the visual order follows one
            // direction for the whole result.
            int[] visualOrder = new BidiOrdering(0, actualGlyphCount, index => Runs[0].BidiLevel).Produce();

            // Copies the used part of each shared buffer so the result does not alias buffers that
            // the next call reuses. The cluster map keeps one entry per character. For example,
            // three characters shaped into two glyphs give two indices and two properties but
            // three cluster entries.
            var result = new ShapedGlyphs(glyphStart, actualGlyphCount, textProps, this.Shrink(glyphProps, actualGlyphCount), localGlyphOffsets, localGlyphAdvances,
                this.Shrink(glyphIndices, actualGlyphCount), this.Shrink(glyphClusters, TextLength), visualOrder);
            glyphStart += actualGlyphCount;
            return result;
        }

        /// <summary>
        /// Only the first run is shaped, over the text from its start position to the end of the
        /// whole string. glyphStart is advanced by the number of glyphs produced, so successive
        /// calls can number glyphs continuously.
        /// </summary>
        public ShapedGlyphs ShapeGlyphs(System.Collections.Generic.IList<TextAnalysisRun> runs, DWriteFontFace fontFace, float fontEmSize, string locale, ref int glyphStart, bool gdiCompatible)
        {
            if (runs == null || runs.Count == 0)
                return ShapedGlyphs.Empty;
            TextAnalysisRun run = runs[0];
            string text = this.text.Substring(run.StartPos);

            if (fontFace == null)
                return ShapeGlyphsWithoutFontFace(text, ref glyphStart);

            // The buffers are allocated only when a font face is present, and only once per
            // analysis.
            InitGlyphBuffers();

            return ShapeGlyphsWithFontFace(run, text, fontFace, fontEmSize, locale, ref glyphStart, gdiCompatible);
        }
        /// <summary>
        /// Copies the first count items into a new array; Array.Copy throws if count exceeds the
        /// source length.
        /// </summary>
        T[] Shrink<T>(T[] source, int count)
        {
            T[] result = new T[count];
            Array.Copy(source, result, count);
            return result;
        }
        /// <summary>
        /// Lazily allocates the MaxGlyphCount-sized buffers that every shaping call on this
        /// analysis reuses.
        /// </summary>
        void InitGlyphBuffers()
        {
            if (this.glyphProps == null)
                this.glyphProps = new DWRITE_SHAPING_GLYPH_PROPERTIES[ShapedGlyphs.MaxGlyphCount];
            if (this.glyphIndices == null)
                this.glyphIndices = new short[ShapedGlyphs.MaxGlyphCount];
            if (this.glyphClusters == null)
                this.glyphClusters = new short[ShapedGlyphs.MaxGlyphCount];
        }
    }
}
