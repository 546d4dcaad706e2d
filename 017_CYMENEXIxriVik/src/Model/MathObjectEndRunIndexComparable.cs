/*
 * Compares a math object's EndRunIndex with a fixed run index: an EndRunIndex of 3 against 5 gives
 * -1, and equal indices give 0.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	public class MathObjectEndRunIndexComparable : IComparable<MathObject> {
		public MathObjectEndRunIndexComparable(RunIndex runIndex) {
			this.runIndex = runIndex;
		}
		public int CompareTo(MathObject mathObject) {
			if(mathObject.EndRunIndex < runIndex)
				return -1;
			else if(mathObject.EndRunIndex > runIndex)
				return 1;
			else
				return 0;
		}
		readonly RunIndex runIndex;
	}
}
