#region Using Directives

using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.IO;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Utils;
#endregion

namespace CYMENEX.SyvoRia {
	#region SpreadsheetUnsupportedFormatException

	/// <summary>
	/// Gets an exception which occurs when a spreadsheet document of unsupported format is passed to the <see cref="SpreadsheetControl.LoadDocument(Stream, DocumentFormat)"/> method.
	/// </summary>
	public class SpreadsheetUnsupportedFormatException : Exception {
		/// <summary>
		/// Initializes a new instance of the SpreadsheetUnsupportedFormatException class.
		/// </summary>
		public SpreadsheetUnsupportedFormatException()
			: base("unsupported") {
		}
	}
	#endregion
	#region SpreadsheetUnhandledExceptionEventArgs
	/// <summary>
	/// Provides data for the <see cref="SpreadsheetControl.UnhandledException"/> event.
	/// </summary>
	[ComVisible(true), SuppressMessage("Microsoft.Interoperability", "CA1409")]
	public class SpreadsheetUnhandledExceptionEventArgs : EventArgs {
		readonly Exception exception;
		/// <summary>
		/// This starts as false. A handler sets it to mark the exception as dealt with.
		/// </summary>
		bool handled;
		/// <summary>
		/// Initializes a new instance of the SpreadsheetUnhandledExceptionEventArgs class.
		/// </summary>
		/// <param name="e">An unhandled exception. Identifies the condition that caused an event.</param>
		public SpreadsheetUnhandledExceptionEventArgs(Exception e) {
			// A null exception is rejected so that Exception is never null for handlers.
			Guard.ArgumentNotNull(e, "e");
			this.exception = e;
		}
		/// <summary>
		/// Gets the exception object that represents the condition that caused the event.
		/// </summary>
		public Exception Exception { get { return exception; } }
		/// <summary>
		/// Gets or sets a value indicating whether the specified unhandled exception is handled.
		/// </summary>
		public bool Handled { get { return handled; } set { handled = value; } }
	}
	#endregion
	#region SpreadsheetCellEventArgsBase
	/// <summary>
	/// Represents arguments for the spreadsheet cell events.
	/// </summary>
	public abstract class SpreadsheetCellEventArgsBase : EventArgs {
		private CYMENEX.SyvoRia.Model.Worksheet sheet;
		private int rowIndex, columnIndex;
		private CYMENEX.Spreadsheet.Cell apiCell;
		/// <summary>
		/// Initializes a new instance of the SpreadsheetCellEventArgsBase class.
		/// </summary>
		/// <param name="sheet">The worksheet that contains the spreadsheet cell for which the event is fired.</param>
		/// <param name="columnIndex">An integer value identifying the index of the column that contains the spreadsheet cell for which the event is fired.</param>
		/// <param name="rowIndex">An integer value identifying the index of the row that contains the spreadsheet cell for which the event is fired.</param>
		protected SpreadsheetCellEventArgsBase(CYMENEX.SyvoRia.Model.Worksheet sheet, int columnIndex, int rowIndex) {
			// Only the sheet is checked. Row and column indexes are stored as given, with no range
			// check, and are used later to index the worksheet.
			Guard.ArgumentNotNull(sheet, "sheet");
			this.sheet = sheet;
			this.columnIndex = columnIndex;
			this.rowIndex = rowIndex;
		}
		/// <summary>
		/// Gets the name of the worksheet that contains the cell.
		/// </summary>
		[Description("Gets the name of the worksheet that contains the cell.")]
		public string SheetName { get { return sheet.Name;} }
		/// <summary>
		/// Gets the index of the column that contains the cell.
		/// </summary>
		[Description("Gets the index of the column that contains the cell.")]
		public int ColumnIndex { get { return columnIndex; } }
		/// <summary>
		/// Gets the index of the row that contains the cell.
		/// </summary>
		[Description("Gets the index of the row that contains the cell.")]
		public int RowIndex { get { return rowIndex; } }

