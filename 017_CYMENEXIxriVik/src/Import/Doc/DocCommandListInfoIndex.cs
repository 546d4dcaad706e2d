/*
 * Sets the paragraph's list info index from the short Value, except that the value 2047 is ignored
 * and the existing index is kept.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandListInfoIndex : DocCommandShortPropertyValueBase {
		const short opcode = 0x460B;
		const int preWord97Format = 2047;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			if (Value != preWord97Format)
				propertyContainer.ParagraphInfo.ListInfoIndex = Value;
		}
	}
}
