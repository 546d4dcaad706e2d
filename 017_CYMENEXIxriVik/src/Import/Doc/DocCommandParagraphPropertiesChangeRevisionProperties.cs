/*
 * Routes the author index and date from the properties-change operand into the current paragraph's
 * revision info. This is the same object that the paragraph revision mark command fills with
 * formatting.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandParagraphPropertiesChangeRevisionProperties
	public class DocCommandParagraphPropertiesChangeRevisionProperties : DocCommandPropertiesChangeRevisionProperties {
		const short opcode = unchecked((short)0xc66f); 
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override short Opcode { get { return opcode; } }
		public override void SetAuthorIndex(DocPropertyContainer propertyContainer, int index) {
			propertyContainer.ParagraphInfo.RevisionsInfo.PropertiesChangeRevisionAuthorIndex = index;
		}
		public override void SetDTTMValue(DocPropertyContainer propertyContainer, int dttm) {
			propertyContainer.ParagraphInfo.RevisionsInfo.PropertiesChangeRevisionDTTMValue = dttm;
		}
	}
	#endregion
}
