/*
 * Pairs an exception raised for an invalid spreadsheet format with the URI of the source being
 * read.
 */
using System;

using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Utils;

namespace CYMENEX.Spreadsheet
{
    #region SpreadsheetInvalidFormatExceptionEventArgs
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1409")]
    public class SpreadsheetInvalidFormatExceptionEventArgs : EventArgs {
        public SpreadsheetInvalidFormatExceptionEventArgs(Exception e, string sourceUri) {
            // Only the exception is checked; sourceUri is stored as given and may be null or
            // empty.
            Guard.ArgumentNotNull(e, "e");
            Exception = e;
            SourceUri = sourceUri;
        }
        public Exception Exception { get; private set; }
        public string SourceUri { get; private set; }
    }
    #endregion
}
