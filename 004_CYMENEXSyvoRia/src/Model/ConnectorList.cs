/*
 * Holds a list of connectors; copying replaces its contents with clones of the source's
 * connectors, so copies share no connector objects.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using System.Collections.Generic;
	using CYMENEX.Office;
	using CYMENEX.Utils;
	#region ConnectorList
	internal class ConnectorList : List<IConnector>, ICloneable<ConnectorList>, ISupportsCopyFrom<ConnectorList> {
		public ConnectorList Clone() {
			ConnectorList result = new ConnectorList();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(ConnectorList value) {
			// Checked before Clear, so a null source is caught before this list is emptied.
			Guard.ArgumentNotNull(value, "ConnectorList");
			Clear();
			value.ForEach((IConnector c) => Add(c.Clone()));
		}
	}
	#endregion
}
