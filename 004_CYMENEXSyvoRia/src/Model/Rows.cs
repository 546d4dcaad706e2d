/*
 * Row payloads: a removal notice holding a worksheet and a non-negative index, and a notice sent
 * before rows are cleared.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Office;

	#region RowRemovingEventArgs
	public class RowRemovingEventArgs : WorksheetsObjectChangedEventArgs {
		public RowRemovingEventArgs(Worksheet worksheet, int index) : base(worksheet, index) {
		}
	}
	#endregion
	public class BeforeRowsClearedEventArgs : EventArgs {
		/// <summary>
		/// Here the worksheet is unchecked and can be reassigned after construction.
		/// </summary>
		public BeforeRowsClearedEventArgs(Worksheet sheet) { this.Worksheet = sheet; }
		public Worksheet Worksheet { get; set; }
	}
}
