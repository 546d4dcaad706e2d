/*
 * Variant of the paragraph tab command that uses opcode 0xC615 and the TabsOperandClose operand
 * type for both parsing and writing; everything else comes from the shared base.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandChangeParagraphTabsClose : DocCommandChangeParagraphTabsBase {
		const short opcode = unchecked((short)0xC615);
		public override short Opcode { get { return opcode; } }
		protected override TabsOperandBase CreateOperand() {
			return new TabsOperandClose();
		}
		protected override TabsOperandBase CreateOperandFromByteArray(byte[] sprm) {
			return TabsOperandClose.FromByteArray(sprm);
		}
	}
}
