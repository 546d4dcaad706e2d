/*
 * Takes a short operand in twips, converts it to model units and stores it as BottomFromText on
 * the table's floating position. The command is flagged as a table change.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandBottomFromText
	public class DocCommandBottomFromText : DocCommandShortPropertyValueBase {
		const short opcode = unchecked((short)0x941F);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.TableInfo.TableProperties.FloatingPosition.BottomFromText  = propertyContainer.UnitConverter.TwipsToModelUnits(Value);
		}
	}
	#endregion
}
