/*
 * Produces grid line values from min to max. It repeatedly snaps a candidate with
 * RangeControlClientSnapCalculator and then advances by the grid unit's Step, keeping only snapped
 * values that lie inside the mapping's data range.
 */
using System.Collections.Generic;

namespace CYMENEX.Charts.Native
{
    public  class GridGenerator
    {
        public List<double> GenerateGridValues(double min, double max, RangeControlGridUnit gridUnit, RangeControlClientGridMapping gridMapping, RangeControlMapping map)
        {
            List<double> values = new List<double>();

            // A unit with any NaN field produces an empty list.
            if (!gridUnit.IsValid)
                return values;

            RangeControlClientSnapCalculator snapCalculator = new RangeControlClientSnapCalculator(gridMapping, map);
            double currentSnapValue = min;
            while (currentSnapValue <= max)
            {
                double newValue = snapCalculator.RoundValue(gridUnit, currentSnapValue, false);
                if (map.IsCorrectGridValue(newValue))
                    values.Add(newValue);
                // The next candidate starts one step beyond the snapped value, not beyond the
                // unsnapped one.
                currentSnapValue = newValue + gridUnit.Step;
            }
            return values;
        }
    }
}
