/*
 * Holds one hide-cell-mark operand for a table row. Read parses it from the property bytes,
 * Execute adds it to the row's list, and Write emits the opcode, a constant byte 3 and the
 * operand.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandHideCellMark
	public class DocCommandHideCellMark : IDocCommand {
		#region Fields
		const short opcode = unchecked((short)0xD642);
		#endregion
		#region Properties
		public CellHideMarkOperand CellHideMark { get; set; }
		/// <summary>
		/// The constructor supplies a default operand, so Execute and Write have one before Read
		/// replaces it.
		/// </summary>
		public DocCommandHideCellMark() {
			this.CellHideMark = new CellHideMarkOperand();
		}
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		#endregion
		#region IDocCommand Members
		public void Read(byte[] sprm) {
			this.CellHideMark = CellHideMarkOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.TableRowInfo.CellHideMarkActions.Add(CellHideMark);
		}
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			writer.Write((byte)3);
			CellHideMark.Write(writer);
		}
		#endregion
	}
	#endregion
}
