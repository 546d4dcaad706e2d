/*
 * Directs the author index and date of the properties-change operand into the current run's
 * revision info, the character-level counterpart of the paragraph and section versions.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandRunPropertiesChangeRevisionProperties
	public class DocCommandRunPropertiesChangeRevisionProperties : DocCommandPropertiesChangeRevisionProperties {
		const short opcode = unchecked((short)0xca89);
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override short Opcode { get { return opcode; } }
		public override void SetAuthorIndex(DocPropertyContainer propertyContainer, int index) {
			propertyContainer.CharacterInfo.RevisionsInfo.PropertiesChangeRevisionAuthorIndex = index;
		}
		public override void SetDTTMValue(DocPropertyContainer propertyContainer, int dttm) {
			propertyContainer.CharacterInfo.RevisionsInfo.PropertiesChangeRevisionDTTMValue = dttm;
		}
	}
	#endregion
}
