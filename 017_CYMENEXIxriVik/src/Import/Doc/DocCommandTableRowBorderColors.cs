/*
 * Reads a run of 4-byte border color references for a table row, keeps them in a list, and writes
 * them back after the opcode and a length byte. The abstract base does the parsing and writing.
 * Each of the four subclasses supplies its opcode and the TableRowInfo border list that its
 * Execute extends: top, bottom, left or right.
 */
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandTableRowBorderColorsBase
	public abstract class DocCommandTableRowBorderColorsBase : IDocCommand {
		#region Fields
		/// <summary>
		/// The list stays null until Read runs, so Read must come before Write or any Execute.
		/// </summary>
		List<DocTableBorderColorReference> colors;
		#endregion
		#region Properties
		public abstract short Opcode { get; }
		public abstract void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader);
		public ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		protected List<DocTableBorderColorReference> Colors { get { return colors; } }
		#endregion
		#region IDocCommand Members
		public void Read(byte[] sprm) {
			// Bytes past the last whole group of four are dropped; for example, 10 bytes give 2
			// entries and the final 2 bytes are ignored.
			int count = sprm.Length / 4;
			// A new list is built on each call, so a second Read replaces the earlier colors
			// rather than adding to them.
			colors = new List<DocTableBorderColorReference>(count);
			for (int i = 0; i < count; i++)
				colors.Add(DocTableBorderColorReference.FromByteArray(sprm, i * 4));
		}
		public void Write(System.IO.BinaryWriter writer) {
			writer.Write(Opcode);
			// The opcode is followed by a length byte and then the color bytes.
			writer.Write((byte)(colors.Count * 4));
			// Entries are written in list order, matching the offsets Read used, so the output
			// reads back into the same list.
			for (int i = 0; i < colors.Count; i++)
				writer.Write(colors[i].GetBytes());
		}
		#endregion
	}
	#endregion
	#region DocCommandTopBorderColors 
	public class DocCommandTopBorderColors : DocCommandTableRowBorderColorsBase {
		#region Fields
		const short opcode = unchecked((short)0xD61A);
		#endregion
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		#region DocCommandTableRowBorderColorsBase members
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			// AddRange appends, so several top-border commands for one row accumulate in
			// TopBorders.
			propertyContainer.TableRowInfo.TopBorders.AddRange(Colors);
		}
		#endregion
	}
	#endregion
	#region DocCommandBottomBorderColors 
	public class DocCommandBottomBorderColors : DocCommandTableRowBorderColorsBase {
		#region Fields
		const short opcode = unchecked((short)0xD61C);
		#endregion
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		#region DocCommandTableRowBorderColorsBase members
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			// Appends to BottomBorders in the same way, without clearing earlier entries.
			propertyContainer.TableRowInfo.BottomBorders.AddRange(Colors);
		}
		#endregion
	}
	#endregion
	#region DocCommandLeftBorderColors 
	public class DocCommandLeftBorderColors : DocCommandTableRowBorderColorsBase {
		#region Fields
		const short opcode = unchecked((short)0xD61B);
		#endregion
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		#region DocCommandTableRowBorderColorsBase members
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			// Appends to LeftBorders in the same way, without clearing earlier entries.
			propertyContainer.TableRowInfo.LeftBorders.AddRange(Colors);
		}
		#endregion
	}
	#endregion
	#region DocCommandRightBorderColors 
	public class DocCommandRightBorderColors : DocCommandTableRowBorderColorsBase {
		#region Fields
		const short opcode = unchecked((short)0xD61D);
		#endregion
		#region Properties
		public override short Opcode { get { return opcode; } }
		#endregion
		#region DocCommandTableRowBorderColorsBase members
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			// Appends to RightBorders in the same way, without clearing earlier entries.
			propertyContainer.TableRowInfo.RightBorders.AddRange(Colors);
		}
		#endregion
	}
	#endregion
}
