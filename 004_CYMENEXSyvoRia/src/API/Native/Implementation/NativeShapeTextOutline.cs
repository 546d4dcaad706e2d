/*
 * Exposes the outline of the characters in a shape text range: width, compound type, dashing, cap,
 * join and miter limit. Each getter reads only the first run's character properties. It falls back
 * to a fixed default when the range has no properties or the outline leaves that property unset.
 * Each setter converts the API value to the model value once. It then applies that value to each
 * run through NativeShapeTextRange.ForEveryRunForChange. Width crosses between points and model
 * units through EMU, using the workbook's unit converter.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet.Drawings;


namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    using System;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.Utils;
    using CYMENEX.Spreadsheet.Drawings;

    #region NativeShapeTextOutline

    internal class NativeShapeTextOutline : NativeShapeTextFillOutline, ShapeOutline, ShapeOutlineFill
    {
        public NativeShapeTextOutline(NativeShapeTextRange nativeShapeTextRange)
            : base(nativeShapeTextRange, true)
        { }

        #region Implementation of ShapeOutline

        public double Width
        {
            get
            {
                CheckValid();
                DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
                // A range with no character properties, or an outline without an explicit width,
                // reports 0 rather than failing.
                if (characterProperties == null || !characterProperties.Outline.HasWidth)
                    return 0;
                
                return ConvertModelUnitsToPoints(characterProperties.Outline.Width);
            }
            set
            {
                CheckValid();
                // The range 0 to 1584 points is checked before any conversion or write to the
                // runs.
                ValueChecker.CheckValue(value, 0, 1584, "OutlineWidth");

                // Converted once outside the lambda, so every run receives the same model value.
                int modelValue = ConvertPointsToModelUnits(value);
                NativeShapeTextRange.ForEveryRunForChange(c => c.Outline.Width = modelValue);
            }
        }

        public ShapeLineCompoundType CompoundType
        {
            get
            {
                CheckValid();
                DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
                // An unset compound type reads as Single. The getters below do the same with their
                // own defaults: Solid, Flat, Round and 8.
                if (characterProperties == null || !characterProperties.Outline.HasCompoundType)
                    return ShapeLineCompoundType.Single;
                
                return characterProperties.Outline.CompoundType;
            }
            set
            {
                CheckValid();

                // The assignment converts the API enum to the model enum before the loop over
                // runs. The same pattern appears in the Dashing, CapType and JoinType setters.
                OutlineCompoundType modelValue = value;
                NativeShapeTextRange.ForEveryRunForChange(c => c.Outline.CompoundType = modelValue);
            }
        }

        public ShapeLineDashing Dashing
        {
            get
            {
                CheckValid();
                DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
                if (characterProperties == null || !characterProperties.Outline.HasDashing)
                    return ShapeLineDashing.Solid;
                
                return characterProperties.Outline.Dashing;
            }
            set
            {
                CheckValid();
                                
                OutlineDashing modelValue = value;
                NativeShapeTextRange.ForEveryRunForChange(c => c.Outline.Dashing = modelValue);
            }
        }

        public ShapeLineEndCapStyle CapType
        {
            get
            {
                CheckValid();
                DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
                if (characterProperties == null || !characterProperties.Outline.HasEndCapStyle)
                    return ShapeLineEndCapStyle.Flat;
                
                return characterProperties.Outline.EndCapStyle;
            }
            set
            {
                CheckValid();
                                
                OutlineEndCapStyle modelValue = value;
                NativeShapeTextRange.ForEveryRunForChange(c => c.Outline.EndCapStyle = modelValue);
            }
        }

        public ShapeLineJoinStyle JoinType
        {
            get
            {
                CheckValid();
                DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
                if (characterProperties == null || !characterProperties.Outline.HasLineJoinStyle)
                    return ShapeLineJoinStyle.Round;
                
                return characterProperties.Outline.JoinStyle;
            }
            set
            {
                CheckValid();
                
                LineJoinStyle modelValue = value;
                NativeShapeTextRange.ForEveryRunForChange(c => c.Outline.JoinStyle = modelValue);
            }
        }

        public double MiterLimit
        {
            get
            {
                CheckValid();
                DrawingTextCharacterProperties characterProperties = NativeShapeTextRange.GetFirstProperties();
                if (characterProperties == null || !characterProperties.Outline.HasMiterLimit)
                    return 8;

                return DrawingValueConverter.FromPercentage(characterProperties.Outline.MiterLimit);
            }
            set
            {
                CheckValid();
                
                int modelValue = DrawingValueConverter.ToPercentage(value);
                // The write happens only while the first run's join type reads as Miter. With any
                // other join style the setter changes nothing and raises no error.
                if (JoinType == ShapeLineJoinStyle.Miter)
                    NativeShapeTextRange.ForEveryRunForChange(c => c.Outline.MiterLimit = modelValue);
            }
        }

        #endregion

        #region Utils

        double ConvertModelUnitsToPoints(int value)
        {
            // Model units are converted to EMU and divided by 12700, the EMU count per point;
            // 25400 EMU yields 2.0 points.
            return NativeShapeTextRange.NativeShapeText.NativeWorkbook.UnitConverter.Converter.ModelUnitsToEmu(value) / 12700.0;
        }

        int ConvertPointsToModelUnits(double value)
        {
            // Points are scaled to EMU and rounded to the nearest whole EMU before conversion to
            // model units; 1.5 points gives 19050 EMU.
            return NativeShapeTextRange.NativeShapeText.NativeWorkbook.UnitConverter.Converter.EmuToModelUnits((int)Math.Round(value * 12700.0));
        }

        #endregion

        /// <summary>
        /// The outline reports itself valid whatever the runs hold. Its getters cope with missing
        /// properties by returning defaults instead.
        /// </summary>
        protected override bool CalcIsValid()
        {
            return true;
        }
    }

    #endregion
}
