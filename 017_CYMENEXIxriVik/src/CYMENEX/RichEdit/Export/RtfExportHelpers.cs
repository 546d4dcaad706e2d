/*
 * Turns the bit mask carried by paragraph, character and paragraph frame properties into named
 * yes/no checks. Every method ANDs the receiver's Mask with one flag of the matching Options mask
 * type and returns true when the result is nonzero, so a check answers whether that flag's bits
 * are present in the mask, whatever the other bits hold. None of the methods reads the property
 * values themselves or changes the mask, and the three classes differ only in the interface they
 * extend and the mask type they test against.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
	/// <summary>
	/// Checks for IParagraphProperties, each testing one flag of ParagraphFormattingOptions.Mask.
	/// Extension methods can be called on a null receiver, but reading Mask then throws
	/// NullReferenceException.
	/// </summary>
	static class ParagraphPropertiesExtensions {
		/// <summary>
		/// Paragraph shading has its own flag, tested apart from the character-level
		/// UseShadingInfoIndex below; a type implementing both interfaces would make an unqualified
		/// call to this name ambiguous.
		/// </summary>
		public static bool UseShadingInfoIndex(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseShadingInfoIndex) != 0; }
		/// <summary>
		/// Example: a Mask holding only the UseAlignment flag gives (Mask &amp; UseAlignment) equal
		/// to that flag, which is nonzero, so true; UseLeftIndent on the same mask ANDs to 0 and
		/// returns false, provided the two flags share no bits.
		/// </summary>
		public static bool UseAlignment(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseAlignment) != 0; }
		public static bool UseLeftIndent(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseLeftIndent) != 0; }
		public static bool UseRightIndent(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseRightIndent) != 0; }
		/// <summary>
		/// Spacing before and spacing after are separate flags, so a mask can mark one without the
		/// other.
		/// </summary>
		public static bool UseSpacingBefore(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseSpacingBefore) != 0; }
		public static bool UseSpacingAfter(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseSpacingAfter) != 0; }
		/// <summary>
		/// Named for the type but tests the UseLineSpacing flag, so it always answers the same as
		/// UseLineSpacing below.
		/// </summary>
		public static bool UseLineSpacingType(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseLineSpacing) != 0; }
		/// <summary>
		/// Alias that delegates to UseLineSpacingType; changing the flag tested there changes both
		/// names at once.
		/// </summary>
		public static bool UseLineSpacing(this IParagraphProperties properties) { return UseLineSpacingType(properties); }
		/// <summary>
		/// Likewise tests the UseFirstLineIndent flag; this check has no separate flag for the
		/// indent type.
		/// </summary>
		public static bool UseFirstLineIndentType(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseFirstLineIndent) != 0; }
		/// <summary>
		/// Alias that delegates to UseFirstLineIndentType, so both names always agree.
		/// </summary>
		public static bool UseFirstLineIndent(this IParagraphProperties properties) { return UseFirstLineIndentType(properties); }
		public static bool UseSuppressHyphenation(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseSuppressHyphenation) != 0; }
		public static bool UseSuppressLineNumbers(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseSuppressLineNumbers) != 0; }
		public static bool UseContextualSpacing(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseContextualSpacing) != 0; }
		public static bool UsePageBreakBefore(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UsePageBreakBefore) != 0; }
		/// <summary>
		/// Automatic before spacing is a flag distinct from UseSpacingBefore; a mask may carry
		/// either one alone, so export code has to test them separately.
		/// </summary>
		public static bool UseBeforeAutoSpacing(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseBeforeAutoSpacing) != 0; }
		public static bool UseAfterAutoSpacing(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseAfterAutoSpacing) != 0; }
		public static bool UseKeepWithNext(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseKeepWithNext) != 0; }
		public static bool UseKeepLinesTogether(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseKeepLinesTogether) != 0; }
		public static bool UseWidowOrphanControl(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseWidowOrphanControl) != 0; }
		public static bool UseOutlineLevel(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseOutlineLevel) != 0; }
		/// <summary>
		/// Each border side has its own flag, so a mask can mark the left border while leaving
		/// right, top, bottom and between unmarked.
		/// </summary>
		public static bool UseLeftBorder(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseLeftBorder) != 0; }
		public static bool UseRightBorder(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseRightBorder) != 0; }
		public static bool UseTopBorder(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseTopBorder) != 0; }
		public static bool UseBottomBorder(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseBottomBorder) != 0; }
		public static bool UseBetweenBorder(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseBetweenBorder) != 0; }
		/// <summary>
		/// Same name as the character-level UseRightToLeft; which one runs is chosen by the static
		/// type of the receiver, IParagraphProperties or ICharacterProperties.
		/// </summary>
		public static bool UseRightToLeft(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseRightToLeft) != 0; }
		public static bool UseDivId(this IParagraphProperties properties) { return (properties.Mask & ParagraphFormattingOptions.Mask.UseDivId) != 0; }
	}

	/// <summary>
	/// Checks for ICharacterProperties, each testing one flag of CharacterFormattingOptions.Mask by
	/// the same AND-and-compare rule.
	/// </summary>
	static class CharacterPropertiesExtensions {
		public static bool UseFontName(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontName) != 0; }
		/// <summary>
		/// Font size and its complex script counterpart are tested through separate flags, so one
		/// can be marked while the other is not.
		/// </summary>
		public static bool UseDoubleFontSize(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseDoubleFontSize) != 0; }
		public static bool UseDoubleFontSizeComplexScript(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseDoubleFontSizeComplexScript) != 0; }
		/// <summary>
		/// Bold and italic each have a plain and a complex script flag; the four checks are
		/// independent.
		/// </summary>
		public static bool UseFontBold(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontBold) != 0; }
		public static bool UseFontItalic(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontItalic) != 0; }
		public static bool UseFontBoldComplexScript(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontBoldComplexScript) != 0; }
		public static bool UseFontItalicComplexScript(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontItalicComplexScript) != 0; }
		/// <summary>
		/// Strikeout type, strikeout color and strikeout words-only are three separate flags, as
		/// are the matching underline ones.
		/// </summary>
		public static bool UseFontStrikeoutType(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontStrikeoutType) != 0; }
		public static bool UseFontUnderlineType(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontUnderlineType) != 0; }
		public static bool UseAllCaps(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseAllCaps) != 0; }
		/// <summary>
		/// Fore color, shading, underline color, strikeout color and highlight color each test
		/// their own index flag.
		/// </summary>
		public static bool UseForeColorIndex(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseForeColorIndex) != 0; }
		public static bool UseShadingInfoIndex(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseShadingInfoIndex) != 0; }
		public static bool UseUnderlineColorIndex(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseUnderlineColorIndex) != 0; }
		public static bool UseStrikeoutColorIndex(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseStrikeoutColorIndex) != 0; }
		public static bool UseUnderlineWordsOnly(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseUnderlineWordsOnly) != 0; }
		public static bool UseStrikeoutWordsOnly(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseStrikeoutWordsOnly) != 0; }
		public static bool UseScript(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseScript) != 0; }
		public static bool UseHidden(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseHidden) != 0; }
		public static bool UseLangInfo(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseLangInfo) != 0; }
		public static bool UseNoProof(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseNoProof) != 0; }
		/// <summary>
		/// UseFontInfo tests a flag of its own, distinct from UseFontName above.
		/// </summary>
		public static bool UseFontInfo(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseFontInfo) != 0; }
		public static bool UseHighlightColorIndex(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseHighlightColorIndex) != 0; }
		/// <summary>
		/// True when Mask shares any bit with UseAll, not only when all of them are set; for
		/// example a mask holding just one of the bits inside UseAll already returns true.
		/// </summary>
		public static bool UseAll(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseAll) != 0; }
		/// <summary>
		/// Character-level counterpart of the paragraph UseRightToLeft; the receiver's static type
		/// picks between them.
		/// </summary>
		public static bool UseRightToLeft(this ICharacterProperties properties) { return (properties.Mask & CharacterFormattingOptions.Mask.UseRightToLeft) != 0; }
	}

	/// <summary>
	/// Checks for IParagraphFrameProperties, each testing one flag of
	/// ParagraphFrameFormattingOptions.Mask with the same nonzero rule.
	/// </summary>
	static class ParagraphFramePropertiesExtensions {
		/// <summary>
		/// Horizontal and vertical padding are marked through separate flags.
		/// </summary>
		public static bool UseHorizontalPadding(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseHorizontalPadding) != 0; }
		public static bool UseVerticalPadding(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseVerticalPadding) != 0; }
		public static bool UseHorizontalRule(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseHorizontalRule) != 0; }
		public static bool UseTextWrapType(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseTextWrapType) != 0; }
		/// <summary>
		/// X, Y, width and height each have their own flag, so a frame mask can mark a position
		/// without a size or the reverse.
		/// </summary>
		public static bool UseX(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseX) != 0; }
		public static bool UseY(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseY) != 0; }
		public static bool UseWidth(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseWidth) != 0; }
		public static bool UseHeight(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseHeight) != 0; }
		/// <summary>
		/// Alignment and position type are separate flags on each axis, giving four independent
		/// checks.
		/// </summary>
		public static bool UseHorizontalPositionAlignment(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseHorizontalPositionAlignment) != 0; }
		public static bool UseVerticalPositionAlignment(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseVerticalPositionAlignment) != 0; }
		public static bool UseHorizontalPositionType(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseHorizontalPositionType) != 0; }
		public static bool UseVerticalPositionType(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseVerticalPositionType) != 0; }
		/// <summary>
		/// The drop cap and its vertical height in lines are separate flags; one can be marked
		/// without the other.
		/// </summary>
		public static bool UseDropCap(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseDropCap) != 0; }
		public static bool UseDropCapVerticalHeightInLines(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseDropCapVerticalHeightInLines) != 0; }
		public static bool UseLockFrameAnchorToParagraph(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseLockFrameAnchorToParagraph) != 0; }
		/// <summary>
		/// Same any-bit rule as the character UseAll: one bit in common with the frame UseAll flag
		/// is enough to return true.
		/// </summary>
		public static bool UseAll(this IParagraphFrameProperties properties) { return (properties.Mask & ParagraphFrameFormattingOptions.Mask.UseAll) != 0; }
	}
}
