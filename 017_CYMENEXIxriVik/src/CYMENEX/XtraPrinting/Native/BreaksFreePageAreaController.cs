/*
 * Gives each page a single area equal to the page client bounds. The controller's CreateState
 * returns a state object whose current area bounds come straight from the page controller's
 * PageClientBounds.
 */
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.XtraPrinting.Native {
	#region BreaksFreePageAreaController
	public class BreaksFreePageAreaController : PageAreaController {
		public BreaksFreePageAreaController(IDocumentFormattingContext context, PageController pageController)
			: base(context, pageController) {
		}
		protected internal override PageAreaControllerState CreateState(int currentAreaIndex) {
			return new BreaksFreeDefaultPageAreaControllerState(this, currentAreaIndex);
		}
	}
	#endregion
	#region BreaksFreeDefaultPageAreaControllerState
	public class BreaksFreeDefaultPageAreaControllerState : PageAreaControllerState {
		/// <summary>
		/// nextAreaIndex is only passed on to the base state.
		/// </summary>
		public BreaksFreeDefaultPageAreaControllerState(PageAreaController owner, int nextAreaIndex)
			: base(owner, nextAreaIndex) {
		}
		protected internal override Rectangle CreateCurrentAreaBoundsCore() {
			return PageController.PageClientBounds;
		}
	}
	#endregion
}
