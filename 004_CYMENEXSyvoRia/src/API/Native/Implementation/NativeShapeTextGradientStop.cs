/*
 * Presents one stop of a text-run gradient fill as a read-only API object. It keeps no copy of the
 * stop, only its owning fill and a position in that fill's stop list. Each getter first validates
 * the owning fill, then fetches the stop list from the fill of the range's first run. Values
 * therefore come from the current model on every call.
 */
using System;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Spreadsheet.Drawings;
using CYMENEX.SyvoRia.Localization;
using DrawingGradientStop = CYMENEX.Office.Drawing.DrawingGradientStop;

namespace CYMENEX.SyvoRia.API.Native.Implementation
{
    #region NativeShapeTextGradientStop

    using CYMENEX.Office.Drawing;
    using CYMENEX.Spreadsheet.Drawings;

    internal class NativeShapeTextGradientStop : CYMENEX.Spreadsheet.GradientStop
    {
        readonly NativeShapeTextGradientFill nativeShapeTextGradientFill;
        /// <summary>
        /// Zero-based position in the stop list. It is not checked here, so a stop removed from the
        /// model is detected only when a getter runs.
        /// </summary>
        readonly int index;

        public NativeShapeTextGradientStop(NativeShapeTextGradientFill nativeShapeTextGradientFill, int index)
        {
            this.nativeShapeTextGradientFill = nativeShapeTextGradientFill;
            this.index = index;
        }

    #region Implementation of GradientStop
    
        public double Position
        {
            get
            {
                nativeShapeTextGradientFill.CheckValid();
                GradientStopCollection gradientStops = ((DrawingGradientFill)nativeShapeTextGradientFill.FirstFill).GradientStops;
                // An index at or past the count means the stop no longer exists; index 2 with only
                // 2 stops left is one such case. It is reported as use of a deleted object.
                if (gradientStops.Count <= index)
                    throw new InvalidOperationException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorUseDeletedObject));
                CYMENEX.Office.Drawing.DrawingGradientStop modelGradientStop = gradientStops[index];
                // The model keeps the position as an integer percentage, and DrawingValueConverter
                // turns it back into the API's double scale.
                return DrawingValueConverter.FromPercentage(modelGradientStop.Position);
            }
        }
    
        public Color Color
        {
            get
            {
                nativeShapeTextGradientFill.CheckValid();
                GradientStopCollection gradientStops = ((DrawingGradientFill)nativeShapeTextGradientFill.FirstFill).GradientStops;
                if (gradientStops.Count <= index)
                    throw new InvalidOperationException(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_ErrorUseDeletedObject));
                CYMENEX.Office.Drawing.DrawingGradientStop modelGradientStop = gradientStops[index];
                return modelGradientStop.Color.FinalColor;
            }
        }
    
    #endregion
    }
    #endregion
}
