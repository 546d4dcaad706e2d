/*
 * Describes how a chart axis is split into aggregation intervals: the interval boundaries, the
 * interval width, the axis limits and whether underflow and overflow buckets are used.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native;

public class AggregationIntervalsInfo {
	public bool UseUnderflow {get; private set;}
	public bool UseOverflow {get; private set;}
	public List<Double> Intervals {get; private set;}

	public bool IsValid{ get { return (Intervals != null) && (Intervals.Count > 0); } }
	public Double MinAxisValue {get; private set;}
	public Double MaxAxisValue { get; private set; }
	public Double IntervalWidth {get; private set;}

		
	public AggregationIntervalsInfo(List<Double> intervals, Double intervalWidth, Double minAxisValue, Double maxAxisValue, bool useUnderflow, bool useOverflow) {
		this.UseOverflow = useOverflow;
		this.UseUnderflow = useUnderflow;
		this.MinAxisValue = minAxisValue;
		this.MaxAxisValue = maxAxisValue;
		this.Intervals=intervals;
		this.IntervalWidth = intervalWidth;

	}
	#region IEquatable
	/// <summary>
	/// Two instances are equal when their overflow and underflow flags, their validity and their
	/// interval values in order all match. MinAxisValue, MaxAxisValue and IntervalWidth are not
	/// compared.
	/// </summary>
	public override bool Equals(object obj) {
		AggregationIntervalsInfo intervals = obj as AggregationIntervalsInfo;
		if(intervals != null && this.UseOverflow == intervals.UseOverflow && this.UseUnderflow == intervals.UseUnderflow &&  this.IsValid == intervals.IsValid) {
			// Two invalid instances are equal whatever their lists hold, so a null list and an
			// empty list count as the same.
			if(IsValid) {
				if(Intervals.Count == intervals.Intervals.Count) {
					for(int i = 0; i < Intervals.Count;i++)
						if(Intervals[i] != intervals.Intervals[i])
							return false;
					return true;
				} else {
					return false;
				}
            } else {
				return true;
            }
		}
		return false;
	}

	public override int GetHashCode() {
		return base.GetHashCode();
	}
	#endregion IEquatable
}
