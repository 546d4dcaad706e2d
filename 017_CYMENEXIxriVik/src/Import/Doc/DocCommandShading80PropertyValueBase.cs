/*
 * Base for commands whose operand is one 80-series shading descriptor. The constructor sets a
 * default descriptor, Read replaces it with the parsed operand, and Write emits the opcode
 * followed by the descriptor's own serialisation.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandShading80PropertyValueBase : IDocCommand {
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		protected DocCommandShading80PropertyValueBase() {
			ShadingDescriptor = new DocShadingDescriptor80();
		}
		public DocShadingDescriptor80 ShadingDescriptor { get; set; }
		public void Read(byte[] sprm) {
			ShadingDescriptor = DocShadingDescriptor80.FromByteArray(sprm);
		}
		public void Write(BinaryWriter writer) {
			// Unlike the single-value bases, this writes the opcode directly and lets the
			// descriptor write its bytes, without CreateSinglePropertyModifier.
			writer.Write(Opcode);
			ShadingDescriptor.Write(writer);
		}
		#endregion
	}
}
