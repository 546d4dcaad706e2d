/*
 * Two-input transition effect driven by row and column counts and a time value. It also supplies a
 * one-time random vector and a fixed 0.5 value. Process binds both images, makes sure the random
 * vector has been set, and writes each changed option to properties 1 to 3. It then writes
 * property 4 and returns the output.
 */
using System;
using System.Runtime.InteropServices;

using CYMENEX.Data.Utils;

namespace CYMENEX.Utils.DirectXPaint {
    [StructLayout(LayoutKind.Sequential)]
    public struct DissolveEffectConsts : ICustomEffectOptions, IEquatable<DissolveEffectConsts> {
        /// <summary>
        /// The counts are floats, so non-integer values are passed to the effect unchanged.
        /// </summary>
        public float rowCount;
        public float columnCount;
        public float time;

        /// <summary>
        /// Boxing this struct returns an independent copy.
        /// </summary>
        public ICustomEffectOptions CloneObject() {
            return this;
        }

        public override Boolean Equals(Object obj) {
            return Equals(this, (DissolveEffectConsts)obj);
        }

        public Boolean Equals(DissolveEffectConsts other) {
            return Equals(this, other);
        }

        /// <summary>
        /// Exact float comparison of all three fields.
        /// </summary>
        static Boolean Equals(DissolveEffectConsts value1, DissolveEffectConsts value2) {
            return
                value1.rowCount == value2.rowCount &&
                value1.columnCount == value2.columnCount &&
                value1.time == value2.time;
        }

        /// <summary>
        /// XOR of the three field hashes; equal values give equal hashes.
        /// </summary>
        public override int GetHashCode() {
            return rowCount.GetHashCode() ^
                columnCount.GetHashCode() ^
                time.GetHashCode();
        }
    }

    [Guid("00000000-0000-0000-0000-000000000000")]
    [CLSCompliant(false)]
    public class DissolveEffect : TransitionEffectBase {
        DissolveEffectConsts consts;
        /// <summary>
        /// Starts as all zeros; an x of 0 means the random values have not been generated yet.
        /// </summary>
        D2D1_VECTOR_3F vector;

        public DissolveEffect(ID2D1DeviceContext context, ID2D1Factory1 factory)
            : base(context, factory) {
            consts = new DissolveEffectConsts();
        }
        protected override Guid ShaderGuid { get { return GUID_DissolveEffect; } }

        protected override Object Consts {
            get { return consts; }
            set { consts = (DissolveEffectConsts)value; }
        }
        public static ICustomEffectOptions CreateOptions(float rowCount, float columnCount, float time) {
            return new DissolveEffectConsts() {
                rowCount = rowCount,
                columnCount = columnCount,
                time = time
            };
        }
        public ID2D1Image Process(ID2D1Image image1, ID2D1Image image2, ICustomEffectOptions options) {
            DissolveEffectConsts newConsts = (DissolveEffectConsts)options;

            EffectInstance.SetInput(0, image1);
            EffectInstance.SetInput(1, image2);

            // The random vector is set before the option properties on every call, but it is only
            // generated once.
            InitializeRandomVector();

            // Row count goes to property 1, column count to property 2 and time to property 3.
            // Property 0 is reserved for the random vector.
            if(consts.rowCount != newConsts.rowCount) {
                SetEffectValue(1, newConsts.rowCount, D2D1_PROPERTY_TYPE.FLOAT);
            }

            if(consts.columnCount != newConsts.columnCount) {
                SetEffectValue(2, newConsts.columnCount, D2D1_PROPERTY_TYPE.FLOAT);
            }

            if(consts.time != newConsts.time) {
                SetEffectValue(3, newConsts.time, D2D1_PROPERTY_TYPE.FLOAT);
            }

            // Property 4 receives the constant 0.5 on every call, whatever the options say.
            SetEffectValue(4, 0.5f, D2D1_PROPERTY_TYPE.FLOAT);

            ID2D1Image output;
            EffectInstance.GetOutput(out output);
            return output;
        }
        void InitializeRandomVector() {
            // A nonzero x means the vector was already generated, so the effect keeps the same
            // random values for its lifetime.
            if(vector.x != 0) return;
            var r = NonCryptographicRandom.Default;
            // Each component is Next() % 1000 + 1. Example: 2345 gives 346. When Next returns a
            // non-negative value the result lies in 1..1000, so x is nonzero afterwards and the
            // method runs only once.
            vector.x = r.Next() % 1000 + 1;
            vector.y = r.Next() % 1000 + 1;
            vector.z = r.Next() % 1000 + 1;
            SetEffectValue(0, vector, D2D1_PROPERTY_TYPE.VECTOR3);
        }
        /// <summary>
        /// Generated once at type initialization, so the value differs between process runs.
        /// </summary>
        static readonly Guid GUID_DissolveEffect = Guid.NewGuid();
    }
}
