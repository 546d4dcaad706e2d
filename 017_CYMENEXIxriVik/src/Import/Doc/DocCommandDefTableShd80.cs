/*
 * Parses a table-row command whose operand is a run of fixed-size 80-series shading descriptors,
 * and on Execute appends them to the row's default cell shadings. Writing is not supported.
 */
using System.Collections.Generic;
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandDefTableShd80
	public class DocCommandDefTableShd80 : IDocCommand {
		const short opcode = unchecked((short)0xD609);
		readonly List<IDocShadingDescriptor> shadings;
		public DocCommandDefTableShd80() {
			shadings = new List<IDocShadingDescriptor>();
		}
		#region IDocCommand Members
		public short Opcode {
			get { return opcode; }
		}
		public ChangeActionTypes ChangeAction {
			get { return ChangeActionTypes.TableRow; }
		}
		/// <summary>
		/// When the factory's Version is above 0xD9 this returns without changing anything, so the
		/// shadings are only added for versions up to 0xD9.
		/// </summary>
		public void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.Factory.Version > 0xD9)
				return;
			propertyContainer.TableRowInfo.DefaultCellsShading.AddRange(shadings);
		}
		public void Read(byte[] sprm) {
			// Whole descriptors only: with a hypothetical Size of 2 and a 7-byte operand, count is
			// 3 and the last byte is ignored. Repeated Read calls append to the same list.
			int count = sprm.Length / DocShadingDescriptor80.Size;
			for (int i = 0; i < count; i++) {
				DocShadingDescriptor80 description = DocShadingDescriptor80.FromByteArray(sprm, i * DocShadingDescriptor80.Size);
				shadings.Add(description);
			}
		}
		public void Write(BinaryWriter writer) {
			// Write always throws, so this command can only be read.
			throw new System.NotSupportedException();
		}
		#endregion
	}
	#endregion
}
