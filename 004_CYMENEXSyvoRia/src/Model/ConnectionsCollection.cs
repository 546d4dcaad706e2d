/*
 * Keeps a document's connections in an UndoableClonableCollection and supplies the hooks the base
 * class needs: a new empty collection, an item copy, and an item read back from history. Each copy
 * is a new Connection given the source's name and then filled by CopyFrom.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Model {
	public class ConnectionsCollection : UndoableClonableCollection<Connection>, ISupportsCopyFrom<ConnectionsCollection> {
		public ConnectionsCollection(IDocumentModelPart documentModelPart) : base(documentModelPart) { }
		public void CopyFrom(ConnectionsCollection source) {
			// The list is cleared before the null check, so copying from null leaves this
			// collection empty.
			InnerList.Clear();
			if(source == null)
				return;
			foreach (Connection connection in source.InnerList) {
				Connection uiConnectionItem = new Connection() { Name = connection.Name };
				uiConnectionItem.CopyFrom(connection);
				AddCore(uiConnectionItem);
			}
		}
		public string GenerateUniqueName(string sourceConnectionName) {
			ITableNameCreationService nameCreationService = DocumentModel.GetService<ITableNameCreationService>();
			return nameCreationService.GetNewNameForTableCopy(GetExistingNames(), sourceConnectionName);
		}
		ISet<string> GetExistingNames() {
			// The set uses the default case-sensitive comparer, so names that differ only in case
			// both count. Repeated names collapse into one entry.
			ISet<string> connectionNames = new HashSet<string>();
			foreach (Connection item in this.InnerList)
				connectionNames.Add(item.Name);
			return connectionNames;
		}
		public override UndoableClonableCollection<Connection> GetNewCollection(IDocumentModelPart documentModelPart) {
			return new ConnectionsCollection(documentModelPart);
		}
		public override Connection GetCloneItem(Connection item, IDocumentModelPart documentModelPart) {
			Connection result = new Connection() { Name = item.Name };
			result.CopyFrom(item);
			return result;
		}
		public override Connection DeserializeItem(CYMENEX.Office.History.IHistoryReader reader) {
			int value = reader.ReadInt32();
			// The id read from history is resolved through the reader. The as cast yields null
			// when that object is not a Connection.
			return reader.GetObject(value) as Connection;
		}
	}
}
