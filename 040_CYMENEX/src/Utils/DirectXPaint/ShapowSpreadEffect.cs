/*
 * Single-input effect driven by a texture size and a spread amount. CreateOptions converts the
 * GDI+ size into a D2D1 vector. Process binds the image, writes the texture size to property 0 and
 * the spread to property 1, each only when it differs from the stored consts, and returns the
 * output. As in the shadow effect, the bounds overrides take their size from the stored
 * textureSize, so the destination and texture rectangles follow the last stored options, not the
 * incoming bounds.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint {
    [StructLayout(LayoutKind.Sequential)]
    struct ShadowSpreadEffectConsts : ICustomEffectOptions, IEquatable<ShadowSpreadEffectConsts> {
        /// <summary>
        /// textureSize feeds both the effect property and the bounds overrides below.
        /// </summary>
        public D2D1_VECTOR_2F textureSize;
        public float spread;

        /// <summary>
        /// Boxing this struct returns an independent copy.
        /// </summary>
        public ICustomEffectOptions CloneObject() {
            return this;
        }

        public override Boolean Equals(Object obj) {
            return Equals(this, (ShadowSpreadEffectConsts)obj);
        }

        public Boolean Equals(ShadowSpreadEffectConsts other) {
            return Equals(this, other);
        }

        /// <summary>
        /// The vector is compared with its == operator and the spread with exact float ==.
        /// </summary>
        static Boolean Equals(ShadowSpreadEffectConsts value1, ShadowSpreadEffectConsts value2) {
            return
                value1.textureSize == value2.textureSize &&
                value1.spread == value2.spread;
        }

        public override int GetHashCode() {
            // XOR of the two field hashes; equal values give equal hashes.
            return
                textureSize.GetHashCode() ^
                spread.GetHashCode();
        }
    }

    [Guid("00000000-0000-0000-0000-000000000000")]
    [CLSCompliant(false)]
    public class ShadowSpreadEffect : CustomEffectBase {
        ShadowSpreadEffectConsts consts;

        public ShadowSpreadEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
            : base(context, factory) {
            consts = new ShadowSpreadEffectConsts();
        }
        protected override Guid ShaderGuid { get { return GUID_ShadowSpreadEffect; } }

        protected override Object Consts {
            get { return consts; }
            set { consts = (ShadowSpreadEffectConsts)value; }
        }

        protected override RECT CalcDestBounds(RECT bounds) {
            // Keeps the top-left corner and truncates the stored texture size to int. Example:
            // Left 5, Top 5 with a 64.9x32 texture gives Right 69 and Bottom 37.
            bounds.Right = (int)(bounds.Left + consts.textureSize.x);
            bounds.Bottom = (int)(bounds.Top + consts.textureSize.y);
            return bounds;
        }

        protected override RECT MapToTextureBounds(RECT bounds) {
            // Always the whole texture at the origin; the incoming bounds are not used.
            return new RECT(0, 0, (int)consts.textureSize.x, (int)consts.textureSize.y);
        }
        
        public static ICustomEffectOptions CreateOptions(SizeF imageSize, float spread) {
            return new ShadowSpreadEffectConsts() {
                textureSize = new D2D1_VECTOR_2F(imageSize),
                spread = spread
            };
        }
        /// <summary>
        /// The options must be a boxed ShadowSpreadEffectConsts. The image is rebound every call,
        /// while the texture size and spread are only written when they change.
        /// </summary>
        public ID2D1Image Process(ID2D1Image image, ICustomEffectOptions options) {
            ShadowSpreadEffectConsts newConsts = (ShadowSpreadEffectConsts)options;

            EffectInstance.SetInput(0, image);


            if(!D2D1_VECTOR_2F.AreEqual(newConsts.textureSize, consts.textureSize)) {
                SetEffectValue(0, newConsts.textureSize, D2D1_PROPERTY_TYPE.VECTOR2);
            }

            if(newConsts.spread != consts.spread) {
                SetEffectValue(1, newConsts.spread, D2D1_PROPERTY_TYPE.FLOAT);
            }
            
            ID2D1Image output;
            EffectInstance.GetOutput(out output);
            return output;
        }
        /// <summary>
        /// Generated once at type initialization, so the value differs between process runs.
        /// </summary>
        static readonly Guid GUID_ShadowSpreadEffect = Guid.NewGuid();
    }
}
