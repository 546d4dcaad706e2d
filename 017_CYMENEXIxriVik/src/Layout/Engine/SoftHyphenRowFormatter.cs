/*
 * Tries to break a row at a soft hyphen. It walks the paragraph's boxes through the shared
 * line-formatter state, adding ordinary boxes while they fit and skipping anchors. Each soft
 * hyphen goes to a strategy, which is chosen by whether hidden text is shown. Each fitted hyphen
 * starts a new word and becomes the latest break point. When something no longer fits, the
 * formatter rolls back to the start of the current word, and the last fitted hyphen is widened
 * into a dash that ends the row. A true result means the row ended at a soft hyphen.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region SoftHyphenRowFormatter
	public class SoftHyphenRowFormatter {
		readonly SoftHyphenStrategyBase softHyphenStrategy;
		public SoftHyphenRowFormatter(LineFormatterStateBase state) {
			State = state;
			softHyphenStrategy = CreateStrategy();
		}
		LineFormatter Formatter { get { return State.Formatter; } }
		ParagraphBoxIterator Iterator { get { return State.Iterator; } }
		BoxMeasurer Measurer { get { return Formatter.Measurer; } }
		public LineFormatterStateBase State { get; }
		/// <summary>
		/// The strategy is fixed at construction, so a change to the hidden-text option needs a new
		/// formatter.
		/// </summary>
		SoftHyphenStrategyBase CreateStrategy() {
			if (ShowHiddenText())
				return new SoftHyphenIncludeHiddenStrategy(this);
			else
				return new SoftHyphenStrategy(this);
		}
		public bool TrySplitBySoftHyphen() {
			BoxInfo lastSoftHyphenBox = null;
			Formatter.StartNewWord();
			while (!Iterator.IsEnd) {
				if (Iterator.CurrentBox.IsSoftHyphen) {
					BoxInfo boxInfo = CreateBoxInfo();
					AddHyphenResult result = softHyphenStrategy.AddSoftHyphen(boxInfo);
					if (result == AddHyphenResult.Fitted) {
						Formatter.StartNewWord();
						lastSoftHyphenBox = boxInfo;
					}
					else if (result == AddHyphenResult.FittedAsDash)
						return true;
					else if (result == AddHyphenResult.NotFitted) {
						// If no hyphen has fitted yet and the state must keep the hyphen on this
						// row, it is added even though it overflows.
						if (lastSoftHyphenBox == null && State.KeepSoftHyphenAtSameRow) {
							softHyphenStrategy.AddNotFittedSoftHyphen(boxInfo);
							return true;
						}
						break;
					}
				}
				else if (Iterator.CurrentBox.IsAnchor)
					Iterator.NextBox();
				else if (!AddSuccessBox())
					break;
			}
			// Both rollbacks undo what was added since the last StartNewWord, that is, everything
			// after the last fitted hyphen.
			Formatter.RollbackToStartOfWord(Formatter.Iterator);
			Formatter.RollbackToStartOfWord();
			return ProcessLastSoftHyphenBox(lastSoftHyphenBox);
		}
		bool ProcessLastSoftHyphenBox(BoxInfo boxInfo) {
			if (boxInfo == null)
				return false;
			SoftHyphenBox softHyphenBox = (SoftHyphenBox)boxInfo.Box;
			// The fitted hyphen now ends the row, so its bounds take the dash width and it is
			// marked last in the row.
			softHyphenBox.Bounds = new Rectangle(softHyphenBox.Bounds.Location, Measurer.MeasureDashHyphen(boxInfo));
			softHyphenBox.IsLastInRow = true;
			return true;
		}
		bool AddSuccessBox() {
			BoxInfo boxInfo = CreateBoxInfo();
			AddBoxResult result = State.ObtainAddBoxResult(boxInfo);
			// On any result other than Success the iterator stays on this box, so the loop stops
			// before it.
			if (result != AddBoxResult.Success)
				return false;
			Iterator.NextBox();
			State.AddSuccess(boxInfo);
			return true;
		}
		bool ShowHiddenText() {
			return Formatter.DocumentModel.FormattingMarkVisibilityOptions.ShowHiddenText;
		}
		BoxInfo CreateBoxInfo() {
			BoxInfo boxInfo = new BoxInfo();
			boxInfo.StartPos = Iterator.GetCurrentPosition();
			// Start and end are the same position because the info describes only the single
			// current box.
			boxInfo.EndPos = boxInfo.StartPos;
			boxInfo.Box = Iterator.CurrentBox;
			boxInfo.Size = boxInfo.Box.Bounds.Size;
			return boxInfo;
		}
	}
	#endregion
}
