/*
 * Directs the author index and date of the properties-change operand into the current section's
 * revision info, the section-level counterpart of the paragraph and run versions.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandSectionPropertiesChangeRevisionProperties
	public class DocCommandSectionPropertiesChangeRevisionProperties : DocCommandPropertiesChangeRevisionProperties {
		const short opcode = unchecked((short)0xd243); 
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override short Opcode { get { return opcode; } }
		public override void SetAuthorIndex(DocPropertyContainer propertyContainer, int index) {
			propertyContainer.SectionInfo.RevisionsInfo.PropertiesChangeRevisionAuthorIndex = index;
		}
		public override void SetDTTMValue(DocPropertyContainer propertyContainer, int dttm) {
			propertyContainer.SectionInfo.RevisionsInfo.PropertiesChangeRevisionDTTMValue = dttm;
		}
	}
	#endregion
}
