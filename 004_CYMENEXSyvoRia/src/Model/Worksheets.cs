/*
 * Event payloads for worksheets. WorksheetsObjectChangedEventArgsBase holds a non-null worksheet,
 * and WorksheetsObjectChangedEventArgs adds a non-negative index and underlies the
 * worksheet-and-index payloads, including the worksheet collection change payload.
 * WorksheetMovedEventArgs derives straight from EventArgs instead.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.Utils;

	#region WorksheetCollectionChangedEventArgs
	public class WorksheetCollectionChangedEventArgs : WorksheetsObjectChangedEventArgs {
		public WorksheetCollectionChangedEventArgs(Worksheet sheet, int sheetIndex)
			: base(sheet, sheetIndex) {
		}
	}
	#endregion
	#region WorksheetsObjectChangedEventArgs
	public class WorksheetsObjectChangedEventArgs : WorksheetsObjectChangedEventArgsBase {
		/// <summary>
		/// The base constructor runs first, so a null worksheet is reported before a negative
		/// index.
		/// </summary>
		public WorksheetsObjectChangedEventArgs(Worksheet worksheet, int index) : base(worksheet) {
            Guard.ArgumentNonNegative(index, nameof(index));
			this.Index = index;
		}
		public int Index { get; }
	}
	#endregion
	#region WorksheetsObjectChangedEventArgsBase
	public abstract class WorksheetsObjectChangedEventArgsBase : EventArgs {
		protected WorksheetsObjectChangedEventArgsBase(Worksheet worksheet) {
            Guard.ArgumentNotNull(worksheet, nameof(worksheet));
			this.Worksheet = worksheet;
		}
		public Worksheet Worksheet { get; }
	}
	#endregion

	#region WorksheetMovedEventArgs
	public class WorksheetMovedEventArgs : EventArgs {
		/// <summary>
		/// Only the worksheet is checked; neither index is range-checked.
		/// </summary>
		public WorksheetMovedEventArgs(Worksheet worksheet, int oldIndex, int newIndex) {
            Guard.ArgumentNotNull(worksheet, nameof(worksheet));
			Worksheet = worksheet;
			OldIndex = oldIndex;
			NewIndex = newIndex;
		}
		public Worksheet Worksheet { get; }
		public int OldIndex { get; }
		public int NewIndex { get; }
	}
	#endregion
}
