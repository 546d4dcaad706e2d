/*
 * Computes page rectangles for a simple view. Page bounds are taken from the client bounds, and
 * the client bounds are the controller's current page size placed at the origin, whatever section
 * width, height and margins are passed.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using System.Drawing;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class SimplePageBoundsCalculator : PageBoundsCalculator {
		#region Fields
		readonly SimpleViewPageController controller;
		#endregion
		public SimplePageBoundsCalculator(SimpleViewPageController controller)
			: base (controller.DocumentLayout.DocumentModel.ToDocumentLayoutUnitConverter) {
			Guard.ArgumentNotNull(controller, "controller");
			this.controller = controller;
		}
		protected internal override Rectangle CalculatePageBounds(Model.Section section) {
			return CalculatePageClientBounds(section);
		}
		/// <summary>
		/// All six size and margin arguments are ignored, so margins never shrink the client area
		/// here.
		/// </summary>
		protected internal override Rectangle CalculatePageClientBoundsCore(int pageWidth, int pageHeight, int marginLeft, int marginTop, int marginRight, int marginBottom) {
			return new Rectangle(Point.Empty, controller.PageSize);
		}
	}
}
