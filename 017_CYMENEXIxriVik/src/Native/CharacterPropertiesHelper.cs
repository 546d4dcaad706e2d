/*
 * Walks all the character formatting properties by calling one callback per property on the
 * supplied actions object, in a fixed order, so that each implementer sees the same set of
 * callbacks.
 */
namespace CYMENEX.IxriVik.Native {

	#region CharacterPropertiesHelper
	public static class CharacterPropertiesHelper {
		#region ForEach
		/// <summary>
		/// Callbacks run in the written order. Each runs once per call, except the font name
		/// callbacks, which depend on themeFontsAllowed. Reordering these calls changes what any
		/// implementer that depends on order receives.
		/// </summary>
		public static void ForEach(ICharacterPropertiesActions actions, bool themeFontsAllowed) {
			actions.AllCapsAction();
			actions.SmallCapsAction();
			actions.HighlightColorIndexAction();
			actions.ForeColorIndexAction();
			actions.StrikeoutColorIndexAction();
			actions.UnderlineColorIndexAction();
			actions.ShadingInfoIndexAction();
			actions.FontBoldAction();
			actions.FontItalicAction();
			actions.FontBoldComplexScriptAction();
			actions.FontItalicComplexScriptAction();
			// When theme fonts are allowed, the four per-script font name callbacks run and
			// FontNameAction is skipped. Otherwise only FontNameAction runs. The ThemeFont
			// callbacks below run in both cases.
			if (themeFontsAllowed) {
				actions.FontNameAsciiAction();
				actions.FontNameEastAsiaAction();
				actions.FontNameHighAnsiAction();
				actions.FontNameComplexScriptAction();
			} else
				actions.FontNameAction();
			actions.DoubleFontSizeAction();
			actions.DoubleFontSizeComplexScriptAction();
			actions.FontStrikeoutTypeAction();
			actions.FontUnderlineTypeAction();
			actions.HiddenAction();
			actions.ScriptAction();
			actions.ThemeFontAsciiAction();
			actions.ThemeFontHighAnsiAction();
			actions.ThemeFontComplexScriptAction();
			actions.ThemeFontEastAsiaAction();
			actions.ThemeFontHintAction();
			actions.StrikeoutWordsOnlyAction();
			actions.UnderlineWordsOnlyAction();
			actions.LangInfoAction();
			actions.NoProofAction();
			actions.RightToLeftAction();
			actions.ComplexScriptAction();
			actions.SpacingAction();
			actions.KerningThresholdAction();
			actions.ScaleAction();
			actions.VerticalOffsetAction();
			actions.SnapToGridAction();
			actions.BidiLevelAction();
			actions.AnalyzerRunIndexAction();
		}
		#endregion
	}
	#endregion
}
