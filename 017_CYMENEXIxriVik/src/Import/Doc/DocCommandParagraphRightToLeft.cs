/*
 * Applies the paragraph right-to-left property: each value hook stores the matching DocBoolWrapper
 * state (True, False, Leave or Inverse) in ParagraphInfo.RightToLeft, and the two use hooks set or
 * clear FormattingOptions.UseRightToLeft independently of the stored value.
 */
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandParagraphRightToLeft
	public class DocCommandParagraphRightToLeft : DocCommandBoolWrapperPropertyValueBase {
		const short opcode = unchecked((short)0x2441);
		#region Properties
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		#endregion
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.ParagraphInfo.RightToLeft = DocBoolWrapper.True;
		}
		protected override void SetValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.ParagraphInfo.RightToLeft = DocBoolWrapper.False;
		}
		/// <summary>
		/// Leave and Inverse are stored as wrapper states, not resolved against an existing
		/// direction here.
		/// </summary>
		protected override void LeaveValue(DocPropertyContainer propertyContainer) {
			propertyContainer.ParagraphInfo.RightToLeft = DocBoolWrapper.Leave;
		}
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
			propertyContainer.ParagraphInfo.RightToLeft = DocBoolWrapper.Inverse;
		}
		protected override void SetUseValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.ParagraphInfo.FormattingOptions.UseRightToLeft = true;
		}
		protected override void SetUseValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.ParagraphInfo.FormattingOptions.UseRightToLeft = false;
		}
	}
	#endregion
}
