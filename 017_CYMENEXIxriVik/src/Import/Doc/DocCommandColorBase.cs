/*
 * Base for commands whose operand is a colour reference. It keeps a DocColorReference that Read
 * replaces with the parsed operand, that the Color property reads and sets, and that Write
 * serialises back as a single property modifier.
 */
using System.IO;
using System.Drawing;
using CYMENEX.Utils;
using DocConstants = CYMENEX.IxriVik.Import.Doc.DocConstants;
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandColorBase : IDocCommand {
		DocColorReference colorReference;
		/// <summary>
		/// Starting with a default reference lets Color be read or set before any Read call.
		/// </summary>
		protected DocCommandColorBase() {
			this.colorReference = new DocColorReference();
		}
		public Color Color {
			get { return colorReference.Color; }
			set { colorReference.Color = value; }
		}
		#region IDocCommand Members
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		/// <summary>
		/// Read replaces the whole reference object, so a Color set earlier is discarded.
		/// </summary>
		public void Read(byte[] sprm) {
			this.colorReference = DocColorReference.FromByteArray(sprm, 0);
		}
		/// <summary>
		/// This is virtual, so subclasses can change the encoding.
		/// </summary>
		public virtual void Write(BinaryWriter writer) {
			byte[] rawPropertyValue = DocCommandHelper.CreateSinglePropertyModifier(Opcode, colorReference.GetBytes());
			writer.Write(rawPropertyValue);
		}
		#endregion
	}
}
