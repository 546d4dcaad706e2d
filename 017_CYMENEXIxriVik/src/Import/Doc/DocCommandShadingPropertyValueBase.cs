/*
 * Base for commands whose operand is one shading descriptor. The constructor sets a default
 * descriptor, Read parses a replacement from offset 0, and Write emits the opcode, a fixed length
 * byte of 10, then the descriptor.
 */
using System.IO;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandShadingPropertyValueBase : IDocCommand {
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		protected DocCommandShadingPropertyValueBase() {
			ShadingDescriptor = new DocShadingDescriptor();
		}
		public DocShadingDescriptor ShadingDescriptor { get; set; }
		/// <summary>
		/// Parsing starts at offset 0 and replaces any descriptor assigned before.
		/// </summary>
		public void Read(byte[] sprm) {
			ShadingDescriptor = DocShadingDescriptor.FromByteArray(sprm, 0);
		}
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			// The length byte is always 10, whatever the descriptor writes after it.
			writer.Write((byte)10);
			ShadingDescriptor.Write(writer);
		}
		#endregion
	}
}
