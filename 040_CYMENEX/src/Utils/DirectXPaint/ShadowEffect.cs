/*
 * Single-input shadow effect. Its options hold the texture size, offset, color, shadow size,
 * padding and an inset flag. CreateOptions converts the GDI+ size, color and point into D2D1
 * vector types. Process binds the image and writes each field that differs from the stored consts
 * to properties 0 to 5, then returns the output. The bounds overrides size both the destination
 * and the texture rectangle from the stored textureSize rather than from the incoming bounds.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint {
    [StructLayout(LayoutKind.Sequential)]
    struct ShadowEffectConsts : ICustomEffectOptions, IEquatable<ShadowEffectConsts> {
        /// <summary>
        /// textureSize drives the effect property and also the bounds overrides below.
        /// </summary>
        public D2D1_VECTOR_2F textureSize;
        public D2D1_VECTOR_2F offset;
        public D2D1_VECTOR_4F color;
        public float shadowSize;
        public float padding;
        /// <summary>
        /// Sequential layout places this bool last; the field order is the memory order.
        /// </summary>
        public bool inset;

        /// <summary>
        /// Boxing this struct returns an independent copy.
        /// </summary>
        public ICustomEffectOptions CloneObject() {
            return this;
        }

        public override Boolean Equals(Object obj) {
            return Equals(this, (ShadowEffectConsts)obj);
        }

        public Boolean Equals(ShadowEffectConsts other) {
            return Equals(this, other);
        }

        static Boolean Equals(ShadowEffectConsts value1, ShadowEffectConsts value2) {
            // All six fields must match. The vectors use their == operators and the floats use
            // exact ==.
            return
                value1.textureSize == value2.textureSize &&
                value1.offset == value2.offset &&
                value1.color == value2.color &&
                value1.shadowSize == value2.shadowSize &&
                value1.padding == value2.padding &&
                value1.inset == value2.inset;
        }

        public override int GetHashCode() {
            // XOR of all six field hashes; equal values give equal hashes.
            return
                textureSize.GetHashCode() ^
                offset.GetHashCode() ^
                color.GetHashCode() ^
                shadowSize.GetHashCode() ^
                padding.GetHashCode() ^
                inset.GetHashCode();
        }
    }

    [Guid("00000000-0000-0000-0000-000000000000")]
    [CLSCompliant(false)]
    public class ShadowEffect : CustomEffectBase {
        ShadowEffectConsts consts;

        public ShadowEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
            : base(context, factory) {
            consts = new ShadowEffectConsts();
        }
        protected override Guid ShaderGuid { get { return GUID_ShadowEffect; } }

        protected override Object Consts {
            get { return consts; }
            set { consts = (ShadowEffectConsts)value; }
        }

        protected override RECT CalcDestBounds(RECT bounds) {
            // Keeps the top-left corner and sets the size to the stored textureSize, truncated to
            // int. Example: Left 10, Top 20 with a texture of 100.7x50 gives Right 110 and Bottom
            // 70.
            bounds.Right = (int)(bounds.Left + consts.textureSize.x);
            bounds.Bottom = (int)(bounds.Top + consts.textureSize.y);
            return bounds;
        }

        protected override RECT MapToTextureBounds(RECT bounds) {
            // Ignores the incoming bounds and always maps to the full texture starting at the
            // origin.
            return new RECT(0, 0, (int)consts.textureSize.x, (int)consts.textureSize.y);
        }
        
        public static ICustomEffectOptions CreateOptions(SizeF imageSize, Color color, PointF offset, float shadowSize, float padding, bool inset) {
            return new ShadowEffectConsts() {
                textureSize = new D2D1_VECTOR_2F(imageSize),
                color = new D2D1_VECTOR_4F(color),
                offset = new D2D1_VECTOR_2F(offset),
                shadowSize = shadowSize,
                padding = padding,
                inset = inset
            };
        }
        /// <summary>
        /// The options must be a boxed ShadowEffectConsts. Texture size, offset, color, shadow
        /// size, padding and inset go to properties 0 to 5 in that order, and each is written only
        /// when it differs from the stored consts.
        /// </summary>
        public ID2D1Image Process(ID2D1Image image, ICustomEffectOptions options) {
            ShadowEffectConsts newConsts = (ShadowEffectConsts)options;

            EffectInstance.SetInput(0, image);


            if(!D2D1_VECTOR_2F.AreEqual(newConsts.textureSize, consts.textureSize)) {
                SetEffectValue(0, newConsts.textureSize, D2D1_PROPERTY_TYPE.VECTOR2);
            }

            if(!D2D1_VECTOR_2F.AreEqual(consts.offset, newConsts.offset)) {
                SetEffectValue(1, newConsts.offset, D2D1_PROPERTY_TYPE.VECTOR2);
            }

            if(!D2D1_VECTOR_4F.AreEqual(newConsts.color, consts.color)) {
                SetEffectValue(2, newConsts.color, D2D1_PROPERTY_TYPE.VECTOR4);
            }

            if(newConsts.shadowSize != consts.shadowSize) {
                SetEffectValue(3, newConsts.shadowSize, D2D1_PROPERTY_TYPE.FLOAT);
            }

            if(newConsts.padding != consts.padding) {
                SetEffectValue(4, newConsts.padding, D2D1_PROPERTY_TYPE.FLOAT);
            }


            if(newConsts.inset != consts.inset) {
                SetEffectValue(5, newConsts.inset, D2D1_PROPERTY_TYPE.BOOL);
            }

            
            ID2D1Image output;
            EffectInstance.GetOutput(out output);
            return output;
        }
        /// <summary>
        /// Generated once at type initialization, so the value differs between process runs.
        /// </summary>
        static readonly Guid GUID_ShadowEffect = Guid.NewGuid();
    }
}
