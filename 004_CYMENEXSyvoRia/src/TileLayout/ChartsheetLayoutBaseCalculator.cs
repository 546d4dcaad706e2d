/*
 * Abstract base for calculators that work on one chartsheet layout; it keeps the layout given at
 * construction and reads the chartsheet through it, so the two cannot diverge.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
	#region ChartsheetLayoutCalculatorBase
	public abstract class ChartsheetLayoutBaseCalculator<T> where T : ChartsheetLayoutBase {
		#region Constructor
		protected ChartsheetLayoutBaseCalculator(T layout) {
			this.Layout = layout;
		}
		#endregion

		#region Properties
		protected T Layout { get; }
		protected Chartsheet Chartsheet { get { return this.Layout.Chartsheet; } }
		#endregion
	}
	#endregion
}
