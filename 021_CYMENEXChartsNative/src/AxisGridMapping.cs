/*
 * Grid mappings convert internal axis values to values snapped to a grid measure unit, and back,
 * for date-time, time-span and qualitative axes. The date-time and time-span versions round
 * through the map's refined values and its unit-based conversions. A negative input is handled by
 * aligning its absolute value and negating the result, so alignment is mirrored around zero. The
 * qualitative version leaves values unchanged.
 */
namespace CYMENEX.Charts.Native {
    public class AxisDateTimeGridMapping : AxisGridMapping {
        readonly DateTimeMeasureUnitNative alignment;

        /// <summary>
        /// The cast is safe only because the constructor accepts nothing but an AxisDateTimeMap.
        /// </summary>
        protected AxisDateTimeMap Map { get { return (AxisDateTimeMap)base.Map; } }

        /// <summary>
        /// Rescales the base offset by the map's measure-unit multiplier. The time-span and
        /// qualitative mappings return the base offset as is.
        /// </summary>
        public override double Offset {
            get { return base.Offset / Map.MeasureUnitMultiplier; }
        }

        public AxisDateTimeGridMapping(AxisDateTimeMap map, DateTimeGridAlignmentNative alignment, double offset)
            : base(map, offset) {
            // Converts one enum to the other by numeric cast, so each grid alignment value must
            // match the measure unit with the same underlying number.
            this.alignment = (DateTimeMeasureUnitNative)alignment;
        }

        /// <summary>
        /// The input is mapped to a refined value, then back to internal snapped to one alignment
        /// unit. For example, -x yields the negation of the result for x.
        /// </summary>
        public override double InternalToAligned(double internalValue) {
            if (internalValue >= 0) {
                double refined = Map.InternalToRefined(internalValue);
                return Map.RefinedToInternal(refined, alignment, 1);
            }
            else {
                double refined = Map.InternalToRefined(- internalValue);
                return - Map.RefinedToInternal(refined, alignment, 1);
            }
        }

        /// <summary>
        /// The value goes through the aligned native date, then back to refined and an exact
        /// internal value. A refined value of 0 returns 0 directly, without calling
        /// RefinedToInternalExact.
        /// </summary>
        public override double AlignedToInternal(double alignedValue) {
            if (alignedValue >= 0) {
                object native = Map.InternalToNativeAligned(alignedValue, alignment, 1);
                double refined = Map.NativeToRefined(native);
                return refined == 0 ? 0 : Map.RefinedToInternalExact(refined);
            }
            else {
                object native = Map.InternalToNativeAligned(-alignedValue, alignment, 1);
                double refined = Map.NativeToRefined(native);
                return refined == 0 ? 0 : -Map.RefinedToInternalExact(refined);
            }

        }
    }

    /// <summary>
    /// Mirrors the date-time mapping. The difference is that the reverse path uses the map's plain
    /// InternalToNative with the alignment unit.
    /// </summary>
    public class AxisTimeSpanGridMapping : AxisGridMapping {
        readonly TimeSpanMeasureUnitNative alignment;

        protected AxisTimeSpanMap Map { get { return (AxisTimeSpanMap)base.Map; } }

        public AxisTimeSpanGridMapping(AxisTimeSpanMap map, TimeSpanGridAlignmentNative alignment, double offset)
            : base(map, offset) {
            this.alignment = (TimeSpanMeasureUnitNative)alignment;
        }

        public override double InternalToAligned(double internalValue) {
            if (internalValue >= 0) {
                double refined = Map.InternalToRefined(internalValue);
                return Map.RefinedToInternal(refined, alignment, 1);
            }
            else {
                double refined = Map.InternalToRefined(- internalValue);
                return -Map.RefinedToInternal(refined, alignment, 1);
            }
        }

        public override double AlignedToInternal(double alignedValue) {
            if (alignedValue >= 0) {
                object native = Map.InternalToNative(alignedValue, alignment, 1);
                double refined = Map.NativeToRefined(native);
                return refined == 0 ? 0 : Map.RefinedToInternalExact(refined);
            }
            else {
                object native = Map.InternalToNative(-alignedValue, alignment, 1);
                double refined = Map.NativeToRefined(native);
                return refined == 0 ? 0 : -Map.RefinedToInternalExact(refined);
            }
        }
    }

    /// <summary>
    /// Categories are discrete indexes, so alignment in both directions is the identity.
    /// </summary>
    public class AxisQualitativeGridMapping : AxisGridMapping {
        public AxisQualitativeGridMapping(AxisQualitativeMap map, double offset)
            : base(map, offset) {
        }

        public override double InternalToAligned(double internalValue) {
            return internalValue;
        }
        
        /// <summary>
        /// An empty category name is reported as null, in the same way as a missing one.
        /// </summary>
        public override object InternalToNative(double alignedValue) {
            string result = (string)Map.InternalToNative(alignedValue);
            
            return string.IsNullOrEmpty(result) ? null : result; 
        }

        public override double AlignedToInternal(double alignedValue) {
            return alignedValue;
        }
    }
}
