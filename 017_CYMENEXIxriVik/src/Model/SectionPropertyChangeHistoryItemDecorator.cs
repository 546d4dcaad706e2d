/*
 * Links a wrapped history item to a section's properties-change revision, which records the
 * section's formatting before an edit. Subclasses supply only the section. This class creates
 * revisions stamped with the document's author and the current time, fills them with the section's
 * nine property indexes, compares them with the section, and reads or stores them on the section's
 * revisions. Initialize and CopyProperties both go through InitializeCore, so the captured set of
 * properties is defined in one place.
 */
using Debug = System.Diagnostics.Debug;
using CYMENEX.Office.History;
using CYMENEX.Office.Model.ChangeTracking;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Model {
	#region SectionPropertyChangeHistoryItemDecorator
	public abstract class SectionPropertyChangeHistoryItemDecorator<THistoryItem> : PropertyChangeHistoryItemDecorator<SectionPropertiesChangeRevision, THistoryItem> where THistoryItem : IHistoryItem {
		protected abstract Section Section { get; }
		protected SectionPropertyChangeHistoryItemDecorator(THistoryItem historyItem) : base(historyItem) { }
		protected override void CopyProperties(SectionPropertiesChangeRevision source, SectionPropertiesChangeRevision target) {
			// Source and target must share a piece table; the assert checks this only in debug
			// builds.
			Debug.Assert(source.PieceTable == target.PieceTable);
			InitializeCore(target, source.Columns.Index, source.Margins.Index, source.Page.Index,
				source.GeneralSettings.Index, source.PageNumbering.Index, source.PageBorders.Index,
				source.LineNumbering.Index, source.FootNote.Index, source.EndNote.Index);
		}
		protected override SectionPropertiesChangeRevision CreateRevision() {
			return new SectionPropertiesChangeRevision(PieceTable, DocumentModel.AnnotationOptions.Author, FastDateTime.Now);
		}
		protected override bool HasChanges(SectionPropertiesChangeRevision revision) {
			// A revision whose stored formats still equal the section's current ones reports no
			// changes.
			return !revision.AreFormatsEqual(Section);
		}
		protected override void Initialize(SectionPropertiesChangeRevision target) {
			// Section revisions are expected to belong to the document's main piece table.
			Debug.Assert(Section.DocumentModel.MainPieceTable == target.PieceTable);
			InitializeCore(target, Section.Columns.Index, Section.Margins.Index, Section.Page.Index, 
				Section.GeneralSettings.Index, Section.PageNumbering.Index, Section.PageBorders.Index, 
				Section.LineNumbering.Index, Section.Footnotes.Index, Section.Endnotes.Index);
		}
		/// <summary>
		/// Sets each index as the initial value of the matching revision property, in the argument
		/// order that both callers use.
		/// </summary>
		void InitializeCore(SectionPropertiesChangeRevision target, int columnsIndex, int marginsIndex, int pageIndex, int generalSettingsIndex,
			int pageNumberingIndex, int pageBordersIndex, int lineNumberingIndex, int footNoteIndex, int endNoteIndex) {
			target.Columns.SetIndexInitial(columnsIndex);
			target.Margins.SetIndexInitial(marginsIndex);
			target.Page.SetIndexInitial(pageIndex);
			target.GeneralSettings.SetIndexInitial(generalSettingsIndex);
			target.PageNumbering.SetIndexInitial(pageNumberingIndex);
			target.PageBorders.SetIndexInitial(pageBordersIndex);
			target.LineNumbering.SetIndexInitial(lineNumberingIndex);
			target.FootNote.SetIndexInitial(footNoteIndex);
			target.EndNote.SetIndexInitial(endNoteIndex);
		}
		protected override SectionPropertiesChangeRevision GetRevision() {
			// Yields null when the section has no inner revisions.
			return Section.InnerRevisions?.PropertiesChangeRevision;
		}
		protected override void SetRevision(SectionPropertiesChangeRevision revision) {
			// A null revision is not stored when the section has no inner revisions, so clearing
			// does not go through the Revisions accessor in that case.
			if (revision != null || Section.InnerRevisions != null)
				Section.Revisions.PropertiesChangeRevision = revision;
		}
	}
	#endregion
}
