/*
 * Cache key for rendered Type 3 glyph bitmaps, built from the glyph's command list, the linear
 * part of its transform and the non-stroking color. Each matrix entry is multiplied by 1000 and
 * truncated to an integer, so nearly equal transforms share an entry: A = 0.0125 and A = 0.0129
 * both store 12. Translation is left out, so the same glyph drawn at different positions maps to
 * one key.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    public class PdfSkiaType3FontCacheKey : IEquatable<PdfSkiaType3FontCacheKey>
    {
        private readonly PdfCommandList charProc;
        private readonly int matrixA, matrixB, matrixC, matrixD;
        private readonly PdfColor nonStrokingColor;

        /// <summary>
        /// The int cast truncates toward zero, so -0.0015 stores -1 and 0.0009 stores 0.
        /// </summary>
        public PdfSkiaType3FontCacheKey(PdfCommandList charProc, PdfTransformationMatrix matrix, PdfColor nonStrokingColor)
        {
            this.charProc = charProc;
            this.nonStrokingColor = nonStrokingColor;
            matrixA = (int)(matrix.A * 1000);
            matrixB = (int)(matrix.B * 1000);
            matrixC = (int)(matrix.C * 1000);
            matrixD = (int)(matrix.D * 1000);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PdfSkiaType3FontCacheKey);
        }

        /// <summary>
        /// The command list and the color use their default equality, and the matrix compares
        /// through the stored integers.
        /// </summary>
        public bool Equals(PdfSkiaType3FontCacheKey other)
        {
            return other != null &&
                   EqualityComparer<PdfCommandList>.Default.Equals(charProc, other.charProc) &&
                   matrixA == other.matrixA &&
                   matrixB == other.matrixB &&
                   matrixC == other.matrixC &&
                   matrixD == other.matrixD &&
                   EqualityComparer<PdfColor>.Default.Equals(nonStrokingColor, other.nonStrokingColor);
        }

        public override int GetHashCode()
        {
            var hashCode = -642840127;
            hashCode = hashCode * -1521134295 + EqualityComparer<PdfCommandList>.Default.GetHashCode(charProc);
            hashCode = hashCode * -1521134295 + matrixA.GetHashCode();
            hashCode = hashCode * -1521134295 + matrixB.GetHashCode();
            hashCode = hashCode * -1521134295 + matrixC.GetHashCode();
            hashCode = hashCode * -1521134295 + matrixD.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<PdfColor>.Default.GetHashCode(nonStrokingColor);
            return hashCode;
        }
    }
}
