/*
 * Holds a data model as two raw byte blocks plus lists of tables and of relationships between
 * table columns. Clear empties all four, and CopyFrom makes this instance match another. The copy
 * is shallow: byte arrays and table and relationship objects are shared by reference, not
 * duplicated.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public class DataModel {
		public byte[] Data {
			get; set;
		}

		public byte[] DataModelBinaryContent {
			get; set;
		}

		public DataModelTableCollection Tables { get; } = new DataModelTableCollection();
		public DataModelRelationshipsCollection Relationships { get; } = new DataModelRelationshipsCollection();

		public void Clear() {
			Data = null;
			DataModelBinaryContent = null;
			Tables.Clear();
			Relationships.Clear();
		}
		public void CopyFrom(DataModel from) {
			Data = from.Data;
			this.DataModelBinaryContent = from.DataModelBinaryContent;
			this.Tables.CopyFrom(from.Tables);
			Relationships.CopyFrom(from.Relationships);
		}
	}
	
	/// <summary>
	/// Id, name and connection are set only through the constructor and cannot change afterwards.
	/// </summary>
	public class DataModelTable {
		public DataModelTable(string id, string name, string connection) {
			this.Id = id;
			this.Name = name;
			this.Connection = connection;
		}

		public string Id { get; }
		public string Name { get; }

		public string Connection { get; }
	}
	
	public class DataModelTableCollection : List<DataModelTable> {
		/// <summary>
		/// Replaces this list's contents with the source's items in the same order.
		/// </summary>
		public void CopyFrom(DataModelTableCollection from) {
			Clear();
			from.ForEach(item => Add(item));
		}
	}
	
	/// <summary>
	/// Links a column of one table to a column of another by name; the values are fixed at
	/// construction.
	/// </summary>
	public class DataModelRelationship {
		public DataModelRelationship(string fromTable, string fromColumn, string toTable, string toColumn) {
			this.FromTable = fromTable;
			this.FromColumn = fromColumn;
			this.ToTable = toTable;
			this.ToColumn = toColumn;
		}
		public string FromTable { get; }
		public string FromColumn { get; }
		public string ToTable { get; }
		public string ToColumn { get; }
	}

	public class DataModelRelationshipsCollection : List<DataModelRelationship> {
		public void CopyFrom(DataModelRelationshipsCollection from) {
			Clear();
			from.ForEach(item => Add(item));
		}
	}
}
