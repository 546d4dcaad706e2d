/*
 * One parameterless void action per character property, from caps and colors through fonts, theme
 * fonts, language and bidi level. Because the actions take no arguments and return nothing, each
 * one must read and change what it handles through the implementer's own state.
 */
namespace CYMENEX.IxriVik.Native {
	public interface ICharacterPropertiesActions {
		void AllCapsAction();
		void SmallCapsAction();
		void HighlightColorIndexAction();
		void ForeColorIndexAction();
		void StrikeoutColorIndexAction();
		void UnderlineColorIndexAction();
		void ShadingInfoIndexAction();
		void FontBoldAction();
		void FontItalicAction();
		void FontBoldComplexScriptAction();
		void FontItalicComplexScriptAction();
		/// <summary>
		/// Font name actions come as one general action plus four per-script variants.
		/// </summary>
		void FontNameAction();
		void FontNameAsciiAction();
		void FontNameHighAnsiAction();
		void FontNameComplexScriptAction();
		void FontNameEastAsiaAction();
		void DoubleFontSizeAction();
		void DoubleFontSizeComplexScriptAction();
		void FontStrikeoutTypeAction();
		void FontUnderlineTypeAction();
		void HiddenAction();
		void ScriptAction();
		/// <summary>
		/// Theme font actions mirror the four font name ranges, plus a hint action.
		/// </summary>
		void ThemeFontAsciiAction();
		void ThemeFontHighAnsiAction();
		void ThemeFontComplexScriptAction();
		void ThemeFontEastAsiaAction();
		void ThemeFontHintAction();
		void StrikeoutWordsOnlyAction();
		void UnderlineWordsOnlyAction();
		void LangInfoAction();
		void NoProofAction();
		void RightToLeftAction();
		void ComplexScriptAction();
		void SpacingAction();
		void KerningThresholdAction();
		void ScaleAction();
		void VerticalOffsetAction(); 
		void SnapToGridAction();
		void BidiLevelAction();
		void AnalyzerRunIndexAction();
	}
}
