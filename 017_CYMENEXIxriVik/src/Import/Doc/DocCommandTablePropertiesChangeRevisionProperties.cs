/*
 * Directs the author index and date of the properties-change operand into the container's table
 * revision info. That is the same object that the table revision mark command fills.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandTablePropertiesChangeRevisionProperties
	public class DocCommandTablePropertiesChangeRevisionProperties : DocCommandPropertiesChangeRevisionProperties {
		const short opcode = unchecked((short)0xd667);
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override short Opcode { get { return opcode; } }
		public override void SetAuthorIndex(DocPropertyContainer propertyContainer, int index) {
			propertyContainer.TableRevisionsInfo.PropertiesChangeRevisionAuthorIndex = index;
		}
		public override void SetDTTMValue(DocPropertyContainer propertyContainer, int dttm) {
			propertyContainer.TableRevisionsInfo.PropertiesChangeRevisionDTTMValue = dttm;
		}
	}
	#endregion
}
