/*
 * Holds the sheet name, start index and count for a row change, passing all three to its base
 * class and adding no members of its own.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Utils;

namespace CYMENEX.Spreadsheet
{
    #region RowsChangedEventArgs
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1409")]
    public class RowsChangedEventArgs : RowsColumnsChangedEventArgsBase {
        /// <summary>
        /// The arguments are passed on unchanged, with no checks added here.
        /// </summary>
        public RowsChangedEventArgs(string sheetName, int startIndex, int count)
            : base(sheetName, startIndex, count) {
        }
    }
    #endregion
}
