/*
 * Same stream-offset traversal as DocCommandReadTableProperties, registered under a different
 * opcode with no other change.
 */
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandReadExtendedPropertyModifiersNew
	public class DocCommandReadExtendedPropertyModifiersNew : DocCommandReadTableProperties {
		const short opcode = (short)0x6646; 
		public override short Opcode { get { return opcode; } }
	}
	#endregion
}
