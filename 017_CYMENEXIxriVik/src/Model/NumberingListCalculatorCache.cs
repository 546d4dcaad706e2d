/*
 * Computes list-level numbering counters for a paragraph incrementally. The cache remembers the
 * last paragraph it processed and, while requests move forward, walks only the paragraphs after
 * that one. It advances one counters calculator per abstract numbering list, and the calculators
 * are held in a dictionary. A request at or before the last processed paragraph clears everything
 * and restarts the walk at paragraph 0. A list that restarts after a section break in the main
 * body restarts at the first paragraph of that section. The static lock makes calls to
 * GetRangeListCounters run one at a time across all instances.
 */
using CYMENEX.Utils;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Utils;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.Concurrent;

namespace CYMENEX.IxriVik.Model {
	#region NumberingListCalculatorCache
	public class NumberingListCalculatorCache {
		static readonly object syncObj = new object();
		readonly ConcurrentDictionary<AbstractNumberingListIndex, NumberingListCountersCalculator> cache;
		readonly DocumentModel documentModel;
		ParagraphIndex lastProcessedParagraphIndex;
		public NumberingListCalculatorCache(DocumentModel documentModel) {
			this.cache = new ConcurrentDictionary<AbstractNumberingListIndex, NumberingListCountersCalculator>();
			this.documentModel = documentModel;
			this.lastProcessedParagraphIndex = new ParagraphIndex(-1);
		}
		DocumentModel DocumentModel { get { return documentModel; } }
		public int[] GetRangeListCounters(Paragraph paragraph) {
			lock (syncObj) {
				Debug.Assert(paragraph.IsInList());
				ParagraphIndex paragraphIndex = paragraph.Index;
				// Moving backwards invalidates the counters: if paragraph 10 was processed last
				// and paragraph 7 is requested, the cache is cleared and paragraphs 0..7 are
				// walked again.
				if (paragraphIndex <= lastProcessedParagraphIndex)
					Clear();
				if (paragraph.GetAbstractNumberingList().RestartAfterBreak && paragraph.PieceTable.IsMain) {
					SectionIndex currentSectionIndex = paragraph.PieceTable.LookupSectionIndexByParagraphIndex(paragraphIndex);
					ParagraphIndex sectionStartParagraphIndex = paragraph.PieceTable.DocumentModel.Sections[currentSectionIndex].FirstParagraphIndex;
					// The cache is cleared only when the section starts after the processed point.
					// For example, with the section starting at 20 and paragraph 12 processed
					// last, the processed index becomes 19, so the walk begins at 20.
					if (sectionStartParagraphIndex > lastProcessedParagraphIndex) {
						Clear();
						lastProcessedParagraphIndex = sectionStartParagraphIndex - 1;
					}
				}
				foreach (Paragraph item in paragraph.PieceTable.Paragraphs.Range(lastProcessedParagraphIndex + 1, paragraphIndex)) {
					AbstractNumberingListIndex listIndex = item.GetAbstractNumberingListIndex();
					// Paragraphs whose list index is below MinValue belong to no counted list and
					// are skipped.
					if (listIndex < AbstractNumberingListIndex.MinValue)
						continue;
					NumberingListCountersCalculator calculator = GetCacheItem(listIndex);
					int listEvel = item.GetListLevelIndex();
					if (calculator.ShouldAdvanceListLevelCounters(item, DocumentModel.AbstractNumberingLists[listIndex]))
						calculator.AdvanceListLevelCounters(item, listEvel);
					// The counters are read only once the walk reaches the requested paragraph,
					// and the processed index is advanced to it at that point.
					if (item == paragraph) {
						lastProcessedParagraphIndex = paragraphIndex;
						return calculator.GetActualRangeCounters(listEvel);
					}
				}
				Debug.Assert(false);
				return null;
			}
		}
		public void Clear() {
			cache.Clear();
			lastProcessedParagraphIndex = new ParagraphIndex(-1);
		}
		/// <summary>
		/// Creates a calculator on first use of a list and calls BeginCalculateCounters on it
		/// before caching; afterwards the same instance keeps accumulating counters.
		/// </summary>
		NumberingListCountersCalculator GetCacheItem(AbstractNumberingListIndex listIndex) {
			NumberingListCountersCalculator result;
			if (cache.TryGetValue(listIndex, out result))
				return result;
			AbstractNumberingList list = this.DocumentModel.AbstractNumberingLists[listIndex];
			result = this.DocumentModel.CreateNumberingListCountersCalculator(list);
			result.BeginCalculateCounters();
			bool success = cache.TryAdd(listIndex, result);
			Debug.Assert(success);
			return result;
		}
	}
	#endregion
}
