/*
 * Section-mark version of the paragraph-mark-after-page-break state: it creates a section mark box
 * and finalizes the section instead of the paragraph.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region StateSectionBreakAfterPageBreak
	public class StateSectionBreakAfterPageBreak : StateParagraphMarkAfterPageBreak {
		public StateSectionBreakAfterPageBreak(LineFormatter formatter) : base(formatter) { }
		public override FormatterState Type { get { return FormatterState.SectionBreakAfterPageBreak; } }
		protected override BoxInfo CreateBoxInfo() { return CreateSectionMarkBoxInfo(); }
		protected override FormatResult Finalize(BoxInfo boxInfo) { return FinalizeSection(boxInfo); }
	}
	#endregion
}
