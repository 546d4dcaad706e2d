/*
 * Stores the byte Value as the paragraph's list level and also sets UseListLevel to true, so every
 * execution marks the list level as in use.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandListLevel : DocCommandBytePropertyValueBase {
		const short opcode = 0x260a;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.ListLevel = Value;
			propertyContainer.ParagraphInfo.UseListLevel = true;
		}
	}
}
