/*
 * Immutable pair that links an opcode to the Type of the command class that handles it.
 */
using System;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandInfo
	public class DocCommandInfo {
		readonly short opcode;
		readonly Type commandType;
		public DocCommandInfo(short opcode, Type commandType) {
			this.opcode = opcode;
			this.commandType = commandType;
		}
		public short Opcode { get { return opcode; } }
		public Type CommandType { get { return commandType; } }
	}
	#endregion
}
