/*
 * Copies the byte operand unchanged into TableStyleRowBandSize on the table properties. The
 * command is flagged as a table change, and no conversion or range check is applied.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandTableStyleRowBandSize
	public class DocCommandTableStyleRowBandSize : DocCommandBytePropertyValueBase {
		const short opcode = unchecked((short)0x3488);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, System.IO.BinaryReader dataStreamReader) {
			propertyContainer.TableInfo.TableProperties.TableStyleRowBandSize = Value;
		}
	}
	#endregion
}
