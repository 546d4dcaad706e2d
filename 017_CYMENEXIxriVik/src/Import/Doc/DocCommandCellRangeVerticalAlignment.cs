/*
 * Carries one cell-range vertical alignment operand for a table row. Read parses it from the
 * property bytes and Execute adds it to the row's list of alignment actions. Write emits the
 * opcode, a constant byte and then the operand.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandCellRangeVerticalAlignment
	public class DocCommandCellRangeVerticalAlignment : IDocCommand {
		#region Fields
		const short opcode = unchecked((short)0xD62C);
		#endregion
		/// <summary>
		/// A default operand exists from construction, so Execute and Write work even before Read
		/// replaces it.
		/// </summary>
		public DocCommandCellRangeVerticalAlignment() {
			this.CellRangeVerticalAlignment = new CellRangeVerticalAlignmentOperand();
		}
		#region Properties
		public CellRangeVerticalAlignmentOperand CellRangeVerticalAlignment { get; set; }
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		#endregion
		#region IDocCommand Members
		public void Read(byte[] sprm) {
			this.CellRangeVerticalAlignment = CellRangeVerticalAlignmentOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.TableRowInfo.CellRangeVerticalAlignmentActions.Add(CellRangeVerticalAlignment);
		}
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			// The constant byte 3 always sits between the opcode and the operand bytes.
			writer.Write((byte)3);
			CellRangeVerticalAlignment.Write(writer);
		}
		#endregion
	}
	#endregion
}
