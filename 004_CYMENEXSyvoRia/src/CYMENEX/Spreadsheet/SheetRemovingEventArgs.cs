/*
 * Cancelable arguments for a sheet about to be removed. The only member the subclass adds is its
 * constructor; naming and the Cancel flag come from SheetCancelEventArgsBase and CancelEventArgs.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using CYMENEX.Utils;

namespace CYMENEX.Spreadsheet
{
	#region SheetRemovingEventArgs
	[ComVisible(true)]
	[SuppressMessage("Microsoft.Interoperability", "CA1409")]
	public class SheetRemovingEventArgs : SheetCancelEventArgsBase {
		public SheetRemovingEventArgs(string sheetName) : base(sheetName) {
		}
	}
	#endregion
	/// <summary>
	/// Repeats the sheet-name handling of SheetEventArgsBase because it must derive from
	/// CancelEventArgs, and a class can have only one base class.
	/// </summary>
	public abstract class SheetCancelEventArgsBase : CancelEventArgs {
		protected SheetCancelEventArgsBase(string sheetName) {
			Guard.ArgumentIsNotNullOrEmpty(sheetName, nameof(sheetName));
			SheetName = sheetName;
		}
		public string SheetName { get; private set; }
	}
}
