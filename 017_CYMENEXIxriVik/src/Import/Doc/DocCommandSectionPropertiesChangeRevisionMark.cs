/*
 * When the flag is set, copies the current section's columns, general settings, line numbering,
 * margins, page, page numbering, endnote and footnote settings into its revision info. It also
 * flags a properties-change revision.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
#region DocCommandSectionPropertiesChangeRevisionMark
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandSectionPropertiesChangeRevisionMark : DocCommandBoolPropertyValueBase {
		const short opcode = (short)0x3239; 
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (!Value)
				return;
			SectionInfo currentSectionInfo = propertyContainer.SectionInfo;
			DocSectionRevisionInfo revisionInfo = currentSectionInfo.RevisionsInfo;
			revisionInfo.HasPropertiesChangeRevision = true;
			revisionInfo.SectionColumns = currentSectionInfo.SectionColumns.Clone();
			revisionInfo.SectionGeneralSettings = currentSectionInfo.SectionGeneralSettings.Clone();
			revisionInfo.SectionLineNumbering = currentSectionInfo.SectionLineNumbering.Clone();
			revisionInfo.SectionMargins = currentSectionInfo.SectionMargins.Clone();
			revisionInfo.SectionPage = currentSectionInfo.SectionPage.Clone();
			revisionInfo.SectionPageNumbering = currentSectionInfo.SectionPageNumbering.Clone();
			// Note settings are built new against the live settings' document model and then
			// filled through CopyFrom, rather than through a Clone call.
			revisionInfo.EndNote = new SectionNoteSettings(currentSectionInfo.EndNote.DocumentModel);
			revisionInfo.EndNote.CopyFrom(currentSectionInfo.EndNote);
			revisionInfo.FootNote = new SectionNoteSettings(currentSectionInfo.FootNote.DocumentModel);
			revisionInfo.FootNote.CopyFrom(currentSectionInfo.FootNote);
		}
	}
}
#endregion
