/*
 * Exposes a pattern fill on the characters of a shape text range, with the forOutline flag handed
 * to the base. Getters read the first run's fill. Setters apply the change to each run through
 * ForEveryRunForChange. Every accessor calls CheckValid first, which relies on CalcIsValid below.
 */
using CYMENEX.Office.Drawing;


namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    using System.Drawing;
    using CYMENEX.Spreadsheet.Drawings;

    #region NativeShapeTextPatternFill

    internal class NativeShapeTextPatternFill : NativeShapeTextFillOutlineBase, ShapePatternFill
    {
        public NativeShapeTextPatternFill(NativeShapeTextRange nativeShapeTextRange, bool forOutline)
            : base(nativeShapeTextRange, forOutline)
        { }

        #region Overrides of NativeShapeTextFillOutlineBase

        /// <summary>
        /// Valid only when the first run has properties, its fill is a pattern fill, and IsMixed
        /// reports false.
        /// </summary>
        protected override bool CalcIsValid()
        {
            DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
            return
                characterProperties != null &&
                GetFill(characterProperties).FillType == DrawingFillType.Pattern &&
                !IsMixed();
        }

        #endregion

        #region ShapePatternFill Members

        public Color ForegroundColor
        {
            get
            {
                CheckValid(); return ((DrawingPatternFill) FirstFill).ForegroundColor.FinalColor;
            }
            set
            {
                CheckValid();

                // The cast to DrawingPatternFill is applied to each run's fill, not only the
                // first. The color is written to OriginalColor, while the getter returns
                // FinalColor.
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingPatternFill) GetFill(c)).ForegroundColor.OriginalColor.SetColorFromRGB(value));
            }
        }

        public Color BackgroundColor
        {
            get { CheckValid(); return ((DrawingPatternFill) FirstFill).BackgroundColor.FinalColor; }
            set
            {
                CheckValid();

                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingPatternFill) GetFill(c)).BackgroundColor.OriginalColor.SetColorFromRGB(value));
            }
        }

        public ShapeFillPatternType PatternType
        {
            get { CheckValid(); return ((DrawingPatternFill)FirstFill).PatternType; }
            set
            {
                CheckValid();

                // Converted from the API enum once, outside the per-run lambda.
                DrawingPatternType modelValue = value;
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingPatternFill) GetFill(c)).PatternType = modelValue);
            }
        }

        #endregion
    }

    #endregion
}
