/*
 * One parameterless action per margin, gutter, and header or footer offset setting.
 */
namespace CYMENEX.IxriVik.Native {
	#region IMarginsActions
	public interface IMarginsActions {
		void LeftAction();
		void RightAction();
		void TopAction();
		void BottomAction();
		void GutterAction();
		void GutterAlignmentAction();
		void HeaderOffsetAction();
		void FooterOffsetAction();
	}
	#endregion
}
