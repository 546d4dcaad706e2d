/*
 * Visits all the paragraph formatting properties by calling one callback per property on the
 * supplied actions object. Unlike the character helper, no flag changes the set: all 28 callbacks
 * run on each call, in the written order.
 */
namespace CYMENEX.IxriVik.Native {
	#region ParagraphPropertiesHelper
	public static class ParagraphPropertiesHelper {
		#region ForEach
		/// <summary>
		/// An implementer that builds state across callbacks receives alignment, indents and
		/// spacing first, then the flags and outline level, then shading, frame, the five borders,
		/// div id and direction.
		/// </summary>
		public static void ForEach(IParagraphPropertiesActions actions) {
			actions.AlignmentAction();
			actions.FirstLineIndentAction();
			actions.FirstLineIndentTypeAction();
			actions.LeftIndentAction();
			actions.LineSpacingAction();
			actions.LineSpacingTypeAction();
			actions.RightIndentAction();
			actions.SpacingAfterAction();
			actions.SpacingBeforeAction();
			actions.SuppressHyphenationAction();
			actions.SuppressLineNumbersAction();
			actions.ContextualSpacingAction();
			actions.PageBreakBeforeAction();
			actions.BeforeAutoSpacingAction();
			actions.AfterAutoSpacingAction();
			actions.KeepWithNextAction();
			actions.KeepLinesTogetherAction();
			actions.WidowOrphanControlAction();
			actions.OutlineLevelAction();
			actions.ShadingInfoIndexAction();
			actions.FramePropertiesAction();
			actions.LeftBorderAction();
			actions.RightBorderAction();
			actions.TopBorderAction();
			actions.BottomBorderAction();
			actions.BetweenBorderAction();
			actions.DivIdAction();
			actions.RightToLeftAction();
		}
		#endregion
	}
	#endregion
}
