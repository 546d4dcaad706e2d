/*
 * Maps the one-byte operand to a LineBreakType and stores it on the property container itself
 * rather than in the run formatting.
 */
using System.IO;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandLineBreakType
	public class DocCommandLineBreakType : DocCommandBytePropertyValueBase {
		const short opcode = unchecked((short)0x2879);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Character; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			propertyContainer.LineBreakType = ConvertLineBreakType(Value);
		}
		LineBreakType ConvertLineBreakType(byte value) {
			// 3 gives All, 2 Right and 1 Left; 0 and every other byte, such as 4, fall back to
			// None.
			switch (value) {
				case 3:
					return LineBreakType.All;
				case 2:
					return LineBreakType.Right;
				case 1:
					return LineBreakType.Left;
				default:
					return LineBreakType.None;
			} 
		}
	}
	#endregion
}
