/*
 * Sets the paragraph style index in the container's paragraph info from the command's short Value;
 * the command reports itself as a paragraph-level change under opcode 0x4600.
 */
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandChangeParagraphStyle : DocCommandShortPropertyValueBase {
		const short opcode = 0x4600;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Paragraph; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.ParagraphInfo.ParagraphStyleIndex = Value;
		}
	}
}
