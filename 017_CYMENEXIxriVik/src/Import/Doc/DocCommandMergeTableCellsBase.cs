/*
 * Base for table cell merge commands whose two-byte operand holds the first and last merged cell
 * indexes. Subclasses supply Execute, and Write re-emits both bytes in the order Read took them.
 */
using System.IO;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandMergeTableCellsBase
	public abstract class DocCommandMergeTableCellsBase : IDocCommand {
		byte firstMergedIndex;
		byte lastMergedIndex;
		public abstract short Opcode { get; }
		public abstract ChangeActionTypes ChangeAction { get; }
		public byte FirstMergedIndex { get { return firstMergedIndex; } }
		public byte LastMergedIndex { get { return lastMergedIndex; } }
		/// <summary>
		/// sprm must hold at least two bytes; a shorter array throws IndexOutOfRangeException.
		/// </summary>
		public void Read(byte[] sprm) {
			this.firstMergedIndex = sprm[0];
			this.lastMergedIndex = sprm[1];
		}
		public abstract void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader);
		public void Write(BinaryWriter writer) {
			byte[] sprm = new byte[2];
			sprm[0] = firstMergedIndex;
			sprm[1] = lastMergedIndex;
			writer.Write(DocCommandHelper.CreateSinglePropertyModifier(Opcode, sprm));
		}
	}
	#endregion
}
