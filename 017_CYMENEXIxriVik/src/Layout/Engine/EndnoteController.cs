/*
 * Builds and rebuilds the queue of endnote formatters that the base NoteController works through.
 * It also keeps the endnote layout and page notes consistent when a note has to move to another
 * column. AddNotesToFormattingQueue turns the endnotes whose references fall in one section's run
 * range into formatters. RestoreFormattingQueue rebuilds the queue after a relayout: first from
 * notes already placed on pages, then from the endnotes layout, and last from any older formatters
 * not found again. Moving a note resets its formatter, drops layout boxes from its position onward
 * and picks which separator type comes next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class EndnoteController : NoteController<EndnoteFormatter>, IEndnoteController {
		public EndnoteController(IDocumentFormattingContext context) : base(context) { }
		protected override NotesLayout NotesLayout { get { return Context.EndnotesLayout; } }
		protected override bool HasContinuationNotice { get { return DocumentModel.Endnotes.ContinuationNotice != null; } }
		/// <summary>
		/// Nothing is queued when the document has no endnotes or the layout options disallow them.
		/// The run range runs from the first run of the section's first paragraph to the last run
		/// of its last paragraph.
		/// </summary>
		public void AddNotesToFormattingQueue(SectionIndex noteSectionIndex) {
			if (DocumentModel.Endnotes.Count == 0 || !DocumentModel.LayoutEngineOptions.EndnoteAllowed)
				return;
			Section noteSection = DocumentModel.Sections[noteSectionIndex];
			ParagraphCollection paragraphs = Context.PieceTable.Paragraphs;
			RunIndex from = paragraphs[noteSection.FirstParagraphIndex].FirstRunIndex;
			RunIndex to = paragraphs[noteSection.LastParagraphIndex].LastRunIndex;
			// Each formatter gets the section index whose run range produced it, which ties the
			// note to that section.
			PopulateFormattingQueue(DocumentModel.Endnotes, from, to, delegate (Note note, FormatterPosition position) {
				return CreateNoteFormatter(note, position, noteSectionIndex);
			});
		}
		protected virtual EndnoteFormatter CreateNoteFormatter(Note note, FormatterPosition position,
			SectionIndex noteSectionIndex) {
			return new EndnoteFormatter(Context, note, position, noteSectionIndex);
		}
		protected override EndnoteFormatter CreateNoteSeparatorFormatter(NoteType type, FormatterPosition position) {
			Note note = DocumentModel.Endnotes.GetSeparator(type);
			// Separators belong to no section, so they get SectionIndex.MinValue instead of a real
			// section index.
			return new EndnoteFormatter(Context, note, position, SectionIndex.MinValue);
		}
		public void RestoreFormattingQueue(int startPageIndex, FormatterPosition end) {
			if (DocumentModel.Endnotes.Count == 0)
				return;
			// The old queue is copied before it is cleared, so formatters not found again can be
			// reset and appended after the restored ones.
			IEnumerable<EndnoteFormatter> oldFormatters = FormattingQueue.ToList();
			FormattingQueue.Clear();
			RestoreFormattingQueueFromPageNotes(startPageIndex, end);
			RestoreFormattingQueueFromLayoutCache();
			foreach (EndnoteFormatter formatter in oldFormatters)
				if (!FormattingQueue.Contains(formatter.Note)) {
					formatter.Reset();
					FormattingQueue.Enqueue(formatter);
				}
		}
		void RestoreFormattingQueueFromLayoutCache() {
			Page currentPage = Context.CurrentPage;
			foreach (NoteBox box in Context.EndnotesLayout)
				if (box.Type == NoteType.Normal)
					TryAddNoteToFormattingQueue(currentPage, box);
		}
		/// <summary>
		/// For end-of-section endnotes, the lower bound is the first position of the area on the
		/// start page that BinarySearchBoxIndex finds for end. Otherwise start stays at MinValue
		/// and every normal box qualifies. The whole scan stops at the first box that starts past
		/// end, so it relies on page notes being in position order.
		/// </summary>
		void RestoreFormattingQueueFromPageNotes(int startPageIndex, FormatterPosition end) {
			FormatterPosition start = FormatterPosition.MinValue;
			if (DocumentModel.DocumentEndNotePosition == NotePosition.EndOfSection) {
				Page startPage = Context.DocumentLayout.Pages[startPageIndex];
				int areaIndex = startPage.Areas.BinarySearchBoxIndex(end);
				if (areaIndex >= 0)
					start = startPage.Areas[areaIndex].GetFirstFormatterPosition();
			}
			PageCollection pages = Context.DocumentLayout.Pages;
			for (int pageIndex = startPageIndex; pageIndex < pages.Count; pageIndex++) {
				Page page = pages[pageIndex];
				List<NoteBox> innerEndnotes = page.InnerEndnotes;
				if (innerEndnotes == null)
					continue;
				for (int noteIndex = 0; noteIndex < innerEndnotes.Count; noteIndex++) {
					NoteBox box = innerEndnotes[noteIndex];
					if (box.StartPos > end)
						return;
					if (box.Type == NoteType.Normal && box.StartPos >= start)
						TryAddNoteToFormattingQueue(page, box);
				}
			}
		}
		/// <summary>
		/// Notes already queued are skipped, so the page scan and the layout-cache scan cannot
		/// queue the same note twice. The section index comes from the area the box is bound to.
		/// </summary>
		void TryAddNoteToFormattingQueue(Page page, NoteBox box) {
			if (FormattingQueue.Contains(box.Note))
				return;
			SectionIndex index = DocumentModel.Sections.IndexOf(page.Areas[box.BoundAreaIndex].Section);
			FormattingQueue.Enqueue(CreateNoteFormatter(box.Note, box.StartPos, index));
		}
		protected override QueuedNotesFormatResult MoveNoteSeparatorToNextColumn(EndnoteFormatter formatter) {
			NextSeparatorType = NoteType.Separator;
			return MoveNoteToNextColumnCore(formatter);
		}
		protected override QueuedNotesFormatResult MoveNoteToNextColumn(EndnoteFormatter formatter, int areaIndex) {
			QueuedNotesFormatResult result = MoveNoteToNextColumnCore(formatter);
			// A plain separator is used only when no endnote box is bound to this area and the
			// page before the last has no endnotes. Otherwise the notes are continuing, so a
			// continuation separator follows.
			if (!NotesLayout.Contains(areaIndex) && !IsPreviousPageContainsEndnotes())
				NextSeparatorType = NoteType.Separator;
			else
				NextSeparatorType = NoteType.ContinuationSeparator;
			return result;
		}
		/// <summary>
		/// Checks the second-to-last page; with fewer than two pages there is no such page, so the
		/// answer is false.
		/// </summary>
		bool IsPreviousPageContainsEndnotes() {
			PageCollection pages = Context.DocumentLayout.Pages;
			if (pages.Count < 2)
				return false;
			Page page = pages[pages.Count - 2];
			return page.InnerEndnotes != null && page.InnerEndnotes.Count > 0;
		}
		/// <summary>
		/// The order matters: the formatter is reset first, then boxes at or after its note
		/// position are removed from the layout and from the previous page, and only then does
		/// formatting continue.
		/// </summary>
		QueuedNotesFormatResult MoveNoteToNextColumnCore(INoteFormatter formatter) {
			formatter.Reset();
			NotesLayout.Clear(Context.PieceTable, formatter.NotePosition);
			RemoveNotesFromPreviousPage(formatter.NotePosition);
			return QueuedNotesFormatResult.Continue();
		}
		protected override List<NoteBox> GetPageNotes(Page page) {
			return page.InnerEndnotes;
		}
		protected override void ClearNotesLayoutAndRestorePage(FormatterPosition from) {
			Context.ClearEndnotesLayoutAndRestorePage(from, Context.DocumentLayout.Pages.Last);
		}
	}
}
