/*
 * Shared undo/redo logic for attaching or detaching one end of a connector, with StartConnect
 * choosing the start or end side. ExecuteCore records that side's current connection and site id,
 * unregisters the connector from the old target, connects through ConnectCore, registers the
 * result and then reads back what was actually connected. Undo and redo swap between these two
 * states. Each time, the connector is unregistered from the target being left before the container
 * changes and registered with the target being entered afterwards, so each target's registration
 * matches the container.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.History {
	public abstract class ConnectionShapeHistoryItemBase : SpreadsheetHistoryItem {
		protected abstract bool StartConnect { get; }
		protected ConnectionShapeContainer Container { get; set; }
		protected ISupportsConnections OldConnection { get; set; }
		protected ISupportsConnections NewConnection { get; set; }
		protected int NewConnectionSiteId { get; set; }
		protected int NewDrawingObjectId { get; set; }
		protected int OldConnectionSiteId { get; set; }
		protected ConnectionShapeHistoryItemBase(ConnectionShapeContainer container, int newDrawingObjectId, int newConnectionSiteId)
			: base(container.DocumentModel) {
			Guard.ArgumentNotNull(container, "ConnectionShapeContainer");
			Container = container;
			NewDrawingObjectId = newDrawingObjectId;
			NewConnectionSiteId = newConnectionSiteId;
		}
		protected override void UndoCore() {
			// The connector was registered with the new target under NewConnectionSiteId, so it is
			// released with that same id before the old state is restored.
			if (NewConnection != null)
				NewConnection.UnregisterConnector(NewConnectionSiteId, Container);
			Container.SetConnectionSiteIdCore(OldConnectionSiteId, StartConnect);
			Container.SetConnectionCore(OldConnection, StartConnect);
			if (OldConnection != null)
				OldConnection.RegisterConnector(OldConnectionSiteId, Container);
		}
		protected override void RedoCore() {
			if (OldConnection != null)
				OldConnection.UnregisterConnector(OldConnectionSiteId, Container);
			Container.SetConnectionSiteIdCore(NewConnectionSiteId, StartConnect);
			Container.SetConnectionCore(NewConnection, StartConnect);
			if (NewConnection != null)
				NewConnection.RegisterConnector(NewConnectionSiteId, Container);
		}
		protected override void ExecuteCore() {
			// Captured at execute time rather than in the constructor, so the old state is
			// whatever this side held just before the item ran.
			OldConnection = StartConnect ? Container.StartConnection : Container.EndConnection;
			OldConnectionSiteId = StartConnect ? Container.StartConnectionSiteId : Container.EndConnectionSiteId;
			if (OldConnection != null)
				OldConnection.UnregisterConnector(OldConnectionSiteId, Container);
			Container.ConnectCore(NewDrawingObjectId, NewConnectionSiteId, StartConnect);
			RegisterConnection();
			// Read back after ConnectCore, so NewConnection and its site id record the actual
			// outcome rather than the requested ids; for a disconnect item these hold whatever
			// ConnectCore left for id 0 and site -1.
			NewConnection = StartConnect ? Container.StartConnection : Container.EndConnection;
			NewConnectionSiteId = StartConnect ? Container.StartConnectionSiteId : Container.EndConnectionSiteId;
		}
		void RegisterConnection() {
			if (StartConnect)
				Container.RegisterStartConnection();
			else
				Container.RegisterEndConnection();
		}
		public override object GetTargetObject() {
			return Container;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(OldConnection);
			writer.RegisterObject(NewConnection);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			writer.WriteObject(OldConnection);
			writer.WriteObject(NewConnection);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(NewDrawingObjectId);
			writer.Write(NewConnectionSiteId);
			writer.Write(OldConnectionSiteId);
			writer.Write(writer.GetObjectId(OldConnection));
			writer.Write(writer.GetObjectId(NewConnection));
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			OldConnectionSiteId = reader.ReadInt32();
			OldConnection = reader.GetObject(reader.ReadInt32()) as ISupportsConnections;
			NewConnection = reader.GetObject(reader.ReadInt32()) as ISupportsConnections;
		}
	}
}
