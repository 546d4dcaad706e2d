/*
 * Takes a short operand in twips, converts it to model units and stores it as RightFromText on the
 * table's floating position. The command is flagged as a table change.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandRightFromText
	public class DocCommandRightFromText : DocCommandShortPropertyValueBase {
		const short opcode = unchecked((short)0x941E);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.TableInfo.TableProperties.FloatingPosition.RightFromText = propertyContainer.UnitConverter.TwipsToModelUnits(Value);
		}
	}
	#endregion
}
