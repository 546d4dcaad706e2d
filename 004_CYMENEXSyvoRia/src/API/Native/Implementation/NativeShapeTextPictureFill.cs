/*
 * Exposes a picture (blip) fill on the characters of a shape text range: rotation, tiling flip and
 * alignment, stretch, scale, offsets and the image. Getters read the blip fill of the first run
 * after CheckValid. Setters convert the value once and write it to each run through
 * ForEveryRunForChange. The fill and source rectangles are separate wrapper objects that hold this
 * fill. They check its validity on each access and push their changes through the same per-run
 * path. Scales travel as integer percentages, and offsets are converted by the workbook between
 * its current units and model units.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;


namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    using CYMENEX.Office.Model;
    using CYMENEX.Office.Utils;
    using CYMENEX.Spreadsheet.Drawings;

    #region NativeShapeTextPictureFill

    internal class NativeShapeTextPictureFill : NativeShapeTextFillOutlineBase, ShapePictureFill, ShapeComplexFill
    {
        #region Fields

        /// <summary>
        /// Both rectangle wrappers are created on first request and then reused for the life of
        /// this fill object.
        /// </summary>
        NativeShapeTextBlipFillRectangleOffset nativeShapeTextBlipFillRectangleOffset;
        NativeShapeTextBlipFillSourceRectangleOffset nativeShapeTextBlipFillSourceRectangleOffset;

        #endregion

        #region Constructors

        public NativeShapeTextPictureFill(NativeShapeTextRange nativeShapeTextRange, bool forOutline)
            : base(nativeShapeTextRange, forOutline)
        { }

        #endregion

        #region Overrides

        /// <summary>
        /// Valid only when the first run has properties whose fill is a blip fill and IsMixed
        /// reports false.
        /// </summary>
        protected override bool CalcIsValid()
        {
            DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
            return
                characterProperties != null &&
                GetFill(characterProperties).FillType == DrawingFillType.Blip &&
                !IsMixed();
        }

        #endregion

        #region Fields - ShapePictureFill

        public bool RotateWithShape
        {
            get
            {
                CheckValid(); return ((DrawingBlipFill) FirstFill).RotateWithShape;
            }
            set
            {
                CheckValid();
                
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) GetFill(c)).RotateWithShape = value);
            }
        }

        public TileFlipType FlipType
        {
            get { CheckValid(); return ((DrawingBlipFill)FirstFill).TileFlip; }
            set
            {
                CheckValid();

                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) GetFill(c)).TileFlip = value);
            }
        }

        public ShapeRectangleOffset FillRect
        {
            // There is no CheckValid here: the wrapper is returned even while the fill is invalid.
            // Validity is checked when its sides are read or written.
            get { return nativeShapeTextBlipFillRectangleOffset ?? (nativeShapeTextBlipFillRectangleOffset = new NativeShapeTextBlipFillRectangleOffset(this)); }
        }

        public OfficeImage Image
        {
            // The image comes from the first run's blip and has no setter.
            get { CheckValid(); return ((DrawingBlipFill) FirstFill).Blip.Image; }
        }

        public bool Stretch
        {
            get
            {
                CheckValid(); return ((DrawingBlipFill) FirstFill).Stretch;
            }
            set
            {
                CheckValid();
                
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill)GetFill(c)).Stretch = value);
            }
        }

        public TileAlignType AlignType
        {
            get { CheckValid(); return ((DrawingBlipFill) FirstFill).TileAlign; }
            set
            {
                CheckValid();
                
                // The API alignment converts to the model's RectangleAlignType once, before the
                // per-run writes.
                RectangleAlignType modelValue = value;
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) GetFill(c)).TileAlign = modelValue);
            }
        }

        public ShapeRectangleOffset SourceRect
        {
            get { return nativeShapeTextBlipFillSourceRectangleOffset ?? (nativeShapeTextBlipFillSourceRectangleOffset = new NativeShapeTextBlipFillSourceRectangleOffset(this)); }
        }

        public double ScaleX
        {
            // Scale is stored as an integer percentage and converted to and from the API scale on
            // each access.
            get { CheckValid(); return DrawingValueConverter.FromPercentage(((DrawingBlipFill) FirstFill).ScaleX); }
            set
            {
                CheckValid();
                
                int modelValue = DrawingValueConverter.ToPercentage(value);
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) GetFill(c)).ScaleX = modelValue);
            }
        }

        public double ScaleY
        {
            get { CheckValid(); return DrawingValueConverter.FromPercentage(((DrawingBlipFill) FirstFill).ScaleY); }
            set
            {
                CheckValid();
                
                int modelValue = DrawingValueConverter.ToPercentage(value);
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) GetFill(c)).ScaleY = modelValue);
            }
        }

        public double OffsetX
        {
            // The workbook converts the stored model-unit offset into its current units.
            get { CheckValid(); return NativeShapeTextRange.NativeShapeText.NativeWorkbook.ModelUnitsToUnitsF(((DrawingBlipFill) FirstFill).OffsetX); }
            set
            {
                CheckValid();
                
                // The double is narrowed to float for the workbook conversion, and the long cast
                // truncates toward zero, so fractional model units are dropped.
                long modelValue = (long)NativeShapeTextRange.NativeShapeText.NativeWorkbook.UnitsToModelUnitsF((float)value);
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill) GetFill(c)).OffsetX = modelValue);
            }
        }

        public double OffsetY
        {
            get { CheckValid(); return NativeShapeTextRange.NativeShapeText.NativeWorkbook.ModelUnitsToUnitsF(((DrawingBlipFill)FirstFill).OffsetY); }
            set
            {
                CheckValid();
                
                long modelValue = (long)NativeShapeTextRange.NativeShapeText.NativeWorkbook.UnitsToModelUnitsF((float)value);
                NativeShapeTextRange.ForEveryRunForChange(c => ((DrawingBlipFill)GetFill(c)).OffsetY = modelValue);
            }
        }

        #endregion
    }

    #endregion
}
