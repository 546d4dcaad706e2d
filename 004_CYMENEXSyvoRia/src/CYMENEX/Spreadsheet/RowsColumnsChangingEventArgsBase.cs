/*
 * Defines cancelable event arguments for rows or columns that are about to be inserted or removed.
 * The abstract base stores the start index and count, and SheetCancelEventArgsBase stores the
 * sheet name. Two subclasses that add nothing mark whether columns or rows are affected. Handlers
 * get a settable Cancel flag through CancelEventArgs.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using CYMENEX.Utils;

namespace CYMENEX.Spreadsheet
{
	#region RowsColumnsChangingEventArgsBase
	public abstract class RowsColumnsChangingEventArgsBase : SheetCancelEventArgsBase {
		protected RowsColumnsChangingEventArgsBase(string sheetName, int startIndex, int count)
			: base(sheetName) {
			// The start index and count are stored without any range check, so zero or negative
			// values are kept as given; only the sheet name is checked, by the base constructor.
			StartIndex = startIndex;
			Count = count;
		}
		[Description("Gets the index of the first row/column after which rows/columns will be inserted or removed.")]
		public int StartIndex { get; private set; }
		[Description("Gets the number of rows/columns that will be inserted or removed.")]
		public int Count { get; private set; }
	}
	#endregion
	#region ColumnsChangingEventArgs
	public class ColumnsChangingEventArgs : RowsColumnsChangingEventArgsBase {
		public ColumnsChangingEventArgs(string sheetName, int startIndex, int count)
			: base(sheetName, startIndex, count) {
		}
	}
	#endregion
	#region RowsChangingEventArgs
	public class RowsChangingEventArgs : RowsColumnsChangingEventArgsBase {
		public RowsChangingEventArgs(string sheetName, int startIndex, int count)
			: base(sheetName, startIndex, count) {
		}
	}
	#endregion
}
