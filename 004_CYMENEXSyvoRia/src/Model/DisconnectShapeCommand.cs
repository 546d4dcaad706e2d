/*
 * Detaches either the start or the end of a connector shape from whatever it is connected to. The
 * connector must not be null, and the flag chosen at construction selects which end.
 */
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region DisconnectShapeCommand
	public class DisconnectShapeCommand : SpreadsheetModelCommand {
		readonly ConnectionShape connectionShape;
		readonly bool startConnection;
		public DisconnectShapeCommand(Worksheet worksheet, ConnectionShape connectionShape, bool startConnection) : base(worksheet) {
			Guard.ArgumentNotNull(connectionShape, "connectionShape");
			this.connectionShape = connectionShape;
			this.startConnection = startConnection;
		}
		protected internal override void ExecuteCore() {
			if (startConnection) {
				connectionShape.StartDisconnect();
			} else {
				connectionShape.EndDisconnect();
			}
		}
	}
	#endregion
}
