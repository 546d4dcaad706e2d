/*
 * Common behavior of a content control's start and end marker runs. Each marker is one position
 * long and appears as the object replacement character U+FFFC, yet contributes no plain text. It
 * never merges with the next run, accepts the caret before it, and is measured as one box that is
 * never shrunk to fit a line.
 */
namespace CYMENEX.IxriVik.Model {
	using CYMENEX.Office.Utils;
	using CYMENEX.IxriVik.Layout.Engine;
	#region ContentControlRunBase
	public abstract class ContentControlRunBase : TextRunBase {
		public ContentControlRunBase(ContentControlBase contentControl, Paragraph paragraph)
			: base(paragraph) {
			ContentControl = contentControl;
		}

		public ContentControlRunBase(ContentControlBase contentControl, Paragraph paragraph, int startIndex, int length)
			: base(paragraph, startIndex, length) {
			ContentControl = contentControl;
		}
		public ContentControlBase ContentControl { get; private set; }


		public override bool CanPlaceCaretBefore { get { return true; } }


		public override bool CanJoinWith(TextRunBase nextRun) {
			return false;
		}

		public override int Length { get { return 1; } }

		public override string GetText(ChunkedStringBuilder growBuffer, int from, int to) {
			return '\uFFFC'.ToString();
		}

		public override string GetPlainText(ChunkedStringBuilder growBuffer) {
			return string.Empty;
		}

		protected internal override string GetTextFast(ChunkedStringBuilder growBuffer) {
			return '\uFFFC'.ToString();
		}

		protected internal override void Measure(BoxInfo boxInfo, IObjectMeasurer measurer) {
			boxInfo.Size = measurer.MeasureContentControlBox(this);
		}

		protected internal override bool TryAdjustEndPositionToFit(BoxInfo boxInfo, int maxWidth, IObjectMeasurer measurer) {
			return false;
		}
	}
	#endregion
}
