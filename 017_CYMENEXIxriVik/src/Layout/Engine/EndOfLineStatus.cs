/*
 * Describes how the formatting of one line ended. LineFormatResult pairs a LineFormatStatus, which
 * tells the caller how to go on, with a LineFormatterEndParagraphResult, which says whether a
 * section ended and which section comes next. Results are built only through the static factories,
 * and each factory fixes one status.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	public class LineFormatResult {
		readonly LineFormatStatus status;
		readonly LineFormatterEndParagraphResult paragraphFormatResult;
		/// <summary>
		/// Both constructors are private, so the static factories below are the only way to create
		/// a result.
		/// </summary>
		LineFormatResult(LineFormatStatus status, LineFormatterEndParagraphResult paragraphFormatResult) {
			this.status = status;
			this.paragraphFormatResult = paragraphFormatResult;
		}
		/// <summary>
		/// Statuses that do not end a section get a placeholder: SectionIndex.DontCare with
		/// isSectionFinished false. ParagraphFormatResult is therefore non-null for every factory
		/// except FinishSection, which stores whatever the caller passes.
		/// </summary>
		LineFormatResult(LineFormatStatus status)
			: this(status, new LineFormatterEndParagraphResult(Model.SectionIndex.DontCare, false)) {
		}
		public static LineFormatResult Continue() {
			return new LineFormatResult(LineFormatStatus.Continue);
		}
		/// <summary>
		/// FinishParagraph and FinishSection share the Finish status. They differ only in
		/// ParagraphFormatResult, so callers must read IsSectionFinished to tell them apart.
		/// </summary>
		public static LineFormatResult FinishParagraph() {
			return new LineFormatResult(LineFormatStatus.Finish);
		}
		public static LineFormatResult FinishSection(LineFormatterEndParagraphResult sectionFormatResult) {
			return new LineFormatResult(LineFormatStatus.Finish, sectionFormatResult);
		}
		public static LineFormatResult RollbackCurrentTableRowAndAddTableBreak() {
			return new LineFormatResult(LineFormatStatus.RollbackCurrentTableRowAndAddTableBreak);
		}
		public static LineFormatResult RestartCurrentTableDueRotatedText() {
			return new LineFormatResult(LineFormatStatus.RestartCurrentTableDueRotatedText);
		}
		public static LineFormatResult RestartDueFloatingObject() {
			return new LineFormatResult(LineFormatStatus.RestartDueFloatingObject);
		}
		public static LineFormatResult MoveToNextColumn() {
			return new LineFormatResult(LineFormatStatus.MoveToNextColumn);
		}
		public static LineFormatResult MoveToNextPage() {
			return new LineFormatResult(LineFormatStatus.MoveToNextPage);
		}
		/// <summary>
		/// The factory name and the status name differ here: this factory produces
		/// LineFormatStatus.ColumnBalancingAborted.
		/// </summary>
		public static LineFormatResult AbortColumnBalancing() {
			return new LineFormatResult(LineFormatStatus.ColumnBalancingAborted);
		}

		public static LineFormatResult RestartDueOrphanedFloatingObject() {
			return new LineFormatResult(LineFormatStatus.RestartDueOrphanedFloatingObject);
		}
		public LineFormatStatus Status {
			get {
				return status;
			}
		}
		public LineFormatterEndParagraphResult ParagraphFormatResult {
			get {
				return paragraphFormatResult;
			}
		}
	}
	/// <summary>
	/// An immutable pair of the section index that follows and a flag for whether the current
	/// section was finished. Its values are set once in the constructor.
	/// </summary>
	public class LineFormatterEndParagraphResult {
		readonly bool isSectionFinished;
		readonly Model.SectionIndex nextSectionIndex;
		public LineFormatterEndParagraphResult(Model.SectionIndex nextSectionIndex, bool isSectionFinished) {
			this.nextSectionIndex = nextSectionIndex;
			this.isSectionFinished = isSectionFinished;
		}
		public bool IsSectionFinished { get { return isSectionFinished; } }
		public Model.SectionIndex NextSectionIndex { get { return nextSectionIndex; } }
	}
}
