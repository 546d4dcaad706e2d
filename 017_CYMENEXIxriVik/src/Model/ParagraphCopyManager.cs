/*
 * Copies paragraph properties, tabs, style, list numbering and paragraph property-change revisions
 * from a paragraph of one document model to a paragraph of another, following the switches of a
 * DocumentModelCopyManager. Copy is the entry point: it hands numbering to
 * CopyDirectNumberingFormatting, which uses CopyNumberingListProperties, and revisions to
 * CopyRevisions. Every source numbering list index is translated through
 * GetTargetNumberingListIndex, which records each mapping so that all paragraphs of one source
 * list land in one target list for the lifetime of this instance.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
	#region ParagraphCopyManager
	public class ParagraphCopyManager {
		#region Fields
		/// <summary>
		/// Source list index to target list index; the first mapping made for a source index is
		/// kept and returned by every later lookup.
		/// </summary>
		readonly Dictionary<NumberingListIndex, NumberingListIndex> mapSourceToTargetNumberingList;
		/// <summary>
		/// Number of target lists when this manager was built; passed as a bound to
		/// SourceModel.GetNumberingListIndex when an existing list is reused.
		/// </summary>
		readonly NumberingListIndex maxNumberingListIndex;
		/// <summary>
		/// None reuses lists; any other value creates a fresh target list the first time a source
		/// list is met, and Always also does so for style-derived numbering.
		/// </summary>
		readonly MailMergeNumberingRestart numberedListRestart;
		readonly DocumentModelCopyManager copyManager;
		#endregion
		public ParagraphCopyManager(DocumentModelCopyManager copyManager, MailMergeNumberingRestart numberedListRestart) {
			this.mapSourceToTargetNumberingList = new Dictionary<NumberingListIndex, NumberingListIndex>();
			this.copyManager = copyManager;
			this.numberedListRestart = numberedListRestart;
			// TargetModel reads copyManager, so copyManager must already be assigned above.
			this.maxNumberingListIndex = new NumberingListIndex(TargetModel.NumberingLists.Count);
		}
		public ParagraphCopyManager(DocumentModelCopyManager copyManager)
			: this(copyManager, MailMergeNumberingRestart.None) {
		}
		#region Properties
		public DocumentModel SourceModel { get { return copyManager.SourceModel; } }
		public DocumentModel TargetModel { get { return copyManager.TargetModel; } }
		internal FormattingCopyOptions FormattingCopyOptions { get { return copyManager.FormattingCopyOptions; } }
		#endregion
		public void Copy(Paragraph sourceParagraph, Paragraph targetParagraph) {
			bool shouldCopyDirectParagraphFormatting = copyManager.ShouldCopyDirectParagraphFormatting();
			// A paragraph made of a single NonEditableParagraphRun keeps the target's direct
			// formatting; this flag also gates the frame properties below.
			if (shouldCopyDirectParagraphFormatting)
				shouldCopyDirectParagraphFormatting = !CheckIsNonEditableParagraph(sourceParagraph);
			if (shouldCopyDirectParagraphFormatting)
				targetParagraph.ParagraphProperties.CopyFrom(sourceParagraph.ParagraphProperties.Info);
			if (copyManager.ShouldCopyDirectParagraphTabs())
				targetParagraph.Tabs.CopyFrom(sourceParagraph.Tabs.Info);
			copyManager.CopyParagraphStyle(sourceParagraph.ParagraphStyle, targetParagraph);
			if (copyManager.ShouldCopyDirectNumberingFormatting())
				CopyDirectNumberingFormatting(sourceParagraph, targetParagraph);
			// When direct formatting is copied, frames are mirrored exactly: a source with no
			// frame clears any frame on the target.
			if (shouldCopyDirectParagraphFormatting) {
				if (sourceParagraph.FrameProperties != null) {
					targetParagraph.FrameProperties = new FrameProperties(targetParagraph);
					targetParagraph.FrameProperties.CopyFrom(sourceParagraph.FrameProperties.Info);
				}
				else
					targetParagraph.FrameProperties = null;
			}
			CopyRevisions(sourceParagraph.InnerRevisions, targetParagraph);
		}
		bool CheckIsNonEditableParagraph(Paragraph sourceParagraph) {
			// Length 1 means the paragraph holds only its first run.
			return sourceParagraph.Length == 1 && sourceParagraph.PieceTable.Runs[sourceParagraph.FirstRunIndex] is NonEditableParagraphRun;
		}
		void CopyRevisions(ParagraphRevisions sourceRevisions, Paragraph targetParagraph) {
			// Nothing happens when the source has no revisions or the copy manager disables
			// revision copying.
			if (sourceRevisions == null || !copyManager.ShouldCopyRevisions())
				return;
			ParagraphPropertiesChangeRevision revision = sourceRevisions.PropertiesChangeRevision;
			if (revision != null) {
				// The new revision belongs to the target piece table but keeps the source author
				// and time.
				ParagraphPropertiesChangeRevision targetRevision = new ParagraphPropertiesChangeRevision(targetParagraph.PieceTable, revision.Author, revision.DateTime);
				if (revision.FrameProperties != null) {
					targetRevision.FrameProperties = new FrameProperties(targetRevision);
					targetRevision.FrameProperties.CopyFrom(revision.FrameProperties.Info);
				}
				else
					targetRevision.FrameProperties = null;
				targetRevision.Properties.CopyFrom(revision.Properties.Info);
				targetRevision.TabProperties.CopyFrom(revision.TabProperties.Info);
				ParagraphStyle style = SourceModel.ParagraphStyles[revision.StyleIndex];
				// style.Copy yields the style's index in the target model.
				targetRevision.StyleIndex = style.Copy(TargetModel);
				targetRevision.ListLevelIndex = revision.ListLevelIndex;
				// Valid list indices are mapped with startNew false, reusing lists; other negative
				// values leave the target revision's default index.
				if (revision.NumberingListIndex >= NumberingListIndex.MinValue)
					targetRevision.NumberingListIndex = GetTargetNumberingListIndex(revision.NumberingListIndex, false);
				else if (revision.NumberingListIndex == NumberingListIndex.NoNumberingList)
					targetRevision.NumberingListIndex = NumberingListIndex.NoNumberingList;
				targetParagraph.Revisions.PropertiesChangeRevision = targetRevision;
			}
		}
		public void CopyNumberingListProperties(Paragraph sourceParagraph, Paragraph targetParagraph) {
			NumberingOptions numbering = targetParagraph.DocumentModel.DocumentCapabilities.Numbering;
			// If any of the three numbering kinds is disabled in the target, the paragraph is left
			// untouched.
			if (!numbering.BulletedAllowed || !numbering.SimpleAllowed || !numbering.MultiLevelAllowed)
				return;
			// Any direct list already on the target is removed first so the new one replaces it.
			if (targetParagraph.IsInNonStyleList())
				targetParagraph.PieceTable.RemoveNumberingFromParagraph(targetParagraph);
			if (sourceParagraph.GetOwnNumberingListIndex() == NumberingListIndex.NoNumberingList) {
				// An explicit NoNumberingList is still set, carrying the source list level.
				targetParagraph.PieceTable.AddNumberingListToParagraph(targetParagraph, NumberingListIndex.NoNumberingList, sourceParagraph.GetListLevelIndex());
			} else {
				bool keepNumberingCounter = numberedListRestart != MailMergeNumberingRestart.None;
				NumberingListIndex numberingListIndex = GetTargetNumberingListIndex(sourceParagraph.GetOwnNumberingListIndex(), keepNumberingCounter);
				targetParagraph.PieceTable.AddNumberingListToParagraph(targetParagraph, numberingListIndex, sourceParagraph.GetListLevelIndex());
				// When the target piece table keeps precalculated texts, the source's rendered
				// list text is stored for the target paragraph.
				if (targetParagraph.PieceTable.PrecalculatedNumberingListTexts != null)
					targetParagraph.PieceTable.PrecalculatedNumberingListTexts.Add(targetParagraph, sourceParagraph.GetNumberingListText());
			}
		}
		void CopyDirectNumberingFormatting(Paragraph sourceParagraph, Paragraph targetParagraph) {
			// Updates are batched; finally guarantees EndUpdate runs even if copying throws.
			targetParagraph.DocumentModel.BeginUpdate();
			try {
				// Resetting first means a source with neither its own list nor a style list leaves
				// the target without one.
				targetParagraph.SetNumberingListIndex(NumberingListIndex.ListIndexNotSetted);
				if (sourceParagraph.GetOwnNumberingListIndex() != NumberingListIndex.ListIndexNotSetted) {
					CopyNumberingListProperties(sourceParagraph, targetParagraph);
				} else if (sourceParagraph.ParagraphStyle.GetNumberingListIndex() >= NumberingListIndex.MinValue) {
					if (targetParagraph.PieceTable.PrecalculatedNumberingListTexts != null)
						targetParagraph.PieceTable.PrecalculatedNumberingListTexts.Add(targetParagraph, sourceParagraph.GetNumberingListText());
					if (numberedListRestart == MailMergeNumberingRestart.Always) {
						NumberingListIndex index = GetTargetNumberingListIndex(sourceParagraph.ParagraphStyle.GetNumberingListIndex(), true);
						targetParagraph.PieceTable.AddNumberingListToParagraph(targetParagraph, index, sourceParagraph.GetListLevelIndex());
					}
				}
			} finally {
				targetParagraph.DocumentModel.EndUpdate();
			}
		}
		public NumberingListIndex GetTargetNumberingListIndex(NumberingListIndex sourceNumberingListIndex, bool startNew) {
			NumberingListIndex result;
			// Example: a first call for source 2 with startNew true creates a new list, say target
			// 5; any later call for 2 returns 5 even with startNew false.
			if (!mapSourceToTargetNumberingList.TryGetValue(sourceNumberingListIndex, out result)) {
				if (startNew)
					result = CreateNumberingList(sourceNumberingListIndex);
				else
					result = SourceModel.GetNumberingListIndex(TargetModel, sourceNumberingListIndex, maxNumberingListIndex);
				mapSourceToTargetNumberingList.Add(sourceNumberingListIndex, result);
			}
			return result;
		}
		NumberingListIndex CreateNumberingList(NumberingListIndex sourceNumberingListIndex) {
			NumberingList sourceNumberingList = SourceModel.NumberingLists[sourceNumberingListIndex];
			// The abstract list is copied into the target, then given a new id from the target's
			// provider instead of the source id passed here.
			AbstractNumberingListIndex abstractNumberingListIndex = SourceModel.CreateAbstractNumberingList(TargetModel, null, sourceNumberingList.AbstractNumberingList.Id, sourceNumberingListIndex);
			TargetModel.AbstractNumberingLists[abstractNumberingListIndex].SetId(TargetModel.AbstractNumberingListIdProvider.GetNextId());
			return SourceModel.CreateNumberingList(TargetModel, sourceNumberingList, abstractNumberingListIndex, false);
		}
	}
	#endregion
}
