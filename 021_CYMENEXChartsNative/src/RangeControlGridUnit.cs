/*
 * Describes a range control grid by step, spacing and offset. The aligned subclass adds an
 * alignment of a generic type; the time span mapping casts units to this subclass to read it.
 */
namespace CYMENEX.Charts.Native
{
    public  class RangeControlGridUnit
    {
        private readonly double step;
        private readonly double spacing;
        private readonly double offset;
        public double Step { get { return step; } }
        public double Spacing { get { return spacing; } }
        public double Offset { get { return offset; } }
        /// <summary>
        /// Example: spacing 10 and offset 3 give 7, which the numeric mappings add to a value
        /// before dividing by Step.
        /// </summary>
        public double ReversedOffset { get { return spacing - offset; } }

        /// <summary>
        /// A unit with any NaN field is invalid, and GridGenerator then returns no values.
        /// </summary>
        public bool IsValid { get { return !double.IsNaN(spacing) && !double.IsNaN(offset) && !double.IsNaN(step); } }

        public RangeControlGridUnit(double spacing, double step, double offset)
        {
            this.spacing = spacing;
            this.step = step;
            this.offset = offset;
        }

    }

    public class AlignedRangeControlGridUnit<T> : RangeControlGridUnit
    {
        private readonly T alignment;

        public T Alignment { get { return alignment; } }

        public AlignedRangeControlGridUnit(T alignment, double spacing, double step, double offset)
            : base(spacing, step, offset)
        {
            this.alignment = alignment;
        }
    }
}
