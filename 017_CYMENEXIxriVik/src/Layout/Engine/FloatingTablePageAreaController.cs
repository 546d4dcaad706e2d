/*
 * Supplies a page area controller whose state objects ignore section starts. CreateState hands out
 * the derived state with the given area index, and that state's ApplySectionStart override has an
 * empty body. So the inherited section start handling is not run through this state, whatever the
 * column count or page break flag.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region using
	using CYMENEX.IxriVik.Layout;
	using CYMENEX.IxriVik.Model;
	#endregion
	#region FloatingTablePageAreaController
	public class FloatingTablePageAreaController : PageAreaController {
		public FloatingTablePageAreaController(IDocumentFormattingContext context, PageController pageController)
			: base(context, pageController) {
		}
		protected internal override PageAreaControllerState CreateState(int currentAreaIndex) {
			return new FloatingTablePageAreaControllerState(this, currentAreaIndex);
		}
	}
	#endregion
	#region FloatingTablePageAreaControllerState
	public class FloatingTablePageAreaControllerState : PageAreaControllerState {
		public FloatingTablePageAreaControllerState(PageAreaController owner, int nextAreaIndex)
			: base(owner, nextAreaIndex) {
		}
		/// <summary>
		/// The empty body is deliberate: all three arguments are ignored.
		/// </summary>
		protected override void ApplySectionStart(Section section, int currentColumnsCount, bool applyNextPageBreakInsteadOfContinuous) {
		}
	}
	#endregion
}
