/*
 * Single-input effect that applies a GDI+ style ColorMatrix on the Direct2D path. CreateOptions
 * splits the 5x5 ColorMatrix into a 4x4 matrix plus a 4-component vector inside a boxed
 * ColorMatrixEffectConsts. Process binds the image as input 0 and writes the matrix to property 0
 * and the vector to property 1, each only when it differs from the stored consts. It then returns
 * the effect output.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace CYMENEX.Utils.DirectXPaint {
    [StructLayout(LayoutKind.Sequential)]
    struct ColorMatrixEffectConsts : ICustomEffectOptions, IEquatable<ColorMatrixEffectConsts> {
        /// <summary>
        /// The matrix holds ColorMatrix rows and columns 0..3; the vector holds row 4, columns
        /// 0..3.
        /// </summary>
        public D2D1_MATRIX_4X4 matrix;
        public D2D1_VECTOR_4F vector;

        /// <summary>
        /// Returns a boxed copy of the struct.
        /// </summary>
        public ICustomEffectOptions CloneObject() {
            return this;
        }

        public override Boolean Equals(Object obj) {
            return Equals(this, (ColorMatrixEffectConsts)obj);
        }

        public Boolean Equals(ColorMatrixEffectConsts other) {
            return Equals(this, other);
        }

        static Boolean Equals(ColorMatrixEffectConsts value1, ColorMatrixEffectConsts value2) {
            // Relies on the == operators of the D2D1 matrix and vector types, while Process
            // compares with their AreEqual helpers.
            return
                value1.matrix == value2.matrix &&
                value1.vector == value2.vector;
        }

        public override int GetHashCode() {
            // XOR of the two component hashes; equal values give equal hashes.
            return matrix.GetHashCode() ^ vector.GetHashCode();
        }
    }

    [Guid("00000000-0000-0000-0000-000000000000")]
    [CLSCompliant(false)]
    public class ColorMatrixEffect : CustomEffectBase {
        
        ColorMatrixEffectConsts consts;

        public ColorMatrixEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
            : base(context, factory) {
            consts = new ColorMatrixEffectConsts();
        }
        protected override Guid ShaderGuid { get { return GUID_ColorMatrixEffect; } }

        protected override Object Consts {
            get { return consts; }
            set { consts = (ColorMatrixEffectConsts)value; }
        }
        /// <summary>
        /// ColorMatrix indices are zero-based and D2D1 members are one-based, so MatrixRC maps to
        /// m(R+1)(C+1); for example, Matrix23 becomes m34. Row 4 (Matrix40..Matrix43) fills x, y, z
        /// and w of the vector. Column 4 (Matrix04, Matrix14 and so on) is not copied at all.
        /// </summary>
        public static ICustomEffectOptions CreateOptions(ColorMatrix matrix) {
            return new ColorMatrixEffectConsts() {
                matrix = new D2D1_MATRIX_4X4() {
                    m11 = matrix.Matrix00,
                    m12 = matrix.Matrix01,
                    m13 = matrix.Matrix02,
                    m14 = matrix.Matrix03,
                    m21 = matrix.Matrix10,
                    m22 = matrix.Matrix11,
                    m23 = matrix.Matrix12,
                    m24 = matrix.Matrix13,
                    m31 = matrix.Matrix20,
                    m32 = matrix.Matrix21,
                    m33 = matrix.Matrix22,
                    m34 = matrix.Matrix23,
                    m41 = matrix.Matrix30,
                    m42 = matrix.Matrix31,
                    m43 = matrix.Matrix32,
                    m44 = matrix.Matrix33,
                },
                vector = new D2D1_VECTOR_4F() {
                    x = matrix.Matrix40,
                    y = matrix.Matrix41,
                    z = matrix.Matrix42,
                    w = matrix.Matrix43
                }
            };
        }
        /// <summary>
        /// The options must be a boxed ColorMatrixEffectConsts. The image is rebound every call,
        /// but the matrix and vector are only pushed when they differ from the stored consts.
        /// </summary>
        public ID2D1Image Process(ID2D1Image image, ICustomEffectOptions options) {
            ColorMatrixEffectConsts newConsts = (ColorMatrixEffectConsts)options;

            EffectInstance.SetInput(0, image);

            if(!D2D1_MATRIX_4X4.AreEqual(consts.matrix, newConsts.matrix)) {
                SetEffectValue(0, newConsts.matrix, D2D1_PROPERTY_TYPE.MATRIX_4X4);
            }

            if(!D2D1_VECTOR_4F.AreEqual(consts.vector, newConsts.vector)) {
                SetEffectValue(1, newConsts.vector, D2D1_PROPERTY_TYPE.VECTOR4);
            }

            ID2D1Image output;
            EffectInstance.GetOutput(out output);
            return output;
        }
        /// <summary>
        /// Generated once at type initialization, so the value differs between process runs.
        /// </summary>
        static readonly Guid GUID_ColorMatrixEffect = Guid.NewGuid();
    }
}
