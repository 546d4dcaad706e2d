/*
 * Base class for non-cancelable sheet event arguments; the sheet name goes through
 * Guard.ArgumentIsNotNullOrEmpty before it is stored.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.Spreadsheet {
	public abstract class SheetEventArgsBase : EventArgs {
		protected SheetEventArgsBase(string sheetName) {
			Guard.ArgumentIsNotNullOrEmpty(sheetName, nameof(sheetName));
			SheetName = sheetName;
		}
		public string SheetName { get; private set; }
	}
}
