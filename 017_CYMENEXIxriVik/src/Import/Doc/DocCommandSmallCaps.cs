/*
 * Maps the four states of the boolean wrapper operand onto the run's SmallCaps value. A separate
 * pair of callbacks sets whether the UseSmallCaps option is on.
 */
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandSmallCaps
	public class DocCommandSmallCaps : DocCommandBoolWrapperPropertyValueBase {
		const short opcode = (short)0x083a;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.SmallCaps = DocBoolWrapper.True;
		}
		protected override void SetValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.SmallCaps = DocBoolWrapper.False;
		}
		protected override void LeaveValue(DocPropertyContainer propertyContainer) {
			// Leave and Inverse are stored as wrapper states; they are not resolved to true or
			// false at this point.
			propertyContainer.CharacterInfo.FormattingInfo.SmallCaps = DocBoolWrapper.Leave;
		}
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingInfo.SmallCaps = DocBoolWrapper.Inverse;
		}
		protected override void SetUseValueTrue(DocPropertyContainer propertyContainer) {
			// The use-option callbacks are separate from the value callbacks, so the option flag
			// is set independently of which SmallCaps state was stored.
			propertyContainer.CharacterInfo.FormattingOptions.UseSmallCaps = true;
		}
		protected override void SetUseValueFalse(DocPropertyContainer propertyContainer) {
			propertyContainer.CharacterInfo.FormattingOptions.UseSmallCaps = false;
		}
	}
	#endregion
}
