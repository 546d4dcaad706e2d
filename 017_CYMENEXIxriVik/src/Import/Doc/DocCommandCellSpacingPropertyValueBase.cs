/*
 * Base for commands carrying a cell-spacing operand. Read parses the operand from the property
 * bytes, Execute hands off to the subclass's ApplyCellSpacingOperand, and Write emits the opcode,
 * a length byte and the operand.
 */
using System.IO;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandCellSpacingPropertyValueBase
	public abstract class DocCommandCellSpacingPropertyValueBase : IDocCommand {
		/// <summary>
		/// Starts as a default operand so that CellSpacing is non-null before Read runs.
		/// </summary>
		CellSpacingOperand cellSpacing = new CellSpacingOperand();
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		protected DocCommandCellSpacingPropertyValueBase() {
		}
		public CellSpacingOperand CellSpacing {
			get { return cellSpacing; }
		}
		public void Read(byte[] sprm) {
			this.cellSpacing = CellSpacingOperand.FromByteArray(sprm);
		}
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			ApplyCellSpacingOperand(propertyContainer);
		}
		protected abstract void ApplyCellSpacingOperand(DocPropertyContainer propertyContainer);
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			// The length byte is a fixed 6, written between the opcode and the operand's own
			// bytes.
			writer.Write((byte)6);
			CellSpacing.Write(writer);
		}
	}
	#endregion
}
