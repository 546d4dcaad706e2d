/*
 * Base for commands with a one-byte boolean operand. Subclasses supply the opcode, change scope
 * and Execute, while this class reads and writes the value.
 */
using System;
using System.IO;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandBoolPropertyValueBase
	public abstract class DocCommandBoolPropertyValueBase : IDocCommand {
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public bool Value { get; set; }
		public void Read(byte[] sprm) {
			this.Value = sprm[0] == 1;
		}
		public void Write(BinaryWriter writer) {
			// Convert.ToByte turns true into 1 and false into 0, so a value that was read and
			// written back comes out as 0 or 1 even if the source byte was 2.
			byte[] sprm = new byte[] { Convert.ToByte(this.Value) };
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, sprm));
		}
	}
	#endregion
}
