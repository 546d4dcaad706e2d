/*
 * Two-input transition effect driven by an angle and an integer mode. CreateOptions packs the
 * values into a boxed ClockEffectConsts. Process casts the options back, binds both images as
 * inputs 0 and 1 on every call, and writes to the effect's properties only the values that differ
 * from the stored consts. It then returns the effect output.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Utils.DirectXPaint {
    [StructLayout(LayoutKind.Sequential)]
    public struct ClockEffectConsts : ICustomEffectOptions, IEquatable<ClockEffectConsts> {
        /// <summary>
        /// The struct uses sequential layout, so the field order is the memory order.
        /// </summary>
        public float angle;
        public int mode;

        /// <summary>
        /// Returning this from a struct boxes a copy, so the clone cannot be changed through the
        /// original.
        /// </summary>
        public ICustomEffectOptions CloneObject() {
            return this;
        }

        public override Boolean Equals(Object obj) {
            return Equals(this, (ClockEffectConsts)obj);
        }

        public Boolean Equals(ClockEffectConsts other) {
            return Equals(this, other);
        }

        /// <summary>
        /// Compares the floats with exact ==, so values that differ only by rounding are unequal.
        /// </summary>
        static Boolean Equals(ClockEffectConsts value1, ClockEffectConsts value2) {
            return
                value1.angle == value2.angle &&
                value1.mode == value2.mode;
        }

        public override int GetHashCode() {
            // XOR of the field hashes; equal values always give equal hashes.
            return angle.GetHashCode() ^ mode.GetHashCode();
        }
    }

    [Guid("00000000-0000-0000-0000-000000000000")]
    [CLSCompliant(false)]
    public class ClockEffect : TransitionEffectBase {
        ClockEffectConsts consts;

        public ClockEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
            : base(context, factory) {
            consts = new ClockEffectConsts();
        }
        protected override Guid ShaderGuid { get { return GUID_ClockEffect; } }

        /// <summary>
        /// The setter unboxes, so it only accepts a boxed ClockEffectConsts.
        /// </summary>
        protected override Object Consts {
            get { return consts; }
            set { consts = (ClockEffectConsts)value; }
        }
        public static ICustomEffectOptions CreateOptions(float angle, int mode) {
            return new ClockEffectConsts() {
                angle = angle,
                mode = mode
            };
        }
        /// <summary>
        /// The options must be a boxed ClockEffectConsts, because the cast unboxes it. Inputs are
        /// rebound every call, while properties are only written when they differ from the stored
        /// consts.
        /// </summary>
        public ID2D1Image Process(ID2D1Image image1, ID2D1Image image2, ICustomEffectOptions options) {
            ClockEffectConsts newConsts = (ClockEffectConsts)options;

            EffectInstance.SetInput(0, image1);
            EffectInstance.SetInput(1, image2);

            if(consts.angle != newConsts.angle) {
                SetEffectValue(0, newConsts.angle, D2D1_PROPERTY_TYPE.FLOAT);
            }

            // Mode is written to property index 2, not 1; index 1 is never set here.
            if(consts.mode != newConsts.mode) {
                SetEffectValue(2, newConsts.mode, D2D1_PROPERTY_TYPE.INT32);
            }

            ID2D1Image output;
            EffectInstance.GetOutput(out output);
            return output;
        }
        /// <summary>
        /// Generated once when the type initializes, so the value differs from one process run to
        /// the next.
        /// </summary>
        static readonly Guid GUID_ClockEffect = Guid.NewGuid();
    }
}
