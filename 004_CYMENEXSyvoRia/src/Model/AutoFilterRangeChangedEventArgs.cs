/*
 * Immutable event payload that holds an auto-filter column collection, stored as passed with no
 * null check.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class AutoFilterRangeChangedEventArgs : EventArgs {
		public AutoFilterRangeChangedEventArgs(AutoFilterColumnCollection filterColumns) {
			FilterColumns = filterColumns;
		}
		#region Properties
		public AutoFilterColumnCollection FilterColumns { get; }
		#endregion
	}
}