		/// <summary>
		/// This is assigned after construction. Until then Worksheet and Cell return null, and
		/// Value, Formula and FormulaInvariant fall back to empty results.
		/// </summary>
		protected internal InnerSpreadsheetControl InnerControl { get; set; }
		/// <summary>
		/// Gets the worksheet that contains the cell.
		/// </summary>
		[Description("Gets the worksheet that contains the cell.")]
		public CYMENEX.Spreadsheet.Worksheet Worksheet { 
			get { 
				if (InnerControl==null)
					return null;
				// The lookup goes by the model sheet's current name on every read. It yields null
				// until InnerControl is assigned.
				return InnerControl.Document.Worksheets[sheet.Name]; 
			} 
		}
		/// <summary>
		/// Gets the cell for which the event is fired.
		/// </summary>
		[Description("Gets the cell for which the event is fired.")]
		public CYMENEX.Spreadsheet.Cell Cell { 
			get {
				if (apiCell != null)
					return apiCell;
				CYMENEX.Spreadsheet.Worksheet worksheet = Worksheet;
				if (worksheet == null)
					return null;
				// Only a non-null lookup is cached, so the lookup is retried while InnerControl is
				// unset. Once cached, the same cell object is returned even if InnerControl later
				// changes. The indexer takes the row first, unlike the constructor, which takes
				// the column first.
				apiCell = worksheet[rowIndex, columnIndex];
				return apiCell;
			} 
		}
		/// <summary>
		/// Gets the value currently contained in the cell.
		/// </summary>
		[Description("Gets the value currently contained in the cell.")]
		public CYMENEX.Spreadsheet.CellValue Value { 
			get {
				CYMENEX.Spreadsheet.Cell cell = Cell;
				if (cell == null)
					return CYMENEX.Spreadsheet.CellValue.Empty;
				return cell.Value;
			} 
		}
		/// <summary>
		/// Gets the formula that is currently contained in the cell.
		/// </summary>
		[Description("Gets the formula that is currently contained in the cell.")]
		public string Formula {
			get {
				CYMENEX.Spreadsheet.Cell cell = Cell;
				if (cell == null)
					return String.Empty;
				return cell.Formula;
			}
		}
		/// <summary>
		/// Gets the formula in the invariant culture that is currently contained in the cell.
		/// </summary>
		[Description("Gets the formula in the invariant culture that is currently contained in the cell.")]
		public string FormulaInvariant {
			get {
				CYMENEX.Spreadsheet.Cell cell = Cell;
				if (cell == null)
					return String.Empty;
				return cell.FormulaInvariant;
			}
		}
	}
	#endregion
	#region AfterCellBeginEditEventArgs

	[ComVisible(true), SuppressMessage("Microsoft.Interoperability", "CA1409")]
	class AfterCellBeginEditEventArgs : EventArgs {
		bool allowShowEditor;
		internal AfterCellBeginEditEventArgs(bool allowShowEditor) {
			// This value is fixed at construction and only exposed for reading.
			this.allowShowEditor = allowShowEditor;
		}
		internal bool AllowShowEditor { get { return allowShowEditor; } }
	}


	#endregion
	#region SpreadsheetCellCancelEventArgs

