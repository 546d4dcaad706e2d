/*
 * Writes a run's tracked character formatting change to RTF as a group holding the formatting
 * before the change. The abstract base gives every properties-change exporter the builder, content
 * exporter and document model through the one RevisionExportHelper it is built with. For runs, the
 * old character properties are merged from the revision and compared with the run's current merged
 * properties. The resulting diff is written by a RtfRevisionCharacterPropertiesExporter.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf;

public abstract class RtfPropertiesChangeRevisionExporterBase {
	protected RtfPropertiesChangeRevisionExporterBase(RevisionExportHelper revisionExportHelper) {
		RevisionExportHelper = revisionExportHelper;
	}
	protected RevisionExportHelper RevisionExportHelper { get; }
	protected RtfContentExporter RtfContentExporter => RevisionExportHelper.RtfContentExporter;
	protected RtfBuilder RtfBuilder => RevisionExportHelper.RtfBuilder;
	protected DocumentModel DocumentModel => RevisionExportHelper.DocumentModel;
}
public class RtfRunPropertiesChangeRevisionExporter : RtfPropertiesChangeRevisionExporterBase {
	public RtfRunPropertiesChangeRevisionExporter(RevisionExportHelper revisionExportHelper) : base(revisionExportHelper) {
	}
	public void Export(TextRunBase run, MergedCharacterProperties mergedCharacterProperties) {
		RunPropertiesChangeRevision? change = run.InnerRevisions?.PropertiesChangeRevision;
		if (change == null)
			return;
		RevisionExportHelper.WriteCommonRevisionProperties(change, RtfExportSR.FormatChangeRevisionAuthorIndex, RtfExportSR.FormatChangeRevisionDateTime);
		RtfBuilder.OpenGroup();
		try {
			RtfBuilder.WriteCommand(RtfExportSR.OldCharacterFormattingProperties);
			WriteRevisionCharacterStyleIndex(run, change);
			WriteRevisionCharacterProperties(run, mergedCharacterProperties);
		} finally {
			RtfBuilder.CloseGroup();
		}
	}
	void WriteRevisionCharacterStyleIndex(TextRunBase run, RunPropertiesChangeRevision runPropertiesChangeRevision) {
		// The character style is written only when the old style index differs from the run's
		// current one; an unchanged style emits nothing.
		if (run.CharacterStyleIndex != runPropertiesChangeRevision.StyleIndex)
			RtfContentExporter.WriteCharacterStyle(DocumentModel.CharacterStyles[runPropertiesChangeRevision.StyleIndex]);
	}
	void WriteRevisionCharacterProperties(TextRunBase run, MergedCharacterProperties mergedCharacterProperties) { 
		CharacterFormattingBase characterPropertiesDiff = GetOldCharacterPropertiesDiff(run, mergedCharacterProperties);
		// A new exporter is built on each call. It writes a property only when that property's use
		// flag is set, so which properties appear depends on the options ApplyPropertiesDiff
		// leaves on the diff.
		RtfRevisionCharacterPropertiesExporter exporter = new RtfRevisionCharacterPropertiesExporter(DocumentModel, RtfContentExporter.RtfExportHelper, RtfBuilder, RtfContentExporter.Options);
		const ExportCharacterPropertiesFlags exportFlags = ExportCharacterPropertiesFlags.Direct |
														   ExportCharacterPropertiesFlags.Inline |
														   ExportCharacterPropertiesFlags.UseLangFarEast |
														   ExportCharacterPropertiesFlags.UseLangBidi;
		exporter.ExportCharacterProperties(characterPropertiesDiff.Info, characterPropertiesDiff.Options, run.FontSlot, exportFlags);
	}
	CharacterFormattingBase GetOldCharacterPropertiesDiff(TextRunBase run, MergedCharacterProperties mergedCharacterProperties) {
		CharacterFormattingBase diff = new CharacterFormattingBase(DocumentModel.ActivePieceTable, DocumentModel, 0, 0);
		// Old properties come from the revision merged for the run's paragraph, with theme fonts
		// resolved.
		CharacterFormattingInfo oldInfo = run.InnerRevisions!.PropertiesChangeRevision!.GetMergedCharacterProperties(run.Paragraph, CharacterPropertiesMergerFlags.ResolveThemeFonts).Info;
		CharacterProperties.ApplyPropertiesDiff(diff, mergedCharacterProperties.Info, oldInfo, DocumentModel);
		return diff;
	}
}
