/*
 * Orders smaller values first, the opposite of LargeNumberComparer; equal values compare as 0.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region SmallNumberComparer (for internal use only)
	public class SmallNumberComparer : IComparer<double> {
		public int Compare(double existingValue, double newValue) {
			if(existingValue == newValue)
				return 0;
			else
				return existingValue < newValue ? -1 : 1;
		}
	}
	#endregion
}
