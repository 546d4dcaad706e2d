/*
 * Represents pending property changes on a character or paragraph style as revisions that can be
 * accepted or rejected. Accepting adds a history item owned by the style to the document history
 * and executes it. Rejecting copies the pre-change values saved in the style's properties-change
 * revision back onto the style and then clears that revision. Neither type covers document text,
 * so CalculateRange returns a RunInfo that is only constructed from the piece table.
 */
#region Using Directives
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Commands;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.API.Native;
#endregion
namespace CYMENEX.IxriVik.Internal {
	public class CharacterStyleRevisionInfo : RevisionInfoBase {
		public CharacterStyleRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, CharacterStyle style)
			: base(pieceTable, author, dateTime) {
			Style = style;
		}
		public override RevisionType RevisionType { get { return RevisionType.CharacterStylePropertiesChange; } }
		CharacterStyle Style { get; set; }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void AcceptChangesCore() {
			// The item is added to History before Execute, so acceptance becomes an undoable step.
			CharacterStylePropertiesChangeRevisionChangedHistoryItem historyItem = new CharacterStylePropertiesChangeRevisionChangedHistoryItem(PieceTable);
			historyItem.Owner = Style;
			DocumentModel.History.Add(historyItem);
			historyItem.Execute();
		}
		protected override void RejectChangesCore() {
			Style.CharacterProperties.CopyFrom(Style.InnerRevisions.PropertiesChangeRevision.Properties);
			// Cleared only after the copy, since the copy reads from this revision.
			Style.Revisions.PropertiesChangeRevision = null;
		}
		protected override RunInfo CalculateRange() {
			RunInfo result = new RunInfo(PieceTable);
			return result;
		}
	}
	public class ParagraphStyleRevisionInfo : RevisionInfoBase {
		public ParagraphStyleRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime, ParagraphStyle style)
			: base(pieceTable, author, dateTime) {
			Style = style;
		}
		public override RevisionType RevisionType { get { return RevisionType.ParagraphStylePropertiesChange; } }
		ParagraphStyle Style { get; set; }
		public override void Accept(RevisionInfoVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void AcceptChangesCore() {
			ParagraphStylePropertiesChangeRevisionChangedHistoryItem historyItem = new ParagraphStylePropertiesChangeRevisionChangedHistoryItem(PieceTable);
			historyItem.Owner = Style;
			DocumentModel.History.Add(historyItem);
			historyItem.Execute();
		}
		protected override void RejectChangesCore() {
			// Kept in a local because the revision is cleared at the end after all values are read
			// from it.
			ParagraphStylePropertiesChangeRevision revision = Style.InnerRevisions.PropertiesChangeRevision;
			Style.CharacterProperties.CopyFrom(revision.CharacterProperties);
			Style.ParagraphProperties.CopyFrom(revision.Properties);
			// Frame properties and both numbering indexes are set through HistoryHelper with old
			// and new values, unlike the CopyFrom calls around them.
			HistoryHelper.SetProperty<FrameProperties>(PieceTable, properties => Style.FrameProperties = properties, Style.FrameProperties, revision.FrameProperties);
			Style.Tabs.CopyFrom(revision.TabProperties);
			HistoryHelper.SetProperty<NumberingListIndex>(PieceTable, index => Style.SetNumberingListIndex(index), Style.GetOwnNumberingListIndex(), revision.NumberingListIndex);
			HistoryHelper.SetProperty<int>(PieceTable, index => Style.SetNumberingListLevelIndex(index), Style.GetOwnListLevelIndex(), revision.ListLevelIndex);
			// Clearing comes last so every restore above still sees the saved values.
			Style.Revisions.PropertiesChangeRevision = null;
		}
		protected override RunInfo CalculateRange() {
			RunInfo result = new RunInfo(PieceTable);
			return result;
		}
	}
}
