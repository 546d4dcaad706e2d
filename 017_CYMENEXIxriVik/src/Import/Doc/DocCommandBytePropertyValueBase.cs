/*
 * Base for commands whose operand is one byte. Read takes the first operand byte into Value, and
 * Write wraps the byte from GetValue in a single property modifier under the subclass's Opcode.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandBytePropertyValueBase : IDocCommand {
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public byte Value { get; set; }
		/// <summary>
		/// Only sprm[0] is used, so the operand must hold at least one byte; any further bytes are
		/// ignored.
		/// </summary>
		public void Read(byte[] sprm) {
			Value = sprm[0];
		}
		public void Write(BinaryWriter writer) {
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, new byte[] { GetValue() }));
		}
		#endregion
		/// <summary>
		/// Subclasses can override this to change the byte that Write emits while leaving Value
		/// untouched.
		/// </summary>
		protected virtual byte GetValue() {
			return Value;
		}
	}
}
