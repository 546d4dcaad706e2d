/*
 * Shrinks a cell's font, or the fonts of its rich-text runs, until the measured text fits the
 * space left in the cell. Both public entry points fill fontsDatas, with slot 0 holding the cell's
 * display font and slots 1..n holding one entry per run. They then share one core that measures
 * the text and returns early if it already fits. Otherwise it bisects each size between 1 and the
 * current rounded size, looking fonts up in the document's FontCache by doubled size. The result
 * is written back to Cell.DisplayFormat and, for runs, to each MeasuredRun.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout;
namespace CYMENEX.SyvoRia.TileLayout {
	public class FontInfoSizeCalculator {        
		#region FontData
		/// <summary>
		/// Working state for one font. Because it is a struct held in an array, fields are updated
		/// in place through fontsDatas[i]; changing a copy would not be seen by the search.
		/// </summary>
		private struct FontData {
			public FontInfo FontInfo { get;  set; }
            public double Size { get; set; }
            public XlScriptType Script { get; set; }
            public string Text { get; set; }
        }
        #endregion

        readonly FontCache fontCache;
        readonly TextBoundsCalculator textBoundsCalculator;
        readonly ILayoutCalculatorBehaviour behaviour;

        /// <summary>
        /// Slot 0 is the cell font; its Text is the cell text only on the plain path and stays null
        /// for rich text. Slots 1..n follow the runs in order. Each entry point rebuilds this
        /// array.
        /// </summary>
        FontData[] fontsDatas;

		public FontInfoSizeCalculator(LayoutTileCell cell, Rectangle cellBounds, TextBoundsCalculator textBoundsCalculator, ILayoutCalculatorBehaviour behaviour, DocumentModel documentModel) {
            this.textBoundsCalculator = textBoundsCalculator;
            this.behaviour = behaviour;
            this.fontCache = documentModel.FontCache;
			this.Cell = cell;
            this.CellBounds = cellBounds;
		}

		#region Properties
		LayoutTileCell Cell { get; set; }
		Rectangle CellBounds { get; set; }
        TextBoundsCalculator TextBoundsCalculator { get { return this.textBoundsCalculator; } }
        ILayoutCalculatorBehaviour LayoutCalculatorBehaviour { get { return this.behaviour; } }
        FontCache FontCache { get { return fontCache; } }
        /// <summary>
        /// Returns a copy of slot 0, so it is only for reading; writes must go to fontsDatas[0].
        /// </summary>
        FontData CellFontData { get { return fontsDatas[0]; } }
        #endregion


        /// <summary>
        /// Identity by default. The rich-text overload replaces it, and the field keeps that
        /// function for any later call on the same instance, including the plain overload.
        /// </summary>
        Func<Size, Size> ScaleTextAreaSize = new Func<Size, Size>((size) => size);

        /// <summary>
        /// Plain-text path: one slot holding the cell text, measured through TextBoundsCalculator.
        /// The core's bool result is discarded here.
        /// </summary>
        public void ApplyShrinkToFitAlignment(int availableTextWidth, int angleInDegree) {
			this.fontsDatas = new FontData[1];
			this.fontsDatas[0].Text = Cell.TextFormat.Text;
			ApplyShrinkToFitAlignmentCore(availableTextWidth, angleInDegree, CalculateTextSize);
		}

        /// <summary>
        /// Rich-text path: returns true only when the text overflowed and was shrunk, and in that
        /// case it also updates each run's font and size.
        /// </summary>
        public bool ApplyShrinkToFitAlignment(List<MeasuredRun> runs, string text, int availableTextWidth, int angleInDegree, Func<Size, Size> scaleTextAreaSize) {
            this.ScaleTextAreaSize = scaleTextAreaSize;
            this.Initialize(runs, text);
            var result = ApplyShrinkToFitAlignmentCore(availableTextWidth, angleInDegree, CalculateRichTextSize);
            if (result)
                ChangeFontInfo(runs);
            return result;
        }

        private bool ApplyShrinkToFitAlignmentCore(int availableTextWidth, int angleInDegree, Func<int, Size> calculateTextSize) {
            FontInfo fontInfo = Cell.DisplayFormat.FontInfo;
            LayoutCellFont cellFont = Cell.DisplayFormat.Font;
            fontsDatas[0].FontInfo = fontInfo;
            fontsDatas[0].Size = cellFont.Size;
            fontsDatas[0].Script = cellFont.Script;

            Rectangle bounds = CellBounds;

            Size availableSize;
            // int.MaxValue leaves height unconstrained for horizontal text, so only width decides
            // the first fit test.
            int availableHeight = int.MaxValue;
            Func<FontInfo, Rectangle, Size> calculateTextBounds = CalculateTextBounds;
            if (RotatedTextUtils.IsRotated(angleInDegree)) {
                // Fonts are rebuilt with rotation 0 for measuring; the real rotation is applied
                // only by CreateFontInfos after the search.
                ResetAngleInFontInfos();
                // Rotated text may use the cell height less two column gaps, after scaling.
                availableHeight = CalculateRotated90TextBounds(fontInfo, CellBounds).Height;
                // At exactly plus or minus 90 degrees the text runs along the cell height, so
                // width is lifted to int.MaxValue and only height limits it.
                if (Math.Abs(angleInDegree) == 90) {
                    bounds.Width = int.MaxValue;
                    availableTextWidth = int.MaxValue;
                    calculateTextBounds = CalculateRotated90TextBounds;
                }
                else
                    calculateTextBounds = CalculateRotatedTextBounds;
            }
            else
                bounds.Height = int.MaxValue;
            availableSize = new Size(availableTextWidth, availableHeight);
            Size textSize = calculateTextSize(angleInDegree);
            // Only an overflow in some dimension triggers shrinking; an exact fit or a smaller
            // size leaves the font unchanged.
            bool shouldResizeText = CompareTextSize(textSize, availableSize) > 0;
            if (!shouldResizeText)
                return false;
            // The search writes trial fonts into DisplayFormat while measuring, so the cell is
            // given a clone before it starts.
            Cell.DisplayFormat = Cell.DisplayFormat.Clone();
            CalculateFontInfo(bounds, angleInDegree, calculateTextSize, calculateTextBounds);
            ChangeCellFontInfo();
            return true;
        }

        /// <summary>
        /// Bisects each slot between 1 and its current size rounded to whole points; midpoints stay
        /// fractional and only font sizes are rounded. The search stops on an exact fit, or when a
        /// midpoint rounds to the size already tried, and then uses the lower bound. Example, size
        /// 11: tries 6; too big, tries 3.5 (4); fits, tries 4.75 (5); too big, tries 4.125 (4);
        /// fits, and 4.4375 also rounds to 4, so 4.125 is kept and the final size is 4.
        /// </summary>
        public void CalculateFontInfo(Rectangle bounds, int angleInDegree, Func<int, Size> calculateTextSize, Func<FontInfo, Rectangle, Size> calculateTextBounds) {
            double[] maxSize = GetMaxSize();
            double[] minSize = GetMinSize();

            double[] currentFontSize;
            while (true) {
                currentFontSize = GetCurrentSize(maxSize, minSize);
                // A false result means no slot's rounded size changed, so the search has
                // converged.
                if (!CheckAndCreateFontInfos(currentFontSize, 0)) {
                    currentFontSize = minSize;
                    break;
                }

                Size textBounds = calculateTextBounds(CellFontData.FontInfo, bounds);
                Size textSize = calculateTextSize(angleInDegree);
                int compareResult = CompareTextSize(textSize, textBounds);
                if (compareResult == 0) {
                    break;
                }
                else if (compareResult > 0) 
                    maxSize = currentFontSize;
                else
                    minSize = currentFontSize;
            }

            // Rebuilds every slot at the final size with the real rotation, replacing the
            // rotation-0 fonts used for measuring.
            CreateFontInfos(currentFontSize, angleInDegree);
        }

        /// <summary>
        /// Returns 1 if either dimension overflows, 0 if neither does and at least one matches
        /// exactly, otherwise -1. Example: text 100x20 in bounds 100x50 gives 0.
        /// </summary>
        protected int CompareTextSize(Size textSize, Size textBounds) {
            if (textSize.Width > textBounds.Width || textSize.Height > textBounds.Height)
                return 1;
            else
                if (textSize.Width == textBounds.Width || textSize.Height == textBounds.Height)
                return 0;
            else
                return -1;
        }


        Size CalculateTextSize(int angleInDegree) {
            return TextBoundsCalculator.CalculateTextSize(fontsDatas[0].Text, fontsDatas[0].FontInfo, FontCache, angleInDegree);
        }

        /// <summary>
        /// Height is that of an "x" in the cell font. Width is the sum of each run's own measured
        /// width, skipping slot 0. The box is then rotated and converted to layout units by the
        /// behaviour.
        /// </summary>
        Size CalculateRichTextSize(int angleInDegree) {
            int width = 0;
            int height = FontCache.Measurer.MeasureString("x", CellFontData.FontInfo).Height;
            for (int i = 1; i < fontsDatas.Length; i++)
                width += FontCache.Measurer.MeasureString(fontsDatas[i].Text, fontsDatas[i].FontInfo).Width;
            var size= RotatedTextUtils.ApplyRotationRelativeHorizon(new Size(width, height), angleInDegree);
            return new Size(LayoutCalculatorBehaviour.ConvertUnit(size.Width), LayoutCalculatorBehaviour.ConvertUnit(size.Height));
        }

        void ResetAngleInFontInfos() {
            for (int i = 0; i < fontsDatas.Length; i++)
                fontsDatas[i].FontInfo = GetFontInfoCore(fontsDatas[i].FontInfo, (int)CalculateDoubleFontInfoSize(fontsDatas[i].Size), fontsDatas[i].Script, 0);
        }
				
        /// <summary>
        /// Only slots whose doubled rounded size differs from the stored one get a new font, and
        /// their stored Size becomes a whole number. Returns true if any slot changed.
        /// </summary>
        bool CheckAndCreateFontInfos(double[] fontSize, int textRotation) {
            bool result = true;
            for (int i = 0; i < fontsDatas.Length; i++) {
                double doubleFontInfoSize = CalculateDoubleFontInfoSize(fontSize[i]);
                if (Math.Abs(CalculateDoubleFontInfoSize(fontsDatas[i].Size) - doubleFontInfoSize) > 0) {
                    result = false;
                    fontsDatas[i].FontInfo = GetFontInfoCore(fontsDatas[i].FontInfo, (int)doubleFontInfoSize, fontsDatas[i].Script, textRotation);
                    fontsDatas[i].Size = doubleFontInfoSize / 2;
                }
            }

            return !result;
        }

        void CreateFontInfos(double[] fontSize, int textRotation) {
            for (int i = 0; i < fontsDatas.Length; i++) {
                double doubleFontInfoSize = CalculateDoubleFontInfoSize(fontSize[i]);
                fontsDatas[i].FontInfo = GetFontInfoCore(fontsDatas[i].FontInfo, (int)doubleFontInfoSize, fontsDatas[i].Script, textRotation);
                fontsDatas[i].Size = doubleFontInfoSize / 2;
            }
        }

        /// <summary>
        /// Finds the cached FontInfo with the same name and styles at the doubled size, with the
        /// script converted and the given rotation.
        /// </summary>
        FontInfo GetFontInfoCore(FontInfo font, int doubleFontSize, XlScriptType fontScript, int textRotation) {
            int index = FontCache.CalcFontIndex(font.Name, doubleFontSize, font.Bold, font.Italic, RunFontInfo.ConvertScript(fontScript), font.Strikeout, font.Underline, textRotation);
            return FontCache[index];
        }

        /// <summary>
        /// Rounds half away from zero, then doubles: 4.5 gives 10 and 4.4 gives 8.
        /// </summary>
        double CalculateDoubleFontInfoSize(double size) {
            return Math.Round(size, MidpointRounding.AwayFromZero) * 2;
        }

        protected void ChangeCellFontInfo() {
            Cell.DisplayFormat.FontInfo = CellFontData.FontInfo;
            Cell.TextFormat.TextBounds = TextBoundsCalculator.CreateTextBounds(CellBounds, Cell);
        }

        /// <summary>
        /// Writes the slot 0 font into the cell (the fontInfo argument is that same font at its
        /// call site) so the bounds reflect the trial size. Width is scaled, but height comes
        /// unscaled from cellBounds, which is int.MaxValue for horizontal text.
        /// </summary>
        Size CalculateTextBounds(FontInfo fontInfo, Rectangle cellBounds) {
            Cell.DisplayFormat.FontInfo = CellFontData.FontInfo;
            Size textBounds = TextBoundsCalculator.CreateTextBounds(cellBounds, Cell).Size;
            textBounds = ScaleTextAreaSize(textBounds);
            return new Size(textBounds.Width, cellBounds.Height);
        }

        /// <summary>
        /// Uses the whole cell size less two column gaps for the font, without the cell's text
        /// bounds.
        /// </summary>
        Size CalculateRotated90TextBounds(FontInfo fontInfo, Rectangle cellBounds) {
            Size textBounds = cellBounds.Size;
            textBounds.Height -= TextBoundsCalculator.CalcTwoColumnGaps(fontInfo);
            return ScaleTextAreaSize(textBounds);
        }

        /// <summary>
        /// Like CalculateTextBounds, but keeps the text-bounds height less two column gaps and
        /// scales both dimensions.
        /// </summary>
        Size CalculateRotatedTextBounds(FontInfo fontInfo, Rectangle cellBounds) {
            Cell.DisplayFormat.FontInfo = CellFontData.FontInfo;
            Rectangle textBounds = TextBoundsCalculator.CreateTextBounds(cellBounds, Cell);
            textBounds.Height -= TextBoundsCalculator.CalcTwoColumnGaps(fontInfo);
            return ScaleTextAreaSize(textBounds.Size);
        }

        /// <summary>
        /// Upper bounds are the current sizes rounded to whole points; every lower bound starts at
        /// 1.
        /// </summary>
        double[] GetMaxSize() {
            double[] maxSize = new double[fontsDatas.Length];
            for (int i = 0; i < fontsDatas.Length; i++)
                maxSize[i] = Math.Round(fontsDatas[i].Size, MidpointRounding.AwayFromZero);
            return maxSize;
        }

        double[] GetMinSize() {
            double[] minSize = new double[fontsDatas.Length];
            for (int i = 0; i < fontsDatas.Length; i++)
                minSize[i] = 1;
            return minSize;
        }

        double[] GetCurrentSize(double[] maxSize, double[] minSize) {
            double[] currentSize = new double[maxSize.Length];
            for (int i = 0; i < maxSize.Length; i++)
                currentSize[i] = (maxSize[i] + minSize[i]) / 2;
            return currentSize;
        }

        /// <summary>
        /// Slot 0 is left at its default here and is filled by the core from the cell's display
        /// format. Substring throws if a run reaches past the end of text.
        /// </summary>
        void Initialize(List<MeasuredRun> runs, string text) {
            fontsDatas = new FontData[runs.Count + 1];
            for (int i = 1; i <= runs.Count; i++) {
                var run = runs[i - 1];
                fontsDatas[i].FontInfo = run.FontInfo;
                fontsDatas[i].Size = run.Font.Size;
                fontsDatas[i].Script = run.Font.Script;
                fontsDatas[i].Text = text.Substring(run.StartIndex, run.Length);
            }
        }

        /// <summary>
        /// Copies each run's chosen font back; Font.Size is rounded to whole points through the
        /// doubled value.
        /// </summary>
        void ChangeFontInfo(List<MeasuredRun> runs) {
            for (int i = 1; i <= runs.Count; i++) {
                var run = runs[i - 1];
                run.FontInfo = fontsDatas[i].FontInfo;
                run.Font.Size = CalculateDoubleFontInfoSize(fontsDatas[i].Size) / 2;
            }
        }

    }
}
