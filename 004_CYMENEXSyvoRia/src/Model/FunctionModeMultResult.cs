/*
 * Returns every number whose count equals the highest count, as a one-column array rather than a
 * single value.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region FunctionModeMultResult (for internal use only).
	public class FunctionModeMultResult : FunctionModeResult {
		public FunctionModeMultResult(WorkbookDataContext context)
			: base(context) {
		}
		protected override VariantValue ModeCore(int maxOccurenceCount, double maxOccurenceValue) {
			VariantArray array = new VariantArray();
			array.Values = new List<VariantValue>();
			foreach(KeyValuePair<double, int> iter in Numbers)
				if(iter.Value == maxOccurenceCount)
					array.Values.Add(iter.Key);
			// The height is the number of tied values, and a width of 1 makes the array a vertical
			// column.
			array.Height = (int)array.Count;
			array.Width = 1;
			return new VariantValue() { ArrayValue = array };
		}
	}
	#endregion
}
