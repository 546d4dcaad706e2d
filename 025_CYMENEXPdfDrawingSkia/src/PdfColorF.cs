/*
 * Four-component float value with scaling and addition, which is enough to form weighted sums of
 * colours such as a bilinear blend of corner colours. The components are read-only, so every
 * operator returns a new value.
 */
namespace CYMENEX.Pdf.Drawing.Skia {
    public struct PdfColorF {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static PdfColorF operator *(float a, PdfColorF b) {
            return new PdfColorF(a * b.X, a * b.Y, a * b.Z, a * b.W);
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static PdfColorF operator *(PdfColorF a, float b) {
            // Scaling commutes, so this form delegates to the float-first operator.
            return b * a;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static PdfColorF operator +(PdfColorF a, PdfColorF b) {
            return new PdfColorF(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W);
        }

        public float X { get; }
        public float Y { get; }
        public float Z { get; }
        public float W { get; }

        public PdfColorF(float x, float y, float z, float w) {
            this.X = x;
            this.Y = y;
            this.Z = z;
            this.W = w;
        }

    }
}
