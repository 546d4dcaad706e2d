/*
 * Maps values to and from grid indices for a range control. The abstract contract covers ceiling
 * and floor to an index and index back to a value. The numeric base implements these linearly
 * using Step and ReversedOffset, and the numeric and qualitative mappings inherit that unchanged.
 */
using System;

namespace CYMENEX.Charts.Native
{
    public  abstract class RangeControlClientGridMapping
    {
        protected internal  abstract double CeilValue(RangeControlGridUnit unit, double value, double offset);

        protected internal  abstract double FloorValue(RangeControlGridUnit unit, double value, double offset);

        protected internal  abstract double GetGridValue(RangeControlGridUnit unit, double index);
    }

    public  abstract class NumericRangeControlClientGridMappingBase : RangeControlClientGridMapping
    {
        /// <summary>
        /// Example: Step 5, ReversedOffset 2, value 11 gives ceil(13/5) = 3, and floor gives 2; the
        /// offset argument is then added to the index.
        /// </summary>
        protected internal override double CeilValue(RangeControlGridUnit unit, double value, double offset)
        {
            return Math.Ceiling((value + unit.ReversedOffset) / unit.Step) + offset;
        }

        protected internal override double FloorValue(RangeControlGridUnit unit, double value, double offset)
        {
            return Math.Floor((value + unit.ReversedOffset) / unit.Step) + offset;
        }

        /// <summary>
        /// Inverse of the index calculation: with Step 5 and ReversedOffset 2, index 3 gives 15 - 2
        /// = 13.
        /// </summary>
        protected internal override double GetGridValue(RangeControlGridUnit unit, double index)
        {
            return index * unit.Step - unit.ReversedOffset;
        }
    }

    public  class NumericRangeControlClientGridMapping : NumericRangeControlClientGridMappingBase
    {
    }    
    
    public  class QualitativeRangeControlClientGridMapping : NumericRangeControlClientGridMappingBase
    {
    }
}
