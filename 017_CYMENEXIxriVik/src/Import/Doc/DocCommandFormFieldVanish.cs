/*
 * Defines the command for opcode 0x802 with ChangeAction None. All six value hooks it overrides
 * have empty bodies, so whichever hook the base class picks, this class leaves the property
 * container unchanged.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandFormFieldVanish
	class DocCommandFormFieldVanish : DocCommandBoolWrapperPropertyValueBase {
		const short opcode = 0x802;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.None; } } 
		protected override void SetValueTrue(DocPropertyContainer propertyContainer) {
		}
		protected override void SetValueFalse(DocPropertyContainer propertyContainer) {
		}
		protected override void LeaveValue(DocPropertyContainer propertyContainer) {
		}
		protected override void InverseValue(DocPropertyContainer propertyContainer) {
		}
		protected override void SetUseValueTrue(DocPropertyContainer propertyContainer) {
		}
		protected override void SetUseValueFalse(DocPropertyContainer propertyContainer) {
		}
	}
	#endregion
}
