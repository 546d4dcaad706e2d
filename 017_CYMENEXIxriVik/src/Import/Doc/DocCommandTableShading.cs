/*
 * Three table-row commands that share the shading-list parsing and writing. They differ only in
 * opcode and in which list of the row info, CellShading1, CellShading2 or CellShading3, receives
 * the parsed shadings. Each one acts only when the factory's Version is at most 0xD9 and does
 * nothing above that.
 */
using System.IO;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandTableShading
	public class DocCommandTableShading : DocCommandShadingListBase {
		const short opcode = unchecked((short)0xD612);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		/// <summary>
		/// Appends instead of replacing, so running this twice adds the same shadings twice to
		/// CellShading1.
		/// </summary>
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.Factory.Version > 0xD9)
				return;
			propertyContainer.TableRowInfo.CellShading1.AddRange(CellShadings);
		}
	}
	#endregion
	#region DocCommandTableShading2
	public class DocCommandTableShading2 : DocCommandShadingListBase {
		const short opcode = unchecked((short)0xD616);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		/// <summary>
		/// Same version gate as the other two; the target is CellShading2.
		/// </summary>
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.Factory.Version > 0xD9)
				return;
			propertyContainer.TableRowInfo.CellShading2.AddRange(CellShadings);
		}
	}
	#endregion
	#region DocCommandTableShading3
	public class DocCommandTableShading3 : DocCommandShadingListBase {
		const short opcode = unchecked((short)0xD60C);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.TableRow; } }
		/// <summary>
		/// Same version gate; the target is CellShading3, under opcode 0xD60C.
		/// </summary>
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (propertyContainer.Factory.Version > 0xD9)
				return;
			propertyContainer.TableRowInfo.CellShading3.AddRange(CellShadings);
		}
	}
	#endregion
}
