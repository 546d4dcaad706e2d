/*
 * Represents one chart in the worksheet as an accessible chart element. It holds the bounds,
 * drawing index and title text supplied when the cell area built its children, and after Dispose
 * it reports empty bounds and an Unavailable state.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.View;
namespace CYMENEX.SyvoRia.Accessibility {
	#region ChartAccessible
	public class ChartAccessible : BaseAccessible {
		protected SpreadsheetControl spreadsheetControl;
		protected Rectangle rect;
		readonly string chartDescription;
		/// <summary>
		/// Carries the chart's drawing index within the layout, as passed in by the cell area.
		/// </summary>
		public int ChartId { get; private set; }
		#region Constructors
		public ChartAccessible(SpreadsheetControl spreadsheetControl, int chartId, Rectangle rect, string chartDescription) {
			this.spreadsheetControl = spreadsheetControl;
			ChartId = chartId;
			this.rect = rect;
			this.chartDescription = chartDescription;
		}
		#endregion
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Chart;
		}
		public override void Dispose() {
			spreadsheetControl = null;
			base.Dispose();
		}
		public override Rectangle ClientBounds {
			get {
				return IsDisposed ? Rectangle.Empty : rect;
			}
		}
		protected override AccessibleStates GetState() {
			if (IsDisposed)
				return AccessibleStates.Unavailable;
			return base.GetState();
		}
		protected override string GetName() {
			// Falls back to the index when no title text was supplied; for example, index 3 gives
			// "Chart 3".
			return chartDescription ?? "Chart " + ChartId;
		}
	}
	#endregion
}
