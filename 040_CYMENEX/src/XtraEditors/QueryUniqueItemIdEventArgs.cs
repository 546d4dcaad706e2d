/*
 * Data for a query where handlers may replace Id. The item id list is kept by reference and
 * exposed read-only, and originId surfaces as UseElementId.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.XtraEditors {
	public class QueryUniqueItemIdEventArgs : EventArgs {
		public QueryUniqueItemIdEventArgs(string id, string originId, List<string> itemIds) {
			this.Id = id;
			this.UseElementId = originId;
			this.ItemIds = itemIds;
		}
		public string Id { get; set; }
		public string UseElementId { get; }
		public IReadOnlyCollection<string> ItemIds { get; }
	}
}
