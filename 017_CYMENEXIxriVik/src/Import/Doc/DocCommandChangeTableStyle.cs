/*
 * Sets the table style index in the container's table info from the command's short Value; the
 * command reports itself as a table-level change.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public class DocCommandChangeTableStyle : DocCommandShortPropertyValueBase {
		const short opcode = 0x563a;
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.TableInfo.TableStyleIndex = Value;
		}
	}
}
