/*
 * Payloads for the table style collection. One carries a new table style, which is checked for
 * null, and the other names the table type that a clear applies to.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	public class TableStyleCollectionChangedEventArgs : EventArgs {
		public TableStyleCollectionChangedEventArgs(TableStyle newStyle) {
			Guard.ArgumentNotNull(newStyle, nameof(newStyle));
			this.NewStyle = newStyle;
		}
		public TableStyle NewStyle { get; }
	}
	public class TableStyleCollectionClearedEventArgs : EventArgs {
		public TableStyleCollectionClearedEventArgs(TableStyleElementIndexTableType tableType) {
			this.TableType = tableType;
		}
		public TableStyleElementIndexTableType TableType { get; }
	}
}
