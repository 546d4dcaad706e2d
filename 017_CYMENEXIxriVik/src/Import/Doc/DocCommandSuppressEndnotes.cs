/*
 * Applies the inverse of the boolean Value to the section's SuppressEndnotes setting. A true
 * operand stores false there, and a false operand stores true.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandSuppressEndnotes
	public class DocCommandSuppressEndnotes : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x3012);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionGeneralSettings.SuppressEndnotes = !Value;
		}
	}
	#endregion
}
