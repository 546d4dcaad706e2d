/*
 * Computes how far a width-by-height box, rotated about its centre, reaches beyond its unrotated
 * bounds. It does this by rotating two corner vectors and comparing their offsets with the
 * half-size. Results stay at zero until Calculate is called, and are then read from
 * HorizontalIndent and VerticalIndent.
 */
using System;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.OpenXml {
    public class EffectExtent {
        /// <summary>
        /// Both values are 0 until Calculate runs, and each call overwrites them.
        /// </summary>
        int horizontalIndent = 0;
        int verticalIndent = 0;
        readonly int width;
        readonly int height;
        readonly int rotation;
        readonly DocumentModelUnitConverter unitConverter;
        public EffectExtent(int width, int height, int rotation, DocumentModelUnitConverter unitConverter) {
            this.width = width;
            this.height = height;
            this.rotation = rotation;
            this.unitConverter = unitConverter;
        }
        public int HorizontalIndent { get { return horizontalIndent; } }
        public int VerticalIndent { get { return verticalIndent; } }
        /// <summary>
        /// Example: width 200, height 100, 90 degrees. The corner vectors become roughly (−50, 100)
        /// and (50, 100). Their x values tie in magnitude, so the else branch gives horizontal ≈
        /// |50 − 100| = 50 and vertical ≈ |100 − 50| = 50. The final check then zeroes the
        /// horizontal value. Casting to int truncates, so results can be one unit off.
        /// </summary>
        public void Calculate() {
            float rotationInRad = unitConverter.ModelUnitsToDegree(rotation) * (float)Math.PI / 180;
            // Integer halving drops the odd unit, so a width of 201 gives 100.
            int halfOfWidth = width / 2;
            int halfOfHeight = height / 2;
            int rightToTopX = (int)(halfOfWidth * Math.Cos(rotationInRad) - halfOfHeight * Math.Sin(rotationInRad));
            int rightToTopY = (int)(halfOfWidth * Math.Sin(rotationInRad) + halfOfHeight * Math.Cos(rotationInRad));
            int rightToBottomX = halfOfWidth;
            int rightToBottomY = -halfOfHeight;
            int bottomToRightX = (int)(rightToBottomX * Math.Cos(rotationInRad) - rightToBottomY * Math.Sin(rotationInRad));
            int bottomToRightY = (int)(rightToBottomX * Math.Sin(rotationInRad) + rightToBottomY * Math.Cos(rotationInRad));
            if (Math.Abs(rightToTopX) > Math.Abs(bottomToRightX)) {
                horizontalIndent = Math.Abs(Math.Abs(rightToTopX) - Math.Abs(halfOfWidth));
                verticalIndent = Math.Abs(Math.Abs(bottomToRightY) - Math.Abs(rightToBottomY));
            }
            else {
                horizontalIndent = Math.Abs(Math.Abs(bottomToRightX) - Math.Abs(rightToBottomX));
                verticalIndent = Math.Abs(Math.Abs(rightToTopY) - Math.Abs(halfOfHeight));
            }
            // Exact comparison: only an angle of exactly 90 plus a multiple of 180 degrees clears
            // the horizontal indent.
            if ((unitConverter.ModelUnitsToDegree(rotation) - 90) % 180 == 0)
                horizontalIndent = 0;
        }
    }
}
