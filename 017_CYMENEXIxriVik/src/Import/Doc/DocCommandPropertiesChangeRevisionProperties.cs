/*
 * Base for properties-change revision commands. Read parses the operand, and Execute passes the
 * operand's author index and date to two abstract setters. Subclasses point those setters at run,
 * paragraph, section or table revision info.
 */
using System.IO;
using CYMENEX.IxriVik.Import.Doc;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandPropertiesChangeRevisionProperties
	public abstract class DocCommandPropertiesChangeRevisionProperties : IDocCommand {
		public DocCommandPropertiesChangeRevisionProperties() {
			// A default operand lets Execute and Write run before Read without a null reference.
			Operand = new PropertiesChangeRevisionPropertiesOperand();
		}
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public PropertiesChangeRevisionPropertiesOperand Operand { get; set; }
		public void Read(byte[] sprm) {
			this.Operand = PropertiesChangeRevisionPropertiesOperand.FromByteArray(sprm);
		}
		public abstract void SetAuthorIndex(DocPropertyContainer propertyContainer, int index);
		public abstract void SetDTTMValue(DocPropertyContainer propertyContainer, int dttm);
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			SetAuthorIndex(propertyContainer, this.Operand.RevisionAuthorIndex);
			SetDTTMValue(propertyContainer, this.Operand.Dttm);
		}
		public void Write(BinaryWriter writer) {
			// The opcode is written directly here rather than through DocCommandHelper, and the
			// operand writes all the bytes that follow it.
			writer.Write(Opcode);
			this.Operand.Write(writer);
		}
	}
	#endregion
}
