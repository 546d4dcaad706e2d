/*
 * Writes a paragraph's tracked formatting change to RTF. It writes the shared author and date
 * first, then one group with the formatting as it was before the change. Inside the group, four
 * private writers run in a fixed order: style, paragraph properties, frame, numbering. They all
 * read the same ParagraphPropertiesChangeRevision.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfParagraphPropertiesChangeRevisionExporter : RtfPropertiesChangeRevisionExporterBase {
		public RtfParagraphPropertiesChangeRevisionExporter(RevisionExportHelper revisionExportHelper) : base(revisionExportHelper) {
		}
		RtfParagraphPropertiesExporter ParagraphPropertiesExporter => RtfContentExporter.ParagraphPropertiesExporter;
		public void Export(Paragraph paragraph) {
			ParagraphPropertiesChangeRevision? change = paragraph.InnerRevisions?.PropertiesChangeRevision;
			if (change == null)
				return;
			// Author and date are written before the group opens, so they sit outside it.
			RevisionExportHelper.WriteCommonRevisionProperties(change, RtfExportSR.ParagraphFormatChangeRevisionAuthorIndex, RtfExportSR.ParagraphFormatChangeRevisionDateTime);
			RtfBuilder.OpenGroup();
			// CloseGroup runs in finally, so the group is closed even if one of the writers
			// throws.
			try {
				RtfBuilder.WriteCommand(RtfExportSR.OldParagraphFormattingProperties);
				RtfBuilder.WriteCommand(RtfExportSR.ResetParagraphProperties);
				WriteRevisionParagraphStyleIndex(paragraph);
				WriteRevisionParagraphProperties(paragraph);
				WriteRevisionFrameProperties(paragraph);
				WriteRevisionNumberingProperties(paragraph);
			} finally {
				RtfBuilder.CloseGroup();
			}
		}
		void WriteRevisionParagraphStyleIndex(Paragraph paragraph) {
			// The ! assertions hold only because Export returns early when the revision is null,
			// and these helpers rely on that check. Index 0 is not written; any other index is
			// looked up in ParagraphStyles.
			int styleIndex = paragraph.InnerRevisions!.PropertiesChangeRevision!.StyleIndex;
			if (styleIndex != 0)
				RtfContentExporter.WriteParagraphStyle(RtfBuilder, DocumentModel.ParagraphStyles[styleIndex]);
		}
		void WriteRevisionParagraphProperties(Paragraph paragraph) {
			MergedParagraphProperties mergedParagraphProperties;
			// With the merging option set, the old properties are merged without the paragraph's
			// table style; otherwise the table style is merged in as well.
			if (DocumentModel.AnnotationOptions.TrackChanges.UseWordMergingRules)
				mergedParagraphProperties = paragraph.InnerRevisions!.PropertiesChangeRevision!.GetMergedParagraphProperties(); 
			else
				mergedParagraphProperties = paragraph.InnerRevisions!.PropertiesChangeRevision!.GetMergedWithTableStyleParagraphProperties(paragraph);
			ParagraphPropertiesExporter.ExportParagraphPropertiesCore(mergedParagraphProperties.Info, mergedParagraphProperties.Options, false);
		}
		void WriteRevisionFrameProperties(Paragraph paragraph) {
			// Frame output is skipped only when neither the current paragraph nor the revision has
			// frame properties; if either has them, the merged result is written.
			if (paragraph.FrameProperties == null && paragraph.InnerRevisions!.PropertiesChangeRevision!.FrameProperties == null)
				return;
			MergedFrameProperties mergedFrameProperties = paragraph.InnerRevisions!.PropertiesChangeRevision!.GetMergedFrameProperties(paragraph.GetCell()!);
			ParagraphPropertiesExporter.WriteFrameProperties(mergedFrameProperties.Info, mergedFrameProperties.Options);
		}
		void WriteRevisionNumberingProperties(Paragraph paragraph) { 
			ParagraphPropertiesChangeRevision revision = paragraph.InnerRevisions!.PropertiesChangeRevision!;
			if (!revision.IsInList())
				return;
			NumberingListIndex numberingListIndex = revision.GetNumberingListIndex();
			// Numbering is written only when the old state is in a list and the revision reports
			// that this list index should be exported.
			if (!revision.ShouldExportNumbering(numberingListIndex))
				return;
			ParagraphPropertiesExporter.ExportParagraphNumberingPropertiesCore(revision.GetListLevelIndex(), numberingListIndex);
		}
	}
}
