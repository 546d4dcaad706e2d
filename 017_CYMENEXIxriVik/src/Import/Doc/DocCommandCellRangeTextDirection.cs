/*
 * Carries one cell-range text direction operand for a table row. Read replaces the operand with
 * one parsed from the property bytes, Execute adds it to the row's action list, and Write emits
 * the opcode followed directly by the operand's own bytes.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandCellRangeTextDirection
	public class DocCommandCellRangeTextDirection : IDocCommand {
		#region Fields
		const short opcode = unchecked((short)0x7629);
		#endregion
		/// <summary>
		/// The constructor supplies a default operand, so Execute and Write have an object to use
		/// even if Read is never called.
		/// </summary>
		public DocCommandCellRangeTextDirection() {
			this.CellRangeTextDirection = new CellRangeTextDirectionOperand();
		}
		#region Properties
		public CellRangeTextDirectionOperand CellRangeTextDirection { get; set; }
		public short Opcode { get { return opcode; } }
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		#endregion
		#region IDocCommand Members
		public void Read(byte[] sprm) {
			this.CellRangeTextDirection = CellRangeTextDirectionOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			// Execute adds rather than assigns, so each command read for the row contributes one
			// entry.
			propertyContainer.TableRowInfo.CellRangeTextDirectionActions.Add(CellRangeTextDirection);
		}
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			CellRangeTextDirection.Write(writer);
		}
		#endregion
	}
	#endregion
}
