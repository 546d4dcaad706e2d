/*
 * Keeps an in-memory DataTable whose columns mirror a scheduler mapping collection, and exposes
 * its default view through List. Activate throws away any existing table and builds a new one from
 * the mappings. Deactivate and Dispose drop the table, so List returns null before the first
 * Activate and after either call.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Data.Common;

namespace CYMENEX.XtraScheduler.Data {
	public class UnboundDataKeeper : ISchedulerUnboundDataKeeper, IDisposable {
		System.Data.DataTable table;
		bool isDisposed;
		public IList List { get { return table != null ? table.DefaultView : null; } }
		internal System.Data.DataTable Table { get { return table; } }
		internal bool IsDisposed { get { return isDisposed; } }
		protected virtual void Dispose(bool disposing) {
			if(disposing)
				DeleteTable();
			isDisposed = true;
		}
		public void Dispose() {
			Dispose(true);
		}
		internal void CreateTable(MappingCollection mappings) {
			table = new DataTable();
			// An invariant locale keeps sorting, filtering and value formatting in the table
			// independent of the machine's culture.
			table.Locale = CultureInfo.InvariantCulture;
			table.BeginInit();
			try {
				DataColumnCollection dataColumns = table.Columns;
				int count = mappings.Count;
				for(int i = 0; i < count; i++) {
					MappingBase mapping = mappings[i];
					try {
						// A mapping whose column cannot be added is skipped silently, for example
						// one whose member name duplicates an earlier column, which makes
						// DataColumnCollection throw. The remaining mappings still get columns.
						dataColumns.Add(mapping.Member, mapping.Type);
					}
					catch {
					}
				}
			}
			finally {
				table.EndInit();
			}
		}
		void DeleteTable() {
			if(table != null) {
				table.Dispose();
				table = null;
			}
		}
		#region ISchedulerUnboundDataKeeper Members
		public void Activate(MappingCollection mappings) {
			// The old table is disposed first, so re-activating with new mappings never keeps
			// stale columns.
			DeleteTable();
			CreateTable(mappings);
		}
		public void Deactivate() {
			DeleteTable();
		}
		#endregion
	}
}