	/// <summary>
	/// Provides data for the cancellable spreadsheet cell events.
	/// </summary>
	[ComVisible(true), SuppressMessage("Microsoft.Interoperability", "CA1409")]
	public class SpreadsheetCellCancelEventArgs : SpreadsheetCellEventArgsBase {
		/// <summary>
		/// Initializes a new instance of the SpreadsheetCellCancelEventArgs class.
		/// </summary>
		/// <param name="sheet">The worksheet that contains the spreadsheet cell for which the event is fired.</param>
		/// <param name="columnIndex">An integer value identifying the index of the column that contains the spreadsheet cell for which the event is fired.</param>
		/// <param name="rowIndex">An integer value identifying the index of the row that contains the spreadsheet cell for which the event is fired.</param>
		internal SpreadsheetCellCancelEventArgs(CYMENEX.SyvoRia.Model.Worksheet sheet, int columnIndex, int rowIndex)
			: base(sheet, columnIndex, rowIndex) {
		}
		/// <summary>
		/// Gets or sets a value indicating whether the event should be canceled.
		/// </summary>
		public bool Cancel { get; set; }
	}
	#endregion
	#region SpreadsheetCellValidatingEventArgs
	/// <summary>
	/// Provides data for the cancellable <see cref="SpreadsheetControl.ValidatingEditor"/> event.
	/// </summary>
	[ComVisible(true), SuppressMessage("Microsoft.Interoperability", "CA1409")]
	public class SpreadsheetCellValidatingEventArgs : SpreadsheetCellCancelEventArgs {
		#region Fields
		string editorText;
		#endregion
		/// <summary>
		/// Initializes a new instance of the SpreadsheetCellValidatingEventArgs class.
		/// </summary>
		public SpreadsheetCellValidatingEventArgs(CYMENEX.SyvoRia.Model.Worksheet sheet, int columnIndex, int rowIndex, string editorText)
			: base(sheet, columnIndex, rowIndex) {
			// The text is stored without a null check, and handlers may replace it through
			// EditorText.
			this.editorText = editorText;
		}
		/// <summary>
		/// Gets or sets the text that is invariantly applied to the specified spreadsheet cell.
		/// </summary>
		public string EditorText {
			get { return editorText; }
			set { editorText = value; }
		}
	}
	#endregion
	#region SpreadsheetCellCancelEditEventArgs
	/// <summary>
	/// Provides data for the cancellable <see cref="SpreadsheetControl.ShowingEditor"/> event.
	/// </summary>
	[ComVisible(true), SuppressMessage("Microsoft.Interoperability", "CA1409")]
	public class SpreadsheetCellCancelEditEventArgs : SpreadsheetCellEventArgsBase {
		/// <summary>
		/// Initializes a new instance of the SpreadsheetCellCancelEditEventArgs class.
		/// </summary>
		internal SpreadsheetCellCancelEditEventArgs(CYMENEX.SyvoRia.Model.Worksheet sheet, int columnIndex, int rowIndex) : base(sheet, columnIndex, rowIndex) {
		}
	}
	#endregion
	#region SpreadsheetCellEventArgs
	/// <summary>
	/// Provides data for the <see cref="SpreadsheetControl.CellValueChanged"/> event.
	/// </summary>
	[ComVisible(true), SuppressMessage("Microsoft.Interoperability", "CA1409")]
	public class SpreadsheetCellEventArgs : SpreadsheetCellEventArgsBase {
		/// <summary>
		/// This holds the cell's content from before the change. The Old* properties read from it,
		/// while the inherited Value and Formula read the cell as it is now.
		/// </summary>
		readonly CellContentSnapshot cellSnapshot;
		/// <summary>
		/// Initializes a new instance of the SpreadsheetCellEventArgs class.
		/// </summary>
		internal SpreadsheetCellEventArgs(CellContentSnapshot cellSnapshot, CellValueChangedAction action)
			: base(cellSnapshot.Cell.Worksheet, ((ICellBase)cellSnapshot.Cell).ColumnIndex, ((ICellBase)cellSnapshot.Cell).RowIndex) {
			Guard.ArgumentNotNull(cellSnapshot, "cellSnapshot");
			this.cellSnapshot = cellSnapshot;
			this.Action = action;
		}
		/// <summary>
		/// Gets the action to be performed on the specified spreadsheet cell.
		/// </summary>
		public CellValueChangedAction Action { get; private set; }
		/// <summary>
		/// Gets the value the specified spreadsheet cell contained before the change.
		/// </summary>
		public CYMENEX.Spreadsheet.CellValue OldValue {
			// A new CellValue is built on every read from the snapshot's raw value and the cell's
			// context. The snapshot's date flag is copied so the old value keeps the date
			// interpretation it had when captured.
			get { return cellSnapshot == null ? Value : new CYMENEX.Spreadsheet.CellValue(cellSnapshot.Value, cellSnapshot.Cell.Context) { IsDateTime = cellSnapshot.IsDateTimeValue }; }
		}
		/// <summary>
		/// Gets the formula the specified spreadsheet cell contained before the change.
		/// </summary>
		public string OldFormula {
			get { return cellSnapshot == null ? Formula : cellSnapshot.Formula; }
		}
		/// <summary>
		/// Gets the formula in the invariant culture that the cell contained before the change.
		/// </summary>
		public string OldFormulaInvariant {
			get { return cellSnapshot == null ? FormulaInvariant : cellSnapshot.FormulaInvariant; }
		}
	}
	#endregion

	public class EnsureHasSubscribersEventArgs : EventArgs
	{
		public bool HasSubscribers { get; set; }
	}
}
