/*
 * Writes a section's tracked formatting change to RTF: the author and date, then a group with the
 * old section formatting.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfSectionPropertiesChangeRevisionExporter : RtfPropertiesChangeRevisionExporterBase {
		public RtfSectionPropertiesChangeRevisionExporter(RevisionExportHelper revisionExportHelper) : base(revisionExportHelper) {
		}
		public void Export(Section section) {
			SectionPropertiesChangeRevision? change = section.InnerRevisions?.PropertiesChangeRevision;
			if (change == null)
				return;
			RevisionExportHelper.WriteCommonRevisionProperties(change, RtfExportSR.SectionFormatChangeRevisionAuthorIndex, RtfExportSR.SectionFormatChangeRevisionDateTime);
			RtfBuilder.OpenGroup();
			try {
				RtfBuilder.WriteCommand(RtfExportSR.OldSectionFormattingProperties);
				// Margins, page, general settings and both numberings come from the revision.
				// Columns, footnotes and endnotes come from the current section, so the old group
				// repeats those current values.
				RtfContentExporter.ExportSectionProperties(change.Margins, change.Page, change.GeneralSettings, change.PageNumbering, change.LineNumbering, section.Columns, section.Footnotes, section.Endnotes);
			} finally {
				RtfBuilder.CloseGroup();
			}
		}
	}
}
