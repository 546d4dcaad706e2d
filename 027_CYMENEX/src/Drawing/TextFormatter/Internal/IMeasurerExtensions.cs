/*
 * Measures a string with an IMeasurer. When a GDI measurer works in pixels at a device DPI other
 * than 96, it measures at device resolution and returns the size in 96-DPI pixels.
 */
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Native;
using System;
using System.Drawing;
using System.Text;
using DrawingGraphicsUnit = System.Drawing.GraphicsUnit;

namespace CYMENEX.Drawing.TextFormatter.Internal
{
    internal static class IMeasurerExtensions
    {
        public static SizeF MeasureStringI(this IMeasurer measurer, string text, DXFont font, float width, DXStringFormat stringFormat, DXGraphicsUnit pageUnit)
        {
            if (measurer is IGdiMeasurer && pageUnit == DXGraphicsUnit.Pixel)
            {
                float currentDpi = ((IGdiMeasurer)measurer).Graphics.DpiX;
                if (Math.Abs(currentDpi - 96f) > 0.01)
                {
                    // The width limit is converted from 96 DPI to the device DPI before measuring,
                    // and the measured size is converted back on the next lines.
                    width = GraphicsUnitConverter.Convert(width, 96f, currentDpi);
                    var size = measurer.MeasureString(text, font, width, stringFormat, pageUnit);
                    return GraphicsUnitConverter.Convert(size, currentDpi, 96f);
                }
            }
            return measurer.MeasureString(text, font, width, stringFormat, pageUnit);
        }
    }
}
