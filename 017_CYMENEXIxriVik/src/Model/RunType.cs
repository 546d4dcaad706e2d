/*
 * Tags each kind of run with one of 35 members, numbered implicitly from TextRun at 0 to
 * MathEquationTextRun at 34.
 */
namespace CYMENEX.IxriVik.Model {
	#region RunType
	public enum RunType {
		TextRun,
		LineBreakRun,
		DataContainerRun,
		FieldCodeEndRun,  
		SeparatorTextRun,
		SpecialTextRun,
		LayoutDependentTextRun,
		NonBreakingHyphenRun,
		OptionalHyphenRun,
		LineNumberCommonRun,
		DrawingObjectRun,
		FieldResultEndRun,
		FieldCodeStartRun,
		InlineCustomObjectRun,
		InlinePictureRun,
		MathObjectRun,
		FootnoteRun,
		EndnoteRun,
		NoteSeparatorRun,
		NoteContinuationSeparatorRun,
		EmbeddedObjectRun,
		/// <summary>
		/// ParagraphRun is 21; inserting a member above it renumbers this member and every later
		/// one.
		/// </summary>
		ParagraphRun,
		NonEditableParagraphRun,
		SectionRun,
		CheckBoxRun,
		CustomRun,
		TestDrawingObjectRun,
		TestInlineObjectRun,
		TestNoteSeparatorRun,
		TestTextRunBase,
		ContentControlStartRun,
		ContentControlEndRun,
		MathEquationStartRun,
		MathEquationEndRun,
		MathEquationTextRun
	}
	#endregion
}
