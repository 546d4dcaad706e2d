/*
 * Base for commands whose boolean operand occupies two bytes. Read looks only at the first byte,
 * and Write emits the value as two bytes wrapped with the opcode by DocCommandHelper.
 */
using System.IO;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandBool16PropertyValueBase
	public abstract class DocCommandBool16PropertyValueBase : IDocCommand {
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public bool Value { get; set; }
		public void Read(byte[] sprm) {
			// Only a first byte of exactly 1 means true; 0, 2 or any other value gives false.
			this.Value = sprm[0] == 1;
		}
		public void Write(BinaryWriter writer) {
			byte[] sprm = Value ? new byte[] { 1, 0 } : new byte[] { 0, 0 };
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, sprm));
		}
	}
	#endregion
}
