/*
 * Two-input transition effect driven by progress, an integer mode and a count. CreateOptions packs
 * these values into a boxed CombEffectConsts. Process binds the two images as inputs 0 and 1 on
 * each call and compares each value with the stored consts. It writes only the changed values to
 * properties 0, 1 and 2, then returns the effect output.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint {
    [StructLayout(LayoutKind.Sequential)]
    public struct CombEffectConsts : ICustomEffectOptions, IEquatable<CombEffectConsts> {
        /// <summary>
        /// Sequential layout makes this declaration order the memory order; the initializer order
        /// in CreateOptions does not affect it.
        /// </summary>
        public float progress;
        public int mode;
        public int count;

        /// <summary>
        /// Boxing this struct returns an independent copy.
        /// </summary>
        public ICustomEffectOptions CloneObject() {
            return this;
        }

        public override Boolean Equals(Object obj) {
            return Equals(this, (CombEffectConsts)obj);
        }

        public Boolean Equals(CombEffectConsts other) {
            return Equals(this, other);
        }

        /// <summary>
        /// All three fields must match exactly; progress is compared with float ==.
        /// </summary>
        static Boolean Equals(CombEffectConsts value1, CombEffectConsts value2) {
            return
                value1.progress == value2.progress &&
                value1.mode == value2.mode &&
                value1.count == value2.count;
        }

        public override int GetHashCode() {
            // XOR of the three field hashes; equal values give equal hashes.
            return progress.GetHashCode() ^
                mode.GetHashCode() ^
                count.GetHashCode();
        }
    }

    [Guid("00000000-0000-0000-0000-000000000000")]
    [CLSCompliant(false)]
    public class CombEffect : TransitionEffectBase {
        CombEffectConsts consts;

        public CombEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
            : base(context, factory) {
            consts = new CombEffectConsts();
        }
        protected override Guid ShaderGuid { get { return GUID_CombEffect; } }

        protected override Object Consts {
            get { return consts; }
            set { consts = (CombEffectConsts)value; }
        }
        public static ICustomEffectOptions CreateOptions(float progress, int mode, int count) {
            return new CombEffectConsts() {
                count = count,
                mode = mode,
                progress = progress
            };
        }
        /// <summary>
        /// The options must be a boxed CombEffectConsts. Progress goes to property 0, mode to 1 and
        /// count to 2, and each is written only when it differs from the stored value.
        /// </summary>
        public ID2D1Image Process(ID2D1Image image1, ID2D1Image image2, ICustomEffectOptions options) {
            CombEffectConsts newConsts = (CombEffectConsts)options;

            EffectInstance.SetInput(0, image1);
            EffectInstance.SetInput(1, image2);

            if(consts.progress != newConsts.progress) {
                SetEffectValue(0, newConsts.progress, D2D1_PROPERTY_TYPE.FLOAT);
            }

            if(consts.mode != newConsts.mode) {
                SetEffectValue(1, newConsts.mode, D2D1_PROPERTY_TYPE.INT32);
            }

            if(consts.count != newConsts.count) {
                SetEffectValue(2, newConsts.count, D2D1_PROPERTY_TYPE.INT32);
            }

            ID2D1Image output;
            EffectInstance.GetOutput(out output);
            return output;
        }
        /// <summary>
        /// Generated once at type initialization, so the value differs between process runs.
        /// </summary>
        static readonly Guid GUID_CombEffect = Guid.NewGuid();
    }
}
