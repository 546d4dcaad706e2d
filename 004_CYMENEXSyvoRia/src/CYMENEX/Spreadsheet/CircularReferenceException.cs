using System;

namespace CYMENEX.Spreadsheet
{
    /// <summary>
    /// An exception thrown when a circular reference in formulas has occured.
    /// </summary>
    public class CircularReferenceException : Exception {
        /// <summary>
        /// The message is fixed; this constructor takes no inner exception or cell details.
        /// </summary>
        public CircularReferenceException() : base("Circular reference detected") { }
    }
}
