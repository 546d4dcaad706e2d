/*
 * Result objects returned by paragraph formatting. An inner result carries a status chosen through
 * named factory methods, plus an end-paragraph result only when a section finishes. A paragraph
 * result pairs a status with an optional paragraph index.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.Data.Utils;
namespace CYMENEX.IxriVik.Layout.Engine {
	#region InnerParagraphFormatResult
	/// <summary>
	/// Built only through the static factories, since the constructor is private.
	/// </summary>
	public class InnerParagraphFormatResult {
		readonly InnerParagraphFormatStatus status;
		/// <summary>
		/// Not readonly because FinishSection sets it after construction; it stays null for every
		/// other status.
		/// </summary>
		LineFormatterEndParagraphResult finishSectionResult;
		InnerParagraphFormatResult(InnerParagraphFormatStatus status) {
			this.status = status;
		}
		public static InnerParagraphFormatResult Continue() {
			return new InnerParagraphFormatResult(InnerParagraphFormatStatus.Continue);
		}
		public static InnerParagraphFormatResult ContinueAfterRestart() {
			return new InnerParagraphFormatResult(InnerParagraphFormatStatus.ContinueAfterRestart);
		}
		public static InnerParagraphFormatResult FinishParagraph() {
			return new InnerParagraphFormatResult(InnerParagraphFormatStatus.Finish);
		}
		public static InnerParagraphFormatResult AbortColumnBalancing() {
			return new InnerParagraphFormatResult(InnerParagraphFormatStatus.ColumnBalancingAborted);
		}
		/// <summary>
		/// The only factory that attaches a LineFormatterEndParagraphResult.
		/// </summary>
		public static InnerParagraphFormatResult FinishSection(LineFormatterEndParagraphResult finishSectionResult) {
			InnerParagraphFormatResult result = new InnerParagraphFormatResult(InnerParagraphFormatStatus.FinishSection);
			result.finishSectionResult = finishSectionResult;
			return result;
		}
		public static InnerParagraphFormatResult SuspendFormatting() {
			return new InnerParagraphFormatResult(InnerParagraphFormatStatus.FormattingSuspended);
		}
		public InnerParagraphFormatStatus Status { get { return status; } }
		public LineFormatterEndParagraphResult FinishSectionResult { get { return finishSectionResult; } }
	}
	#endregion
	public class ParagraphFormatResult {
		readonly ParagraphFormatStatus status;
		readonly ParagraphIndex paragraphIndex;
		/// <summary>
		/// Leaves ParagraphIndex at the default value of its type.
		/// </summary>
		public ParagraphFormatResult(ParagraphFormatStatus status) {
			this.status = status;
		}
		public ParagraphFormatResult(ParagraphFormatStatus status, ParagraphIndex paragraphIndex) {
			this.status = status;
			this.paragraphIndex = paragraphIndex;
		}
		public ParagraphIndex ParagraphIndex { get { return paragraphIndex; } }
		public ParagraphFormatStatus Status { get { return status; } }
	}
}
