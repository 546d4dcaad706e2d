/*
 * Computes crosshair values. One part finds the second-axis coordinate at a cursor position along
 * a segment, with optional clamping at either end. The other part builds per-level value
 * dictionaries from indicator line points or error-bar data at a point index.
 * CalculateLineCoordinate orders the segment so its first-axis start is not above its end, then
 * calls the core method, swapping the two extrapolation flags together with the ends.
 */
namespace CYMENEX.Charts.Native;

public static class CrosshairIndicatorPointsCalculator {
	/// <summary>
	/// A cursor below min or above max, with extrapolation on that side off, gets the matching
	/// segment end; otherwise the value is interpolated: min 0, max 10, start 100, end 200, cursor
	/// 5 gives 5*100/10+100 = 150.
	/// </summary>
	static double CalculateLineCoordinateCore(double cursorCoordinate1, double cursorCoordinate2, double minCoordinateAxis1, double maxCoordinateAxis1, double startCoordinateAxis2, double endCoordinateAxis2, bool extrapolateToNegativeInfinity, bool extrapolateToPositiveInfinity) {
		if(!extrapolateToNegativeInfinity && cursorCoordinate1 < minCoordinateAxis1)
			return startCoordinateAxis2;
		else if(!extrapolateToPositiveInfinity && cursorCoordinate1 > maxCoordinateAxis1)
			return endCoordinateAxis2;
		else if(minCoordinateAxis1 == maxCoordinateAxis1) {
			double axis2Min = Math.Min(endCoordinateAxis2, startCoordinateAxis2);
			double axis2Max = Math.Max(endCoordinateAxis2, startCoordinateAxis2);
			if(cursorCoordinate2 < axis2Min && !extrapolateToNegativeInfinity)
				return axis2Min;
			else if(cursorCoordinate2 > axis2Max && !extrapolateToPositiveInfinity)
				return axis2Max;
			else
				return cursorCoordinate2;
		}
		else
			return (cursorCoordinate1 - minCoordinateAxis1) * (endCoordinateAxis2 - startCoordinateAxis2) / (maxCoordinateAxis1 - minCoordinateAxis1) + startCoordinateAxis2;
	}
	public static Dictionary<IndicatorValueLevelCore, double> CalculateIndicatorValuesByType(Dictionary<IndicatorValueLevelCore, List<GRealPoint2D>> linesPoints, int index) {
		Dictionary<IndicatorValueLevelCore, double> result = [];
		foreach(var item in linesPoints) {
			// Lines with no point at index are skipped, so the result may hold fewer keys than
			// linesPoints.
			if(item.Value.Count > index)
				result.Add(item.Key, item.Value[index].Y);
		}
		return result;
	}
	public static Dictionary<IndicatorValueLevelCore, double> CalculateErrorBarValuesByType(int index, List<ErrorBarData> errorBarData, ErrorBarDirectionCore direction) {
		Dictionary<IndicatorValueLevelCore, double> result = [];
		// A null or empty list gives an empty dictionary; otherwise index must be within the list,
		// and any other direction value adds nothing.
		if(errorBarData != null && errorBarData.Count > 0) {
			switch(direction) {
				case ErrorBarDirectionCore.Minus:
					result.Add(IndicatorValueLevelCore.Bottom, errorBarData[index].Bottom);
					break;
				case ErrorBarDirectionCore.Plus:
					result.Add(IndicatorValueLevelCore.Top, errorBarData[index].Top);
					break;
				case ErrorBarDirectionCore.Both:
					result.Add(IndicatorValueLevelCore.Bottom, errorBarData[index].Bottom);
					result.Add(IndicatorValueLevelCore.Top, errorBarData[index].Top);
					break;
			}
		}
		return result;
	}
	public static double CalculateLineCoordinate(double cursorCoordinate1, double cursorCoordinate2, double startCoordinateAxis1, double endCoordinateAxis1, double startCoordinateAxis2, double endCoordinateAxis2, bool extrapolateToNegativeInfinity, bool extrapolateToPositiveInfinity) {
		return startCoordinateAxis1 <= endCoordinateAxis1 ?
			CalculateLineCoordinateCore(cursorCoordinate1, cursorCoordinate2, startCoordinateAxis1, endCoordinateAxis1, startCoordinateAxis2, endCoordinateAxis2, extrapolateToNegativeInfinity, extrapolateToPositiveInfinity) :
			CalculateLineCoordinateCore(cursorCoordinate1, cursorCoordinate2, endCoordinateAxis1, startCoordinateAxis1, endCoordinateAxis2, startCoordinateAxis2, extrapolateToPositiveInfinity, extrapolateToNegativeInfinity);
	}
}
