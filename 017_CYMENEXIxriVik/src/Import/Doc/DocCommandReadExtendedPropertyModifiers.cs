/*
 * Reuses the table-properties reader unchanged under another opcode; its integer operand is a data
 * stream offset.
 */
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandReadExtendedPropertyModifiers
	public class DocCommandReadExtendedPropertyModifiers : DocCommandReadTableProperties {
		internal const short opcode = unchecked((short)0x6645);
		public override short Opcode { get { return opcode; } }
	}
	#endregion
}
