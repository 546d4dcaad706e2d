/*
 * An immutable bundle of a pen description, a 3x2 matrix, a width and a flatness value, set once
 * by the constructor and exposed through read-only properties.
 */
namespace CYMENEX.Utils.DirectXPaint
{
    internal class DirectXWidenInfo
    {
        public DirectXWidenInfo(DirectXPenInfo penInfo, D2D_MATRIX_3X2_F matrix, float width, float flatness)
        {
            PenInfo = penInfo;
            Matrix = matrix;
            Flatness = flatness;
            Width = width;
        }
        public DirectXPenInfo PenInfo { get; }

        public D2D_MATRIX_3X2_F Matrix { get; }

        public float Flatness { get; }

        public float Width { get; }
    }

}
