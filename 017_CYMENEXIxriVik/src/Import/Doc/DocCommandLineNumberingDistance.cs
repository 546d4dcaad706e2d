/*
 * Sets the line-numbering distance for the section from the command's short Value, copied as is
 * with no unit conversion; it is a section-level change with opcode 0x9016.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandLineNumberingDistance
	public class DocCommandLineNumberingDistance : DocCommandShortPropertyValueBase {
		const short opcode = unchecked((short)0x9016);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Section; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.SectionInfo.SectionLineNumbering.Distance = Value;
		}
	}
	#endregion
}
