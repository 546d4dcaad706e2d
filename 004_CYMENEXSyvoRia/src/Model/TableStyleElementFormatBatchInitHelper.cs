/*
 * Wraps a batch-init handler in an adapter for the multi-index batch-update base, and exposes the
 * wrapped handler again.
 */
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
	public class TableStyleElementFormatBatchInitHelper : MultiIndexBatchUpdateHelper {
		public TableStyleElementFormatBatchInitHelper(IBatchInitHandler handler)
			: base(new BatchInitAdapter(handler)) {
		}
		/// <summary>
		/// The constructor gives the base a BatchInitAdapter, and this cast relies on that to get
		/// back the original handler.
		/// </summary>
		public IBatchInitHandler BatchInitHandler { get { return ((BatchInitAdapter)BatchUpdateHandler).BatchInitHandler; } }
	}
}
