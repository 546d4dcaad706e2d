/*
 * Keeps, per diagram pane, a list of axis intervals with their pixel bounds and maps a screen
 * coordinate back to an axis value. SetAxisIntervalLayout fills a pane's list, and GetAxisValue
 * then takes the first interval whose bounds contain the coordinate and interpolates across that
 * interval's transformed range.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {

	public class AxisIntervalLayoutCache : Dictionary<IXYDiagramPane, List<AxisIntervalLayout>> {

		public void SetAxisIntervalLayout(IXYDiagramPane pane, IEnumerable<AxisIntervalLayout> intervalLayouts) {
			if (pane != null) {
				List<AxisIntervalLayout> list;
				// An existing list is cleared and reused, so each call replaces the pane's layouts
				// rather than adding to them; a null pane is ignored.
				if (ContainsKey(pane)) {
					list = this[pane];
					list.Clear();
				}
				else {
					list = new List<AxisIntervalLayout>();
					Add(pane, list);
				}
				list.AddRange(intervalLayouts);
			}
		}

		public double? GetAxisValue(IXYDiagramPane pane, ITransformation transformation, int coordinate) {
			AxisIntervalLayout intervalBounds = GetIntervalBounds(pane, coordinate);
			if (intervalBounds == null)
				return null;
			AxisInterval interval = intervalBounds.Interval;
			Interval bounds = intervalBounds.Bounds;
			// For bounds starting at 100 with length 200, coordinate 150 gives 0.25.
			double num = (double)(coordinate - bounds.Start) / bounds.Length;
			return AxisCoordCalculator.GetInternalValue(transformation.TransformForward(interval.Range.Min), transformation.TransformForward(interval.Range.Max), num);
		}

		private AxisIntervalLayout GetIntervalBounds(IXYDiagramPane pane, int location) {
			if (ContainsKey(pane)) {
				List<AxisIntervalLayout> list = this[pane];
				for (int i = 0; i < list.Count; i++) {
					AxisIntervalLayout axisIntervalLayout = list[i];
					if (axisIntervalLayout.Bounds.Contains(location))
						return axisIntervalLayout;
				}
			}
			return null;
		}
	}
}
