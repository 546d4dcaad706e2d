/*
 * Base for commands whose operand is a list of fixed-size shading descriptors, one per cell. Read
 * splits the operand into descriptors and appends them to CellShadings. Write emits the opcode,
 * one length byte and then each descriptor, and subclasses decide in Execute where the list goes.
 */
using System.IO;
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandShadingListBase : IDocCommand {
		readonly List<DocShadingDescriptor> cellShadings;
		protected DocCommandShadingListBase() {
			this.cellShadings = new List<DocShadingDescriptor>();
		}
		/// <summary>
		/// The list is exposed directly, so callers can add to or clear it before Write.
		/// </summary>
		public List<DocShadingDescriptor> CellShadings { get { return cellShadings; } }
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public void Read(byte[] sprm) {
			// Only whole descriptors are read. Leftover bytes are skipped, and repeated Read calls
			// keep appending.
			int count = sprm.Length / DocShadingDescriptor.Size;
			for (int i = 0; i < count; i++) {
				DocShadingDescriptor desrc = DocShadingDescriptor.FromByteArray(sprm, i * DocShadingDescriptor.Size);
				CellShadings.Add(desrc);
			}
		}
		public void Write(BinaryWriter writer) {
			writer.Write(Opcode);
			int count = cellShadings.Count;
			// The length byte is count * Size cast to byte, so only the low eight bits of that
			// product are written.
			writer.Write((byte)(count * DocShadingDescriptor.Size));
			for (int i = 0; i < count; i++) {
				DocShadingDescriptor desrc = cellShadings[i];
				desrc.Write(writer);
			}
		}
		#endregion
	}
}
