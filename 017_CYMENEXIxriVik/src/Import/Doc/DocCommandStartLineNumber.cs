using System.IO;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandStartLineNumber
	public class DocCommandStartLineNumber : DocCommandShortPropertyValueBase {
		const short opcode = 0x501B;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionLineNumbering.StartingLineNumber = Value + 1;
		}
		public override void Write(BinaryWriter writer) {
			// Changes Value itself, so after Write the command holds the lowered number; 5 becomes
			// 4.
			Value--;
			base.Write(writer);
		}
	}
	#endregion
}
