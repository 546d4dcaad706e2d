/*
 * Names the one paragraph formatting property that changed, from alignment and indents through
 * borders to right-to-left; None is 0, the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphFormattingChangeType
	public enum ParagraphFormattingChangeType {
		None,
		Alignment,
		LeftIndent,
		RightIndent,
		SpacingBefore,
		SpacingAfter,
		LineSpacingType,
		LineSpacing,
		FirstLineIndentType,
		FirstLineIndent,
		SuppressHyphenation,
		SuppressLineNumbers,
		ContextualSpacing,
		PageBreakBefore,
		BeforeAutoSpacing,
		AfterAutoSpacing,
		KeepWithNext,
		KeepLinesTogether,
		WidowOrphanControl,
		OutlineLevel,
		BackColor,
		ParagraphStyle,
		/// <summary>
		/// BatchUpdate sits at 22 among property members, so the numbers are not grouped; adding
		/// members at the end keeps existing numbers unchanged.
		/// </summary>
		BatchUpdate,
		NumberingListIndex,
		LeftBorder,
		RightBorder,
		TopBorder,
		BottomBorder,
		BetweenBorder,
		DivId,
		RightToLeft
	}
	#endregion
}
