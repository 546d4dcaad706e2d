/*
 * Holds the settings of one external data connection. These include refresh and authentication
 * values, file and description strings, and optional nested property objects for database, OLAP,
 * web, text, OLE DB and data-feed sources. Boolean options are packed into two byte-sized bit
 * sets. Flags and Flags15 expose them as raw bytes, and the boolean properties expose them bit by
 * bit. CopyFrom copies another connection into this one, building new nested objects and cloning
 * list items instead of sharing them.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public class Connection {
		#region private fields
		/// <summary>
		/// Each member is one bit of the flags field, from 1 up to 128, so the whole set fits in
		/// one byte.
		/// </summary>
		private enum ConnectionFlags {
			PasswordSaved = 1,
			Maintained = 2,
			NewQuery = 4,
			Deleted = 8,
			AlwaysUseConnectionFile = 16,
			BackgroundQuery = 32,
			RefreshOnLoad = 64,
			SaveData = 128
		}
		ConnectionFlags flags;
		/// <summary>
		/// This second bit set starts at 2, so bit value 1 has no named member. Flags15 still keeps
		/// that bit when it arrives through the raw byte.
		/// </summary>
		private enum ConnectionFlags15 {
			Sandbox = 2,
			ExcludeFromRefreshAll = 4,
			AutoDelete = 8,
			UsedByAddin = 16,
		}
		ConnectionFlags15 flags15;
		#endregion
		public bool WithoutName { get; set; }
		public byte LastRefreshedLevel { get; set; }
		public byte MinRefreshableLevel { get; set; }
		public short RefreshInterval { get; set; }
		public ConnectionDatabaseType DatabaseType { get; set; }
		public RetrievingExternalInfoType ReconType { get; set; }
		public ConnectionAuthenticationMethod AuthenticationMethod { get; set; }
		/// <summary>
		/// The setter casts the byte straight into the enum, so bits with no named member are kept
		/// and written back unchanged.
		/// </summary>
		public byte Flags { get => (byte)flags; set => flags = (ConnectionFlags)value; }
		/// <summary>
		/// Each boolean getter tests its single bit. Each setter sets or clears only that bit and
		/// leaves the others as they were.
		/// </summary>
		public bool PasswordSaved { get => ((int)flags & (int)ConnectionFlags.PasswordSaved) > 0; set { if (value) flags |= ConnectionFlags.PasswordSaved; else flags &= ~ConnectionFlags.PasswordSaved; } }
		public bool Maintained { get => ((int)flags & (int)ConnectionFlags.Maintained) > 0; set { if (value) flags |= ConnectionFlags.Maintained; else flags &= ~ConnectionFlags.Maintained; } }
		public bool NewQuery { get => ((int)flags & (int)ConnectionFlags.NewQuery) > 0; set { if (value) flags |= ConnectionFlags.NewQuery; else flags &= ~ConnectionFlags.NewQuery; } }
		public bool Deleted { get => ((int)flags & (int)ConnectionFlags.Deleted) > 0; set { if (value) flags |= ConnectionFlags.Deleted; else flags &= ~ConnectionFlags.Deleted; } }
		public bool AlwaysUseConnectionFile { get => ((int)flags & (int)ConnectionFlags.AlwaysUseConnectionFile) > 0; set { if (value) flags |= ConnectionFlags.AlwaysUseConnectionFile; else flags &= ~ConnectionFlags.AlwaysUseConnectionFile; } }
		public bool BackgroundQuery { get => ((int)flags & (int)ConnectionFlags.BackgroundQuery) > 0; set { if (value) flags |= ConnectionFlags.BackgroundQuery; else flags &= ~ConnectionFlags.BackgroundQuery; } }
		public bool RefreshOnLoad { get => ((int)flags & (int)ConnectionFlags.RefreshOnLoad) > 0; set { if (value) flags |= ConnectionFlags.RefreshOnLoad; else flags &= ~ConnectionFlags.RefreshOnLoad; } }
		public bool SaveData { get => ((int)flags & (int)ConnectionFlags.SaveData) > 0; set { if (value) flags |= ConnectionFlags.SaveData; else flags &= ~ConnectionFlags.SaveData; } }
		public string DataFile { get; set; }
		public string ConnectionFile { get; set; }
		public string ConnectionDescription { get; set; }
		public string Name { get; set; }
		public string SingleSignOn { get; set; }
		public ConnectionDatabaseProperties DatabaseProperties { get; set; }
		public ConnectionOlapProperties OlapProperties { get; set; }
		public ConnectionWebProperties WebProperties { get; set; }
		public List<ConnectionParameterBase> Parameters { get; set; }
		public ConnectionTextImportationProperties TextImportationProperties { get; set; }
		public string Culture { get; set; }
		public string ClientCubeUrn { get; set; }
		public List<OlapCalculatedMemberExt> CalculatedMembers { get; set; }
		public byte Flags15 { get => (byte)flags15; set => flags15 = (ConnectionFlags15)value; }
		public bool Sandbox { get => ((int)flags15 & (int)ConnectionFlags15.Sandbox) > 0; set { if (value) flags15 |= ConnectionFlags15.Sandbox; else flags15 &= ~ConnectionFlags15.Sandbox; } }
		public bool ExcludeFromRefreshAll { get => ((int)flags15 & (int)ConnectionFlags15.ExcludeFromRefreshAll) > 0; set { if (value) flags15 |= ConnectionFlags15.ExcludeFromRefreshAll; else flags15 &= ~ConnectionFlags15.ExcludeFromRefreshAll; } }
		public bool AutoDelete { get => ((int)flags15 & (int)ConnectionFlags15.AutoDelete) > 0; set { if (value) flags15 |= ConnectionFlags15.AutoDelete; else flags15 &= ~ConnectionFlags15.AutoDelete; } }
		public bool UsedByAddin { get => ((int)flags15 & (int)ConnectionFlags15.UsedByAddin) > 0; set { if (value) flags15 |= ConnectionFlags15.UsedByAddin; else flags15 &= ~ConnectionFlags15.UsedByAddin; } }
		public string DataSourceID { get; set; }
		public ConnectionOLEDBProperties OLEDBProperties { get; set; }
		public ConnectionDataFeedProperties DataFeedProperties { get; set; }
		public ConnectionTextProperties15 TextProperties15 { get; set; }
		public string SourceCellRange { get; set; }
		#region CopyFrom
		/// <summary>
		/// Name and WithoutName are not copied, so callers set Name themselves, as
		/// ConnectionsCollection does. Where the source holds a null nested object, a null list or
		/// an empty list, this connection keeps whatever it already had.
		/// </summary>
		public void CopyFrom(Connection source) {
			LastRefreshedLevel = source.LastRefreshedLevel;
			MinRefreshableLevel = source.MinRefreshableLevel;
			RefreshInterval = source.RefreshInterval;
			DatabaseType = source.DatabaseType;
			ReconType = source.ReconType;
			AuthenticationMethod = source.AuthenticationMethod;
			Flags = source.Flags;
			DataFile = source.DataFile;
			ConnectionFile = source.ConnectionFile;
			ConnectionDescription = source.ConnectionDescription;
			SingleSignOn = source.SingleSignOn;
			// These three nested objects are always replaced by new instances before copying, so
			// they are never shared with the source.
			if (source.DatabaseProperties != null) {
				DatabaseProperties = new ConnectionDatabaseProperties();
				DatabaseProperties.CopyFrom(source.DatabaseProperties);
			}
			if (source.OlapProperties != null) {
				OlapProperties = new ConnectionOlapProperties();
				OlapProperties.CopyFrom(source.OlapProperties);
			}
			if (source.WebProperties != null) {
				WebProperties = new ConnectionWebProperties();
				WebProperties.CopyFrom(source.WebProperties);
			}
			// Each parameter is cloned into a new list that replaces any existing one, so no items
			// are shared with the source.
			if (source.Parameters != null && source.Parameters.Count > 0) {
				Parameters = new List<ConnectionParameterBase>(source.Parameters.Count);
				foreach (var item in source.Parameters)
					Parameters.Add(item.Clone());
			}
			if (source.TextImportationProperties != null) {
				TextImportationProperties = new ConnectionTextImportationProperties();
				TextImportationProperties.CopyFrom(source.TextImportationProperties);
			}
			Culture = source.Culture;
			ClientCubeUrn = source.ClientCubeUrn;
			if (source.CalculatedMembers != null && source.CalculatedMembers.Count > 0) {
				CalculatedMembers = new List<OlapCalculatedMemberExt>(source.CalculatedMembers.Count);
				foreach (var item in source.CalculatedMembers)
					CalculatedMembers.Add(item.Clone());
			}
			Flags15 = source.Flags15;
			DataSourceID = source.DataSourceID;
			// These three work differently from the earlier nested objects. They reuse an instance
			// this connection already has and copy into it, and create one only when none exists.
			if (source.OLEDBProperties != null) {
				if (OLEDBProperties == null)
					OLEDBProperties = new ConnectionOLEDBProperties();
				OLEDBProperties.CopyFrom(source.OLEDBProperties);
			}
			if (source.DataFeedProperties != null) {
				if (DataFeedProperties == null)
					DataFeedProperties = new ConnectionDataFeedProperties();
				DataFeedProperties.CopyFrom(source.DataFeedProperties);
			}
			if (source.TextProperties15 != null) {
				if (TextProperties15 == null)
					TextProperties15 = new ConnectionTextProperties15();
				TextProperties15.CopyFrom(source.TextProperties15);
			}
			SourceCellRange = source.SourceCellRange;
		}
		#endregion
	}
}
