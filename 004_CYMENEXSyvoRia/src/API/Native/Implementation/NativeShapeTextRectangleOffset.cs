/*
 * Maps the four sides of a rectangle offset onto rectangle properties of text-run fills. An
 * abstract base handles the sides, and four small subclasses bind it to the gradient fill
 * rectangle, the gradient tile rectangle, the blip fill rectangle and the blip source rectangle.
 * Reads go to the first run's fill after the owning fill's CheckValid. A side change builds a
 * whole new RectangleOffset with that side replaced. The subclass then assigns it to every run's
 * fill through ForEveryRunForChange. Each wrapper's validity follows its owning fill, so it
 * becomes unusable whenever the fill's type changes or the range is mixed.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.Spreadsheet.Drawings;


namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    using CYMENEX.Office.Drawing;
    using CYMENEX.Spreadsheet.Drawings;

    #region NativeShapeTextRectangleOffsetBase

    /// <summary>
    /// Subclasses supply only ModelRectangleOffset and CalcIsValid; the four public sides are
    /// shared.
    /// </summary>
    internal abstract class NativeShapeTextRectangleOffsetBase : NativeShapeTextObjectBase, ShapeRectangleOffset
    {
        protected NativeShapeTextRectangleOffsetBase(NativeShapeTextRange nativeShapeTextRange)
            : base(nativeShapeTextRange)
        { }

        #region ShapeRectangleOffset Members

        public double Left
        {
            get { CheckValid(); return ConvertFromPercentage(ModelRectangleOffset.LeftOffset); }
            set
            {
                CheckValid();
                // RectangleOffset's constructor takes bottom, left, right, top in that order. Each
                // setter copies the other three sides into their slots and swaps in only the
                // changed one.
                int modelLeftOffset = ConvertToPercentage(value);
                // The write is skipped when the converted value equals the stored one, so an
                // unchanged assignment does not touch every run.
                if (ModelRectangleOffset.LeftOffset != modelLeftOffset)
                    ModelRectangleOffset = new RectangleOffset(ModelRectangleOffset.BottomOffset, modelLeftOffset, ModelRectangleOffset.RightOffset, ModelRectangleOffset.TopOffset);
            }
        }

        public double Top
        {
            get { CheckValid(); return ConvertFromPercentage(ModelRectangleOffset.TopOffset); }
            set
            {
                CheckValid();
                int modelTopOffset = ConvertToPercentage(value);
                if (ModelRectangleOffset.TopOffset != modelTopOffset)
                    ModelRectangleOffset = new RectangleOffset(ModelRectangleOffset.BottomOffset, ModelRectangleOffset.LeftOffset, ModelRectangleOffset.RightOffset, modelTopOffset);
            }
        }

        public double Right
        {
            get { CheckValid(); return ConvertFromPercentage(ModelRectangleOffset.RightOffset); }
            set
            {
                CheckValid();
                int modelRightOffset = ConvertToPercentage(value);
                if (ModelRectangleOffset.RightOffset != modelRightOffset)
                    ModelRectangleOffset = new RectangleOffset(ModelRectangleOffset.BottomOffset, ModelRectangleOffset.LeftOffset, modelRightOffset, ModelRectangleOffset.TopOffset);
            }
        }

        public double Bottom
        {
            get { CheckValid(); return ConvertFromPercentage(ModelRectangleOffset.BottomOffset); }
            set
            {
                CheckValid();
                int modelBottomOffset = ConvertToPercentage(value);
                if (ModelRectangleOffset.BottomOffset != modelBottomOffset)
                    ModelRectangleOffset = new RectangleOffset(modelBottomOffset, ModelRectangleOffset.LeftOffset, ModelRectangleOffset.RightOffset, ModelRectangleOffset.TopOffset);
            }
        }

        #endregion

        /// <summary>
        /// The getter returns the first run's rectangle, and the setter replaces the whole
        /// rectangle on every run. A side setter reads it up to four times, repeating the first-run
        /// lookup each time.
        /// </summary>
        protected abstract RectangleOffset ModelRectangleOffset { get; set; }

        static int ConvertToPercentage(double value)
        {
            // Each side is stored as an integer percentage and converted through
            // DrawingValueConverter in both directions.
            return DrawingValueConverter.ToPercentage(value);
        }

        static double ConvertFromPercentage(int value)
        {
            return DrawingValueConverter.FromPercentage(value);
        }
    }

    #endregion

    #region NativeShapeTextGradientFillRectangleOffset

    /// <summary>
    /// Binds the sides to the gradient fill's FillRect.
    /// </summary>
    internal class NativeShapeTextGradientFillRectangleOffset : NativeShapeTextRectangleOffsetBase
    {
        readonly NativeShapeTextGradientFill fill;
        
        public NativeShapeTextGradientFillRectangleOffset(NativeShapeTextGradientFill fill)
            : base(fill.NativeShapeTextRange)
        {
            this.fill = fill;
        }

        #region Overrides of NativeShapeTextRectangleOffsetBase

        protected override RectangleOffset ModelRectangleOffset
        {
            // Checks the owning fill, not this wrapper, before reading the first run's gradient
            // fill.
            get { fill.CheckValid(); return ((DrawingGradientFill)fill.FirstFill).FillRect; }
            set
            {
                fill.CheckValid();
                // Assigns the same RectangleOffset value to every run's gradient fill.
                fill.NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill) fill.GetFill(c)).FillRect = value);
            }
        }

        protected override bool CalcIsValid()
        {
            // Validity follows the owning fill, so the wrapper goes invalid exactly when the fill
            // does.
            return fill.IsValid;
        }
        #endregion
    }

    #endregion

    #region NativeShapeTextGradientTileRectangleOffset
    
    /// <summary>
    /// Binds the sides to the gradient fill's TileRect, with the same read and write path as the
    /// fill rectangle.
    /// </summary>
    internal class NativeShapeTextGradientTileRectangleOffset : NativeShapeTextRectangleOffsetBase
    {
        readonly NativeShapeTextGradientFill fill;

        public NativeShapeTextGradientTileRectangleOffset(NativeShapeTextGradientFill fill)
            : base(fill.NativeShapeTextRange)
        {
            this.fill = fill;
        }

        #region Overrides of NativeShapeTextRectangleOffsetBase

        protected override RectangleOffset ModelRectangleOffset
        {
            get { fill.CheckValid(); return ((DrawingGradientFill)fill.FirstFill).TileRect; }
            set
            {
                fill.CheckValid();
                fill.NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingGradientFill) fill.GetFill(c)).TileRect = value);
            }
        }

        protected override bool CalcIsValid()
        {
            return fill.IsValid;
        }
        #endregion
    }

    #endregion

    #region NativeShapeTextBlipFillRectangleOffset

    /// <summary>
    /// Binds the sides to the blip fill's FillRectangle.
    /// </summary>
    internal class NativeShapeTextBlipFillRectangleOffset : NativeShapeTextRectangleOffsetBase
    {
        readonly NativeShapeTextPictureFill fill;
        
        public NativeShapeTextBlipFillRectangleOffset(NativeShapeTextPictureFill fill)
            : base(fill.NativeShapeTextRange)
        {
            this.fill = fill;
        }
        

        #region Overrides of NativeShapeTextRectangleOffsetBase

        protected override RectangleOffset ModelRectangleOffset
        {
            get { fill.CheckValid(); return ((DrawingBlipFill)fill.FirstFill).FillRectangle; }
            set
            {
                fill.CheckValid();
                // Every run's blip fill gets the same rectangle value.
                fill.NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) fill.GetFill(c)).FillRectangle = value);
            }
        }

        protected override bool CalcIsValid()
        {
            return fill.IsValid;
        }
        #endregion
    }

    #endregion

    #region NativeShapeTextBlipFillSourceRectangleOffset

    /// <summary>
    /// Binds the sides to the blip fill's SourceRectangle.
    /// </summary>
    internal class NativeShapeTextBlipFillSourceRectangleOffset : NativeShapeTextRectangleOffsetBase
    {
        readonly NativeShapeTextPictureFill fill;

        public NativeShapeTextBlipFillSourceRectangleOffset(NativeShapeTextPictureFill fill)
            : base(fill.NativeShapeTextRange)
        {
            this.fill = fill;
        }
        

        #region Overrides of NativeShapeTextRectangleOffsetBase

        protected override RectangleOffset ModelRectangleOffset
        {
            get { fill.CheckValid(); return ((DrawingBlipFill)fill.FirstFill).SourceRectangle; }
            set
            {
                fill.CheckValid();
                fill.NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) fill.GetFill(c)).SourceRectangle = value);
            }
        }

        protected override bool CalcIsValid()
        {
            return fill.IsValid;
        }
        #endregion
    }

    #endregion
}
