/*
 * Abstract base for chartsheet layouts: it holds the chartsheet fixed at construction and a
 * drawing box that callers may assign at any time later.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
	#region ChartsheetLayoutBase
	public abstract class ChartsheetLayoutBase {

		#region Constructor
		protected ChartsheetLayoutBase(Chartsheet chartsheet) {
			this.Chartsheet = chartsheet;
		}
		#endregion

		#region Properties
		public Chartsheet Chartsheet { get; }
		public IDrawingBox DrawingBox { get; set; }
		#endregion
	}
	#endregion
}
