/*
 * Base for run modifiers whose values from several runs are combined with Merge; CanModifyRun lets
 * subclasses skip runs and accepts every run by default.
 */
#region Using Directives
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Internal;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region MergedRunPropertyModifier<T>
	public abstract class MergedRunPropertyModifier<T> : RunPropertyModifier<T> {
		public abstract T Merge(T leftValue, T rightValue);
		protected internal virtual bool CanModifyRun(TextRunBase run) {
			return true;
		}
	}
	#endregion
}
